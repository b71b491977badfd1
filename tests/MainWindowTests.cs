/*
 * Stores 40 daily bars for one code in the shared test home and charts them through the shared
 * main window's quick chart box. Checks that the price panel, equity label and history file
 * reflect that code, then saves the chart to a .jpg file and compares its format and size with the
 * panel images.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>The main window, made as Main makes it, on the test home.</summary>
	public class MainWindowTests
	{
		[Fact]
		public void QuickChartBoxChartsTheEquityAndTheChartExportsAsAnImage()
		{
			string home = TestHome.Dir;
			PriceData prices = new PriceData();
			prices.equity = "MWQUICK";
			prices.BeginCachedAdd();
			// Dates run from 40 days back to yesterday; bar 39 (i = 1) closes at 10 + 1 % 3 = 11.
			for (int i = 40; i > 0; i--)
				prices.AddCachedPrice(11 + i % 3, 9, 10, 10 + i % 3, DateTime.Today.AddDays(-i).Ticks, 1000 * i);
			prices.EndCachedAdd();
			prices.save(home);

			Form1 form = TestMainWindow.Form;
			TestMainWindow.Call("technicalButton_Activate", form, EventArgs.Empty);
			// Typed in lower case, while the asserts below expect the upper-case code.
			TestMainWindow.Field<TextBox>(form, "quickChartEquity").Text = "mwquick";
			TestMainWindow.Field<Button>(form, "quickButton").PerformClick();
			Application.DoEvents();

			PricePanel chart = TestMainWindow.Field<PricePanel>(form, "pricePanel");
			Assert.Equal("MWQUICK", chart.currentChart.equity);
			Assert.Equal("MWQUICK", chart.m_priceData.equity);
			Assert.Equal(40, chart.m_priceData.numPrices);
			Assert.Equal(prices.m_close[39], chart.m_priceData.m_close[39]);
			Assert.Equal("MWQUICK : 40 periods", TestMainWindow.Field<Label>(form, "equityLabel").Text);
			Assert.True(File.Exists(Path.Combine(home, "data", "MWQUICKHistory.xml")));

			// Export: the format follows the file's extension; the picture is the drawn price panel
			// with its axis, over the indicator panels.
			string file = Path.Combine(home, "MWQUICK.jpg");
			TestMainWindow.Call("saveChartImage", file);
			// The expected height adds up the price panel and every indicator panel; the width
			// adds the axis image to the price panel.
			int height = chart.pricePanelImage.Height;
			foreach (Bitmap panel in chart.indicatorPanelImage)
				height += panel.Height;
			using (Image image = Image.FromFile(file))
			{
				Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
				Assert.Equal(new Size(chart.pricePanelImage.Width + chart.pricePanelAxisImage.Width, height), image.Size);
			}
		}
	}
}
