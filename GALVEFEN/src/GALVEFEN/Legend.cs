using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Borderless legend window with three labels, each with a colored swatch on the right.
	/// </summary>
	public class Legend : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Legend()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(74, 88);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Legend";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Legend";
			this.Load += new System.EventHandler(this.Legend_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Legend_Paint);

		}
		#endregion

		private void Legend_Load(object sender, System.EventArgs e)
		{
			BackColor = Color.White;
		}

		private void Legend_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draws on a new Graphics from CreateGraphics rather than e.Graphics. The font,
			// brushes, pen and this Graphics are released at the end of each repaint.
			Graphics g = CreateGraphics();
			Font f = new Font("Arial", 10, GraphicsUnit.Pixel);
			SolidBrush b = new SolidBrush(Color.Black);
			Pen pen = new Pen(b, 1);			

			// Rows are 10 px apart to match the 10 px font. Each swatch is drawn 1 px below its
			// text row.
			g.DrawString("Range", f, b, 0, 0);
			g.DrawString("Fast MA", f, b, 0, 10);
			g.DrawString("Slow MA", f, b, 0, 20);

			SolidBrush b2 = new SolidBrush(Color.Green);
			// Swatches sit 20 px from the right edge and are 8×8. Using Width, not ClientSize,
			// matches only because there is no border. The fill is drawn after the outline and
			// covers its top and left edges.
			g.DrawRectangle(pen, Width - 20, 1, 8, 8);
			g.FillRectangle(b2, Width - 20, 1, 8, 8);
			SolidBrush b3 = new SolidBrush(Color.Red);
			g.DrawRectangle(pen, Width - 20, 11, 8, 8);
			g.FillRectangle(b3, Width - 20, 11, 8, 8);	
			SolidBrush b4 = new SolidBrush(Color.Blue);
			g.DrawRectangle(pen, Width - 20, 21, 8, 8);
			g.FillRectangle(b4, Width - 20, 21, 8, 8);			
			foreach (IDisposable gdiObject in new IDisposable[] { g, f, b, pen, b2, b3, b4 })
				gdiObject.Dispose();
		}
	}
}
