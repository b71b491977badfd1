using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace GALVEFEN
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The current chart as one picture, from the bitmaps PricePanel.drawChart last drew: the
		/// price panel with its price axis on the right, and under it each indicator panel with
		/// its axis. Null when no chart has been drawn yet.
		/// </summary>
		private Bitmap getChartImage()
		{
			if (pricePanel == null || pricePanel.pricePanelImage == null)
				return null;
			Bitmap[] panels = new Bitmap[pricePanel.indicatorPanelImage.Length + 1];
			Bitmap[] axes = new Bitmap[panels.Length];
			panels[0] = pricePanel.pricePanelImage;
			axes[0] = pricePanel.pricePanelAxisImage;
			pricePanel.indicatorPanelImage.CopyTo(panels, 1);
			pricePanel.indicatorPanelAxisImage.CopyTo(axes, 1);

			int width = 0, height = 0;
			for (int i = 0; i < panels.Length; i++)
			{
				width = Math.Max(width, panels[i].Width + (axes[i] == null ? 0 : axes[i].Width));
				height += panels[i].Height;
			}
			Bitmap chart = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(chart))
			{
				g.Clear(Color.White);
				int top = 0;
				for (int i = 0; i < panels.Length; i++)
				{
					g.DrawImage(panels[i], 0, top, panels[i].Width, panels[i].Height);
					if (axes[i] != null)
						g.DrawImage(axes[i], panels[i].Width, top, axes[i].Width, axes[i].Height);
					top += panels[i].Height;
				}
			}
			return chart;
		}

		/// <summary>
		/// Prints the current chart on one page, scaled to fit inside the margins with its
		/// proportions kept. A page without a drawn chart stays blank.
		/// </summary>
		private void pd_PrintPage(object sender, PrintPageEventArgs e)
		{
			Bitmap chart = getChartImage();
			e.HasMorePages = false;
			if (chart == null)
				return;
			Rectangle area = e.MarginBounds;
			float scale = Math.Min((float)area.Width / chart.Width, (float)area.Height / chart.Height);
			e.Graphics.DrawImage(chart, area.Left, area.Top, chart.Width * scale, chart.Height * scale);
			chart.Dispose();
		}

		/// <summary>Asks for a file name and saves the current chart there.</summary>
		public void menuSaveChartAsImage(object sender, System.EventArgs e)
		{
			if (pricePanel.pricePanelImage == null)
			{
				MessageBox.Show("There is no chart to export, please load a chart first");
				return;
			}
			SaveFileDialog save = new SaveFileDialog();
			save.Filter = "PNG image (*.png)|*.png|JPEG image (*.jpg)|*.jpg;*.jpeg|Bitmap (*.bmp)|*.bmp";
			save.FileName = pricePanel.currentChart.equity;
			if (save.ShowDialog() == DialogResult.OK)
			{
				saveChartImage(save.FileName);
			}
			save.Dispose();
		}

		/// <summary>
		/// Saves the current chart as an image whose format follows the file's extension: JPEG for
		/// .jpg/.jpeg, BMP for .bmp, PNG otherwise.
		/// </summary>
		private void saveChartImage(string fileName)
		{
			ImageFormat format = ImageFormat.Png;
			switch (Path.GetExtension(fileName).ToLower())
			{
				case ".jpg":
				case ".jpeg":
					format = ImageFormat.Jpeg;
					break;
				case ".bmp":
					format = ImageFormat.Bmp;
					break;
			}
			using (Bitmap chart = getChartImage())
			{
				chart.Save(fileName, format);
			}
		}
	}
}
