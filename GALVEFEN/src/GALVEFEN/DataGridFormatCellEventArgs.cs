using System;
using System.Drawing;

namespace GALVEFEN
{
	/// <summary>Raised by FormattableTextBoxColumn before it paints a cell.</summary>
	public delegate void FormatCellEventHandler(object sender, DataGridFormatCellEventArgs e);

	/// <summary>
	/// The cell being painted, and the look a handler gives it: brushes and font left null keep
	/// the column's own; the Dispose flags make the column dispose what the handler created.
	/// </summary>
	public class DataGridFormatCellEventArgs : EventArgs
	{
		public int Row;
		public int Column;
		public object CurrentCellValue;
		public Brush BackBrush;
		public Brush ForeBrush;
		public Font TextFont;
		public bool BackBrushDispose;
		public bool ForeBrushDispose;
		public bool TextFontDispose;
		/// <summary>True: the column paints the cell itself unless the handler set ForeBrush or TextFont.</summary>
		public bool UseBaseClassDrawing = true;

		public DataGridFormatCellEventArgs(int row, int column, object value)
		{
			Row = row;
			Column = column;
			CurrentCellValue = value;
		}
	}
}
