using System;
using System.Drawing;
using System.Windows.Forms;

namespace nticker
{
	public partial class ticker
	{
		/// <summary>
		/// Places the scrolling stocks one after another from the left edge: the first line
		/// ("CODE price (change)") at the top, the volume line one font height below. Each stock
		/// takes mLen characters (15 while it has no quote) at FontWidth pixels, the same widths
		/// the display thread uses when it wraps a stock round.
		/// </summary>
		public void SetDisplayLocations()
		{
			Font font = (disp != null) ? disp.DisplayFont : pref.FontDisplay;
			FontWidth = (int)Math.Ceiling(font.SizeInPoints);
			int x = 0;
			for (int i = 0; i < mQList.Count; i++)
			{
				stock s = (stock)mQList.GetByIndex(i);
				s.loc1 = new Point(x, 0);
				s.loc2 = new Point(x, font.Height);
				x += ((s.mLen == 0) ? 15 : s.mLen) * FontWidth;
			}
		}

		/// <summary>
		/// The left button starts dragging the window (OnMouseMove follows the cursor until
		/// OnMouseUp); the right button opens the Exit / Settings menu.
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				MsDownPt = new Point(Cursor.Position.X - DesktopLocation.X, Cursor.Position.Y - DesktopLocation.Y);
				WinMoving = true;
			}
			else if (e.Button == MouseButtons.Right && rmenu != null)
			{
				rmenu.Show(this, new Point(e.X, e.Y));
			}
		}
	}
}
