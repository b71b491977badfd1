using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

using TTPlugins;

namespace GALVEFEN
{
	/// <summary>
	/// User control that draws one aqua line and supports a transparent background.
	/// </summary>
	public class LineControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public LineControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Without this style, the Color.Transparent back color set in OnPaint would throw.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
			this.BackColor = Color.Transparent;
			// The line runs across the control's own area, from its far corner to its top-left.
			using(Pen pen = new Pen(Color.Aqua))
				pe.Graphics.DrawLine(pen, Width, Height, 0, 0);
		}
	}

}
