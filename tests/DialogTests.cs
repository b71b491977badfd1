/*
 * Drives the program's dialogs through their controls and checks what they leave in data tables,
 * chart and template files, and the saved configuration. Buy and Sell fill in BuyForm and SellForm
 * against a Purchases grid built like Form1's. CalculatePriceAverages then runs Form1's private
 * average calculation on that data through reflection. The configuration tests swap static state,
 * either the cached MasterConfig or the build flag, and restore it in finally.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace GALVEFEN.Tests
{
	/// <summary>
	/// The dialogs, driven through their controls. A form is shown first, because a button of a
	/// form that was never shown does not click.
	/// </summary>
	public class DialogTests
	{
		/// <summary>
		/// Buys and sales are dated from this day with AddDays, so sorting by date gives the rows
		/// in the order the tests add them.
		/// </summary>
		static readonly DateTime Day = new DateTime(2024, 3, 4);

		static T Find<T>(Form form, string name) where T : Control
		{
			// Finds controls at any depth and returns the first match; a missing name throws
			// IndexOutOfRangeException.
			return (T)form.Controls.Find(name, true)[0];
		}

		static void Click(Form form, string button)
		{
			Find<Button>(form, button).PerformClick();
		}

		internal static SavedCharts ReadCharts(string file)
		{
			using (StreamReader reader = new StreamReader(file))
				return (SavedCharts)new XmlSerializer(typeof(SavedCharts)).Deserialize(reader);
		}

		/// <summary>The holding's Purchases grid, with the columns Form1.purchasesGridInit gives it.</summary>
		static DataGrid PurchasesGrid()
		{
			// These column names and types match what the dialogs and the average calculation
			// read.
			DataTable table = new DataTable("Purchases");
			table.Columns.Add("Operation", typeof(string));
			table.Columns.Add("Date", typeof(DateTime));
			table.Columns.Add("Price", typeof(float));
			table.Columns.Add("Volume", typeof(int));
			table.Columns.Add("Brokerage", typeof(float));
			table.Columns.Add("Stop", typeof(float));
			table.Columns.Add("Total Price", typeof(float));
			table.Columns.Add("Stopped Out", typeof(bool));
			table.Columns.Add("Total Current", typeof(int));
			table.Columns.Add("Average Price", typeof(float));
			DataSet set = new DataSet("Purchases");
			set.Tables.Add(table);
			DataGrid grid = new DataGrid();
			// Binding to the Purchases table makes grid.DataSource the DataSet, which the tests
			// cast back to reach the rows.
			grid.SetDataBinding(set, "Purchases");
			return grid;
		}

		static void Buy(DataGrid grid, DateTime date, string price, string volume)
		{
			BuyForm buy = new BuyForm();
			// The code is BHP and the other arguments are null.
			buy.setDataGrid(grid, null, "BHP", null);
			buy.Show();
			Find<DateTimePicker>(buy, "purchaseDate").Value = date;
			Find<TextBox>(buy, "purchasePrice").Text = price;
			Find<TextBox>(buy, "volume").Text = volume;
			// button1 confirms the dialog and adds the row.
			Click(buy, "button1");
		}

		static void Sell(SellForm sell, DateTime date, string price, string volume)
		{
			sell.Show();
			Find<DateTimePicker>(sell, "sellDate").Value = date;
			Find<TextBox>(sell, "sellPrice").Text = price;
			Find<TextBox>(sell, "volume").Text = volume;
			Click(sell, "button1");
		}

		/// <summary>Form1's running totals and averages, as loading the holding works them out.</summary>
		static void CalculatePriceAverages(DataSet set)
		{
			// Creates a Form1 without running its constructor, so no window or controls are made.
			object form1 = FormatterServices.GetUninitializedObject(typeof(Form1));
			// The object was never constructed, so its finalizer is suppressed and cannot run on
			// it.
			GC.SuppressFinalize(form1);
			// The method is private and found by name; if it is renamed, GetMethod returns null
			// and Invoke throws.
			typeof(Form1).GetMethod("calculatePriceAverages", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form1, new object[] { set });
		}

		[Fact]
		public void SaleCountsOffTheHoldingAndASaleOfMoreThanIsHeldIsRefused()
		{
			DataGrid grid = PurchasesGrid();
			DataSet set = (DataSet)grid.DataSource;
			DataTable table = set.Tables["Purchases"];
			Buy(grid, Day, "2", "100");
			Buy(grid, Day.AddDays(1), "3", "100");

			SellForm sell = new SellForm();
			sell.setDataGrid(grid);
			Find<TextBox>(sell, "brokerage").Text = "20";
			Sell(sell, Day.AddDays(2), "4", "50");
			Assert.True(sell.IsDisposed);
			DataRow sale = table.Rows[2];
			Assert.Equal("Sold", sale["Operation"]);
			Assert.Equal(-50, sale["Volume"]);
			// 4 × 50 = 200, less 20 brokerage, gives 180.
			Assert.Equal(180f, sale["Total Price"]);   // 4 x 50 less 20 brokerage

			// First in, first out: the 50 sold came from the parcel at 2, leaving 50 at 2 and 100 at 3.
			CalculatePriceAverages(set);
			// Sorted by date, index 2 is the sale, which comes after both buys.
			DataRow last = table.Select("", "Date")[2];
			Assert.Equal(150, last["Total Current"]);
			// 50 × 2 + 100 × 3 = 400 over 150 shares gives about 2.6667.
			Assert.Equal(400f / 150, (float)last["Average Price"], 4);

			// 150 are held: a sale of 151 is refused, the dialog stays open and nothing is added.
			SellForm tooMany = new SellForm();
			tooMany.setDataGrid(grid);
			Sell(tooMany, Day.AddDays(3), "4", "151");
			// The refused sale leaves the dialog open, not disposed.
			Assert.False(tooMany.IsDisposed);
			Assert.Equal(3, table.Rows.Count);
			tooMany.Dispose();

			// Editing the sale leaves it out of the holding: up to 200 can be sold on its day.
			SellForm edit = new SellForm();
			// Passing the row index opens the sale for editing, and the dialog fills in its
			// volume.
			edit.setDataGrid(grid, table.Rows.IndexOf(last));
			Assert.Equal("50", Find<TextBox>(edit, "volume").Text);
			Sell(edit, Day.AddDays(2), "4", "200");
			Assert.Equal(3, table.Rows.Count);
			// The row is changed in place, so the count stays at 3.
			Assert.Equal(-200, last["Volume"]);
		}

		[Fact]
		public void SaleCostsTheEarliestParcelsAndNotABuyEnteredAfterIt()
		{
			DataGrid grid = PurchasesGrid();
			DataSet set = (DataSet)grid.DataSource;
			Buy(grid, Day, "2", "100");
			Buy(grid, Day.AddDays(1), "3", "100");
			SellForm sell = new SellForm();
			sell.setDataGrid(grid);
			Sell(sell, Day.AddDays(2), "4", "50");
			// This buy is dated three days after the sale, so it must not count toward the sale's
			// totals.
			Buy(grid, Day.AddDays(5), "10", "100");

			CalculatePriceAverages(set);
			DataRow sale = set.Tables["Purchases"].Select("", "Date")[2];
			Assert.Equal(150, sale["Total Current"]);
			Assert.Equal(400f / 150, (float)sale["Average Price"], 4);   // 50 at 2 sold, 50 at 2 and 100 at 3 left
		}

		[Fact]
		public void NetQuoteBuildSetsItsDataSourceOnTheLoadedConfiguration()
		{
			MasterConfig shared = TestHome.Config;
			FieldInfo loaded = typeof(MasterConfig).GetField("s_masterConfig", BindingFlags.NonPublic | BindingFlags.Static);
			// Clears the cached static configuration, so load() builds a new one while the build
			// flag is set.
			loaded.SetValue(null, null);
			TTBuildInfo.TTNetQuoteVersion = true;
			try
			{
				MasterConfig config = new MasterConfig().load();
				Assert.True(config.useCSVData && config.useNetQuoteData);
				Assert.False(config.useOnlineData || config.useMetastockData || config.useCSVEquityIndexedData);
				Assert.Equal(config.masterHome + "\\nqdata\\", config.csvDataLocation);
				Assert.Equal("TXT", config.csvExtension);
			}
			finally
			{
				TTBuildInfo.TTNetQuoteVersion = false;
				// Puts the shared instance back, so the other tests still see TestHome.Config.
				loaded.SetValue(null, shared);
			}
		}

		[Fact]
		public void SaveChartRefusesTheEquitysNameAndSavesUnderAnother()
		{
			MasterConfig config = TestHome.Config;
			SavedCharts savedCharts = new SavedCharts();
			SavedChart current = new SavedChart();
			current.equity = "BHP";
			current.period = "Weekly";

			SaveChart dialog = new SaveChart();
			dialog.setSavedCharts(savedCharts, current, config);
			dialog.Show();
			Find<TextBox>(dialog, "chartName").Text = "BHP";
			// A chart name equal to the equity is refused: the dialog stays open and nothing is
			// added.
			Click(dialog, "OK");
			Assert.False(dialog.IsDisposed);
			Assert.Empty(savedCharts.m_savedCharts);

			Find<TextBox>(dialog, "chartName").Text = "BHP breakout";
			Click(dialog, "OK");
			Assert.True(dialog.IsDisposed);
			// Reads SavedCharts.xml back from disk and expects exactly one chart in it.
			SavedChart saved = Assert.Single(ReadCharts(Path.Combine(TestHome.Dir, "config", "SavedCharts.xml")).m_savedCharts);
			Assert.Equal("BHP breakout", saved.name);
			Assert.Equal("BHP", saved.equity);
			Assert.Equal("Weekly", saved.period);
		}

		[Fact]
		public void TemplateSavedByNewTemplateIsOfferedByLoadTemplate()
		{
			MasterConfig config = TestHome.Config;
			string file = Path.Combine(TestHome.Dir, "config", "Templates.xml");
			SavedChart current = new SavedChart();
			current.equity = "BHP";
			current.chartStyle = 3;
			current.period = "Weekly";
			current.numPanels = 2;

			NewTemplate newTemplate = new NewTemplate();
			// Templates already saved in the file are kept, and the new one is added to them.
			newTemplate.setSavedCharts(File.Exists(file) ? ReadCharts(file) : new SavedCharts());
			newTemplate.setCurrentChart(current);
			newTemplate.Show();
			Find<TextBox>(newTemplate, "templateName").Text = "Swing";
			Click(newTemplate, "OK");

			SavedChart target = new SavedChart();
			LoadTemplate loadTemplate = new LoadTemplate();
			// The list is read from the file again, so only a template that was written to disk
			// can be offered.
			loadTemplate.setSavedCharts(ReadCharts(file));
			loadTemplate.setCurrentChart(target);
			loadTemplate.Show();
			ListBox list = Find<ListBox>(loadTemplate, "listBox1");
			list.SelectedIndex = list.Items.IndexOf("Swing");
			Click(loadTemplate, "OK");
			// Choosing the template copies its chart style, period and panel count onto the target
			// chart.
			Assert.Equal(3, target.chartStyle);
			Assert.Equal("Weekly", target.period);
			Assert.Equal(2, target.numPanels);
		}

		[Fact]
		public void PanelSelectorGivesBackTheChosenPanelAndValuesInACopy()
		{
			ChartParameterSet shared = new ChartParameterSet();
			shared.ChartName = "Moving Average";
			shared.parameters = new string[] { "Period", "Colour" };
			shared.parameterTypes = new ParameterTypes_e[] { ParameterTypes_e.INTEGER, ParameterTypes_e.COLOR };
			shared.defaultParameterValues = new string[] { "20", "Red" };

			PanelSelector selector = new PanelSelector(2, shared);
			selector.Show();
			// For 2 panels the combo offers 3 entries.
			Assert.Equal(3, Find<ComboBox>(selector, "panelCombo").Items.Count);
			Find<ComboBox>(selector, "panelCombo").SelectedIndex = 2;
			// The text box starts at the default value, 20.
			Assert.Equal("20", Find<TextBox>(selector, "parameter0").Text);
			Find<TextBox>(selector, "parameter0").Text = "50";
			Click(selector, "OK");
			Assert.Equal(2, selector.m_panelIndex);
			Assert.Equal(new string[] { "50", "Red" }, selector.m_chartParameterSet.parameterValues);
			// The edited values go into the selector's own copy; the shared set keeps its empty
			// parameterValues.
			Assert.Empty(shared.parameterValues);
			selector.Dispose();

			PanelSelector cancelled = new PanelSelector(2, shared);
			cancelled.Show();
			Click(cancelled, "Cancel");
			// Cancel leaves the panel index at -1.
			Assert.Equal(-1, cancelled.m_panelIndex);
			cancelled.Dispose();
		}

		[Fact]
		public void FirstRunWizardSavesItsChoicesToMasterConfigXml()
		{
			// The process's configuration is loaded first, so the file written here is not read
			// back into it.
			MasterConfig loaded = TestHome.Config;
			ConfigWizard wizard = new ConfigWizard(true);
			wizard.Show();
			Find<TextBox>(wizard, "firstName").Text = "Ada";
			Find<TextBox>(wizard, "lastName").Text = "Lovelace";
			Find<TextBox>(wizard, "emailAddress").Text = "ada@example.com";
			Click(wizard, "finishButton");          // only on the last step
			Assert.False(wizard.IsDisposed);
			// Two Next clicks reach the last step; the country is chosen on the second step.
			Click(wizard, "nextButton");
			Find<ComboBox>(wizard, "homeCountry").SelectedItem = "New Zealand";
			Click(wizard, "nextButton");
			Click(wizard, "finishButton");
			Assert.True(wizard.IsDisposed);

			MasterConfig saved;
			// The written file is read straight from disk, not through MasterConfig.load.
			using (StreamReader reader = new StreamReader(Path.Combine(TestHome.Dir, "MasterConfig.xml")))
				saved = (MasterConfig)new XmlSerializer(typeof(MasterConfig)).Deserialize(reader);
			Assert.Equal("Ada", saved.firstName);
			Assert.Equal("Lovelace", saved.lastName);
			Assert.Equal("ada@example.com", saved.emailAddress);
			Assert.Equal("New Zealand", saved.homeCountry);
			// The configuration already in memory keeps its own country, so the file was not read
			// back into it.
			Assert.NotEqual("New Zealand", loaded.homeCountry);
		}
	}
}
