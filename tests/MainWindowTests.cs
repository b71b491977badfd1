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
	/// <summary>The main window, made as Main makes it (new Form1(), Init(), shown) on the test home.</summary>
	public class MainWindowTests
	{
		static T Field<T>(Form1 form, string name)
		{
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void Call(Form1 form, string method, params object[] args)
		{
			typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
		}

		/// <summary>Runs the window's messages until done() holds (at most 30 s).</summary>
		static void Pump(Func<bool> done)
		{
			for (int i = 0; i < 600 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Assert.True(done());
		}

		[Fact]
		public void QuickChartBoxChartsTheEquityAndTheChartExportsAsAnImage()
		{
			string home = TestHome.Dir;
			PriceData prices = new PriceData();
			prices.equity = "MWQUICK";
			prices.BeginCachedAdd();
			for (int i = 40; i > 0; i--)
				prices.AddCachedPrice(11 + i % 3, 9, 10, 10 + i % 3, DateTime.Today.AddDays(-i).Ticks, 1000 * i);
			prices.EndCachedAdd();
			prices.save(home);

			Form1 form = new Form1();
			form.Init();
			form.Show();
			// Form1_Load fills the lists and starts the portfolio load, which ends with firstLoad false.
			Pump(() => Field<ComboBox>(form, "watchLists").Items.Count == 2 && !Field<bool>(form, "firstLoad"));

			Call(form, "technicalButton_Activate", form, EventArgs.Empty);
			Field<TextBox>(form, "quickChartEquity").Text = "mwquick";
			Field<Button>(form, "quickButton").PerformClick();
			Application.DoEvents();

			PricePanel chart = Field<PricePanel>(form, "pricePanel");
			Assert.Equal("MWQUICK", chart.currentChart.equity);
			Assert.Equal("MWQUICK", chart.m_priceData.equity);
			Assert.Equal(40, chart.m_priceData.numPrices);
			Assert.Equal(prices.m_close[39], chart.m_priceData.m_close[39]);
			Assert.Equal("MWQUICK : 40 periods", Field<Label>(form, "equityLabel").Text);
			Assert.True(File.Exists(Path.Combine(home, "data", "MWQUICKHistory.xml")));

			// Export: the format follows the file's extension; the picture is the drawn price panel
			// with its axis, over the indicator panels.
			string file = Path.Combine(home, "MWQUICK.jpg");
			Call(form, "saveChartImage", file);
			int height = chart.pricePanelImage.Height;
			foreach (Bitmap panel in chart.indicatorPanelImage)
				height += panel.Height;
			using (Image image = Image.FromFile(file))
			{
				Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
				Assert.Equal(new Size(chart.pricePanelImage.Width + chart.pricePanelAxisImage.Width, height), image.Size);
			}
			form.Close();
		}
	}
}
