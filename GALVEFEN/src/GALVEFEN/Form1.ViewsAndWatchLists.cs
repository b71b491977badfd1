/*
 * Switches the main window between the chart, portfolio and watch list, candidate search, alerts
 * and links views by hiding or showing the parents of the main panels and toggling the side group
 * boxes; most view switches end with enableToolbar(technicalGroup.Visible). Menu items forward to
 * the matching toolbar handlers, so both share one path. A chart is shown by filling
 * pricePanel.currentChart from a template, calling CreateIndicatorPanels, then setting the date
 * filter and the equity in m_equity. In the portfolio and watch lists, the first member "Detail"
 * shows a summary grid and any other member shows that share's settings. Scroll settings and
 * capital are written to masterConfig and saved at once.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using Microsoft.Win32;
using TD.SandBar;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using ToolBoxLib;
using NoProgress;
using TTPlugins;

namespace GALVEFEN
{
		public partial class Form1 : System.Windows.Forms.Form
		{
            
            /// <summary>
            /// Opens the chart view with the default template, a date window ending today and the
            /// quick-load lists of saved charts filled in.
            /// </summary>
            private void technicalButton_Activate(object sender, System.EventArgs e)
        {
            //Setup relevant elements of the user interface. Switch to display to overall chart plus indicators panels and price panel
            periodComboBox.Items.Clear();

            // Intraday periods are offered only when the configuration allows them; otherwise only
            // Monthly, Weekly and Daily appear.
            if (masterConfig.useIntraday)
            {
                periodComboBox.Items.Add("Monthly");
                periodComboBox.Items.Add("Weekly");
                periodComboBox.Items.Add("Daily");
                periodComboBox.Items.Add("30 Minutes");
                periodComboBox.Items.Add("5 Minutes");
                periodComboBox.Items.Add("1 Minute");
                periodComboBox.Items.Add("Tick");
            }
            else
            {
                periodComboBox.Items.Add("Monthly");
                periodComboBox.Items.Add("Weekly");
                periodComboBox.Items.Add("Daily");
            }

            periodComboBox.Text = "Daily";

            portfolioAndWatch.Parent.Hide();
            candidatesPanel.Parent.Hide();
            technicalAnalysis.Parent.Show();

            axWebBrowser1.Visible = false;
            configurationGroup.Visible = false;
            technicalGroup.Visible = true;
            watchGroup.Visible = false;
            postsGroup.Visible = false;
            notAvailableGroup.Visible = false;
            alertGroup.Visible = false;

            //Load the first default template
            SavedChart template = pricePanel.currentChart;
            // CopyTo takes template by ref, so the result is assigned back to
            // pricePanel.currentChart before the indicator panels are built from it.
            m_defaultTemplate.CopyTo(ref template);

            // chartStyle counts from 1 and the combo counts from 0, so style 1 selects the first
            // entry.
            chartStyleCombo.SelectedIndex = m_defaultTemplate.chartStyle - 1;
            dynamicScalesCheckBox.Checked = m_defaultTemplate.useDynamicPriceRange;

            pricePanel.currentChart = template;
            pricePanel.CreateIndicatorPanels();

            periodComboBox.Text = "Daily";

            // Caps the look-back at 5000 days and writes the capped value back to the
            // configuration.
            if (this.masterConfig.defaultDisplayDays > 5000)
            {
                this.masterConfig.defaultDisplayDays = 5000;
            }

            // The round trip through ToShortDateString drops the time of day, so a 30-day setting
            // starting at 14:35 today gives a window from midnight 30 days ago to midnight today.
            pricePanel.currentChart.filterFromDate = Convert.ToDateTime(DateTime.Now.AddDays(-1 * this.masterConfig.defaultDisplayDays).ToShortDateString());
            pricePanel.currentChart.filterToDate = Convert.ToDateTime(DateTime.Now.ToShortDateString());

            enableToolbar(technicalGroup.Visible);

            //Populate the charts with template from the last page
            pricePanel.currentChart.equity = this.m_equity;

            //Populate the charts with the charts for quick load
            for (int i = 0; i < this.savedCharts.m_savedCharts.Length; i++)
            {
                // Several saved charts can share one equity, so each equity is listed once.
                if (savedChartEquities.Items.Contains(savedCharts.m_savedCharts[i].equity) == false)
                {
                    savedChartEquities.Items.Add(savedCharts.m_savedCharts[i].equity);
                }
            }

            if (savedChartEquities.Items.Count > 0)
            {
                // Selecting the first equity raises savedChartEquities_SelectedIndexChanged, which
                // fills the saved-chart names for it.
                savedChartEquities.SelectedIndex = 0;
            }

            // Maps the stored speed back to its label using the same numbers that
            // scrollSpeed_SelectedIndexChanged writes; any other value leaves the text unchanged.
            switch (this.masterConfig.scrollSpeed)
            {
                case 1:
                    this.scrollSpeed.Text = "Extra Slow";
                    break;
                case 3:
                    this.scrollSpeed.Text = "Slow";
                    break;
                case 5:
                    this.scrollSpeed.Text = "Medium";
                    break;
                case 10:
                    this.scrollSpeed.Text = "Fast";
                    break;
                case 20:
                    this.scrollSpeed.Text = "Extra Fast";
                    break;
            }

            // Lower numbers are labelled as higher sensitivity, mirroring
            // scrollSensitivity_SelectedIndexChanged: 1 is "Extra High" and 15 is "Extra Low".
            switch (this.masterConfig.scrollSensitivity)
            {
                case 1:
                    this.scrollSensitivity.Text = "Extra High";
                    break;
                case 2:
                    this.scrollSensitivity.Text = "High";
                    break;
                case 3:
                    this.scrollSensitivity.Text = "Medium";
                    break;
                case 7:
                    this.scrollSensitivity.Text = "Low";
                    break;
                case 15:
                    this.scrollSensitivity.Text = "Extra Low";
                    break;
            }




        }

          
        /// <summary>
        /// loadPortfolioDetail does the panel switching for this view.
        /// </summary>
        private void portfolioButton_Activate(object sender, System.EventArgs e)
        {
            this.loadPortfolioDetail();

            enableToolbar(technicalGroup.Visible);
        }

        /// <summary>
        /// Shows the candidate search panel; loadSearchCriteria is also called from here after the
        /// index-set dialog closes.
        /// </summary>
        private void candidatesButton_Activate(object sender, System.EventArgs e)
        {
            technicalAnalysis.Parent.Hide();
            portfolioAndWatch.Parent.Hide();
            candidatesPanel.Parent.Show();

            technicalGroup.Visible = false;
            axWebBrowser1.Visible = false;
            watchGroup.Visible = false;
            postsGroup.Visible = false;
            configurationGroup.Visible = false;
            capitalGroupBox.Visible = false;
            this.loadSearchCriteria();
            alertGroup.Visible = false;

            enableToolbar(technicalGroup.Visible);
        }

        private void alertsButton_Activate(object sender, System.EventArgs e)
        {
            technicalAnalysis.Parent.Hide();
            portfolioAndWatch.Parent.Hide();
            candidatesPanel.Parent.Hide();

            technicalGroup.Visible = false;
            axWebBrowser1.Visible = false;
            watchGroup.Visible = false;
            postsGroup.Visible = false;
            configurationGroup.Visible = false;
            capitalGroupBox.Visible = false;
            notAvailableGroup.Visible = false;
            alertGroup.Visible = true;

            // The alerts grid is rebuilt each time the view opens.
            this.InitialiseAlertsGrid();

            enableToolbar(technicalGroup.Visible);
        }

        private void leftValue_TextChanged(object sender, System.EventArgs e)
        {}

        /// <summary>
        /// Shows the embedded browser filling the window, with all other groups hidden.
        /// </summary>
        private void linksButton_Activate(object sender, System.EventArgs e)
        {
            technicalAnalysis.Parent.Hide();
            portfolioAndWatch.Parent.Hide();
            candidatesPanel.Parent.Hide();

            axWebBrowser1.Dock = DockStyle.Fill;
            axWebBrowser1.Visible = true;
            configurationGroup.Visible = false;
            technicalGroup.Visible = false;
            watchGroup.Visible = false;
            postsGroup.Visible = false;
            notAvailableGroup.Visible = false;
            alertGroup.Visible = false;

            object nullParam = null;
            // Navigate takes its optional arguments (flags, target frame, post data and headers)
            // by ref, so one null object is passed for all four.
            axWebBrowser1.Navigate(TTBuildInfo.CYNENOR_LINKS, ref nullParam, ref nullParam, ref nullParam, ref nullParam);

            enableToolbar(technicalGroup.Visible);
        }

        /// <summary>
        /// Rebuilds the member list for the chosen list, with "Detail" always at index 0 and the
        /// holdings after it.
        /// </summary>
        private void watchLists_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Populate the list of shares in the selected watch list and add the no share detail option.
            watchMembers.Items.Clear();
            watchMembers.Items.Add("Detail");

            if (watchLists.Text == "Portfolio")
            {
                // The portfolio entries come from the full holdings array, one list item per
                // element.
                for (int i = 0; i < this.portfolio.holdings.Length; i++)
                {
                    this.watchMembers.Items.Add(this.portfolio.holdings[i]);
                }

            }
            else if (watchLists.Text == "Watch")
            {
                for (int i = 0; i < this.watch.holdings.Length; i++)
                {
                    this.watchMembers.Items.Add(this.watch.holdings[i]);
                }
            }
            // After Clear the selection is -1, so selecting index 0 changes it and runs
            // watchMembers_SelectedIndexChanged, which opens the Detail view of the chosen list.
            watchMembers.SelectedIndex = 0;

        }

        /// <summary>
        /// "Detail" opens the summary grid of the current list, and the Remove button stays
        /// disabled so the Detail entry cannot be removed through it.
        /// </summary>
        private void watchMembers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //Populate either the detail (if id none is selected) or the charts - of the specific share member
            if (watchMembers.Text == "Detail")
            {
                if (this.watchLists.Text == "Portfolio")
                {
                    this.loadPortfolioDetail();
                }
                else if (watchLists.Text == "Watch")
                {
                    this.loadWatchDetail();
                }
                this.removeMember.Enabled = false;
            }
            else
            {
                this.removeMember.Enabled = true;
                // Only a portfolio share opens the per-share settings; choosing a watch share just
                // enables Remove and leaves the view as it is.
                if (this.watchLists.Text == "Portfolio")
                {
                    // m_equity is the shared current equity that loadEquityConfiguration and the
                    // chart code read.
                    m_equity = this.watchMembers.Text;

                    technicalGroup.Visible = false;
                    watchGroup.Visible = false;
                    configurationGroup.Visible = true;
                    postsGroup.Visible = false;
                    notAvailableGroup.Visible = false;
                    alertGroup.Visible = false;

                    configurationTabs.Visible = true;
                    portfolioTabs.Visible = false;
                    capitalGroupBox.Visible = false;
                    // true is passed here, while the capital update passes false.
                    this.loadEquityConfiguration(true);
                }
            }
        }

        /// <summary>
        /// Shows the portfolio summary grid: on the first call it builds the table and starts the
        /// startup thread, and on every call it rebuilds the rows and signals myResetEvent.
        /// </summary>
        private void loadPortfolioDetail()
        {
            // Any exception leaves the method through the empty handler below, skipping the later
            // steps, including myResetEvent.Set.
            try
            {
                this.technicalAnalysis.Parent.Hide();
                this.portfolioAndWatch.Parent.Show();
                this.candidatesPanel.Parent.Hide();

                this.technicalGroup.Visible = false;
                this.axWebBrowser1.Visible = false;
                this.watchGroup.Visible = false;
                this.configurationGroup.Visible = true;
                this.postsGroup.Visible = false;
                this.notAvailableGroup.Visible = false;
                this.alertGroup.Visible = false;
                this.configurationTabs.Visible = false;
                this.portfolioTabs.Visible = true;
                this.capitalGroupBox.Visible = false;

                // firstLoad is not changed here, so this block runs on every call for as long as
                // the flag stays true.
                if (firstLoad)
                {
                    // The thread, its reset event and the shutdown flag are created together
                    // before the thread starts, and the event starts unsignalled.
                    startupThread = new Thread(new ThreadStart(this.completeStartup));
                    myResetEvent = new AutoResetEvent(false);
                    shutdownStartupThread = false;

                    DataSet	ds = new DataSet("Holdings");
                    DataTable dt = new DataTable("Holdings");

                    // Every column holds strings, so figures are shown as text exactly as written
                    // into the rows.
                    dt.Columns.Add(new DataColumn("Equity",System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("Last Change", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("Last Price", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("Change", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("% Change", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("Last Volume", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("Holdings", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("Value", System.Type.GetType("System.String")));
                    dt.Columns.Add(new DataColumn("Value Change", System.Type.GetType("System.String")));

                    ds.Tables.Add(dt);

                    holdingsGrid.SetDataBinding(ds, "Holdings");
                    // The table style is added only when the table is created, which avoids adding
                    // it again on later calls.
                    holdingsGrid.TableStyles.Add(this.CreateHoldingsStyle());

                    //If this is the first load spin a new thread
                    startupThread.IsBackground = true;
                    // As a background thread it does not keep the process alive when the window
                    // closes.
                    startupThread.Start();
                }

                DataSet dataSet = (DataSet)holdingsGrid.DataSource;
                DataTable dataTable = dataSet.Tables["Holdings"];
                // Filled unbound: Mono's read-only DataGrid, bound to a list that grows from
                // empty, fails to move to the first row and from then on keeps its current row.
                holdingsGrid.SetDataBinding(null, "");

                //New row data set for the portfolio and the number of holdings + capital
                dataTable.Rows.Clear();
                // Row 0 is the capital line and rows 1 to numHoldings hold the shares, so two
                // holdings give three rows: Capital, holdings[0], holdings[1].
                for (int i = 0; i < this.portfolio.numHoldings + 1; i++)
                {
                    DataRow dataRow = dataTable.NewRow();

                    if (i == 0)
                    {
                        dataRow["Equity"] = "Capital";
                    }
                    else
                    {
                        dataRow["Equity"] = this.portfolio.holdings[i - 1];
                    }
                    // The figures are placeholders: today's date and "0" in every numeric column.
                    dataRow["Last Change"] = DateTime.Now.ToShortDateString();
                    dataRow["Last Price"] = "0";
                    dataRow["Change"] = "0";
                    dataRow["% Change"] = "0";
                    dataRow["Last Volume"] = "0";
                    dataRow["Holdings"] = "0";
                    dataRow["Value"] = "0";
                    dataRow["Value Change"] = "0";
                    dataTable.Rows.Add(dataRow);
                }
                holdingsGrid.SetDataBinding(dataSet, "Holdings");
                //set the update capital equal to the capital in the master config;
                this.currentCapitalUpdate.Text = Convert.ToString(this.masterConfig.currentCapital);
                // AutoResetEvent.Set releases one thread waiting on the event, or stays signalled
                // until one waits, and then resets itself.
                myResetEvent.Set();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Shows the watch summary grid with the latest daily close, volume and change for each
        /// watched share, reading price data for each share in turn.
        /// </summary>
        private void loadWatchDetail()
        {
            this.technicalAnalysis.Parent.Hide();
            this.portfolioAndWatch.Parent.Show();
            this.candidatesPanel.Parent.Hide();


            this.technicalGroup.Visible = false;
            this.watchGroup.Visible = true;
            this.postsGroup.Visible = false;
            this.notAvailableGroup.Visible = false;
            this.alertGroup.Visible = false;
            this.configurationGroup.Visible = false;
            this.capitalGroupBox.Visible = false;

            // The table and its style are created only on the first call, when the grid has no
            // data source yet.
            if (this.watchGrid.DataSource == null)
            {
                DataSet ds = new DataSet("Watch");
                DataTable dt = new DataTable("Watch");

                dt.Columns.Add(new DataColumn("Equity", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Last Change", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Last Price", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Change", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("% Change", System.Type.GetType("System.String")));
                dt.Columns.Add(new DataColumn("Last Volume", System.Type.GetType("System.String")));

                ds.Tables.Add(dt);

                this.watchGrid.SetDataBinding(ds, "Watch");
                this.watchGrid.TableStyles.Add(this.CreateWatchStyle());
            }

            DataSet dataSet = (DataSet)this.watchGrid.DataSource;
            DataTable dataTable = dataSet.Tables["Watch"];
            // Filled unbound: Mono's read-only DataGrid, bound to a list that grows from empty,
            // fails to move to the first row and from then on keeps its current row for good.
            this.watchGrid.SetDataBinding(null, "");

            // Clears the rows but keeps the columns, so the reused table is refilled from scratch
            // on each call.
            dataTable.Clear();

            DataRow dataRow;
            // One PriceData instance is reused and refilled by ref for each share.
            PriceData priceData = new PriceData();
            // Walks the first numHoldings entries of the watch list.
            for (int holdings = 0; holdings < this.watch.numHoldings; holdings++)
            {
                this.dataUpdateCentre.loadEquityPriceData(this.watch.holdings[holdings], ref priceData, "Daily");

                dataRow = dataTable.NewRow();
                dataRow["Equity"] = this.watch.holdings[holdings];
                // A share with no price data gets no figures.
                if (priceData.numPrices > 0)
                {
                // m_date holds tick counts, turned into a DateTime for the date of the last bar.
                dataRow["Last Change"] = new System.DateTime(priceData.m_date[priceData.numPrices - 1]).ToShortDateString();

                dataRow["Last Volume"] = Convert.ToString(priceData.m_volume[priceData.numPrices - 1]);
                dataRow["Last Price"] = Convert.ToString(priceData.m_close[priceData.numPrices - 1]);
                }

                // A change needs at least two closes; with only one, "Change" and "% Change" stay
                // empty.
                if (priceData.numPrices > 1)
                {
                    // Works in hundredths and rounds half away from zero before truncating: closes
                    // 10.00 then 10.25 give 25, then 25.5, cast to 25, shown as 0.25; a fall of
                    // 0.25 gives -25.5, truncated to -25, shown as -0.25.
                    float change = ((priceData.m_close[priceData.numPrices - 1] * 100) - (priceData.m_close[priceData.numPrices - 2] * 100));
                    if (change > 0)
                    {
                        change = change + 0.5F;
                    }
                    else
                    {
                        change = change - 0.5F;
                    }

                    dataRow["Change"] = Convert.ToString((Int32)change / 100F);

                    // Percent times 100, rounded the same way: 10.00 to 10.25 gives 250, then
                    // 250.5, cast to 250, shown as 2.5.
                    float percentChange = ((priceData.m_close[priceData.numPrices - 1] - priceData.m_close[priceData.numPrices - 2]) / priceData.m_close[priceData.numPrices - 2]) * 10000;
                    if (percentChange > 0)
                    {
                        percentChange = percentChange + 0.5F;
                    }
                    else
                    {
                        percentChange = percentChange - 0.5F;
                    }
                    dataRow["% Change"] = Convert.ToString((Int32)percentChange / 100F);

                }
                dataTable.Rows.Add(dataRow);
                // Repaints the group on each share so the window keeps drawing while prices load.
                this.watchGroup.Refresh();
            }
            this.watchGrid.SetDataBinding(dataSet, "Watch");
        }

        /// <summary>
        /// Opens the add dialog on the current list, then adds the new share to the member list if
        /// the holdings array grew.
        /// </summary>
        private void addMember_Click(object sender, System.EventArgs e)
        {
            if (this.watchLists.Text == "Portfolio")
            {
                // The holdings array length is taken before the dialog; a longer array afterwards
                // means a share was added.
                int curMembers = this.portfolio.holdings.Length;

                EquityForm equityForm = new EquityForm();
                equityForm.Text = "Add to Portfolio";
                equityForm.setEquity(ref portfolio);
                equityForm.ShowDialog();

                if (curMembers < this.portfolio.holdings.Length)
                {
                    // The newest share is taken to be at index numHoldings - 1.
                    watchMembers.Items.Add(this.portfolio.holdings[this.portfolio.numHoldings - 1]);
                }

                // Selecting the last item runs watchMembers_SelectedIndexChanged, which opens the
                // settings for the share just added, or for the last share already listed if none
                // was added.
                watchMembers.SelectedIndex = watchMembers.Items.Count - 1;
            }
            else if (this.watchLists.Text == "Watch")
            {
                int curMembers = this.watch.holdings.Length;

                EquityForm equityForm = new EquityForm();
                equityForm.Text = "Add to Watch";
                equityForm.setEquity(ref watch);
                equityForm.ShowDialog();

                if (curMembers < this.watch.holdings.Length)
                {
                    watchMembers.Items.Add(this.watch.holdings[this.watch.numHoldings - 1]);
                }

                // The watch list reloads its summary grid instead of changing the selection.
                this.loadWatchDetail();
            }
        }

        /// <summary>
        /// Removes the selected share from the list model first, then from the member list, and
        /// returns to "Detail".
        /// </summary>
        private void removeMember_Click(object sender, System.EventArgs e)
        {
            if (this.watchLists.Text == "Portfolio")
            {
                portfolio.removeHolding(this.watchMembers.Text);
            }
            else if (this.watchLists.Text == "Watch")
            {
                watch.removeHolding(this.watchMembers.Text);
            }
            watchMembers.Items.RemoveAt(this.watchMembers.SelectedIndex);
            // Selecting "Detail" disables the Remove button again and reloads the summary.
            watchMembers.SelectedIndex = 0;
        }

        private void pickColour_Click(object sender, System.EventArgs e)
        {
            // Passes the same sender and arguments on, so both controls share one colour handler.
            drawingColor_Click(sender, e);
        }

        private void scrollLeft_Click(object sender, System.EventArgs e)
        {
        }

        private void scrollRight_Click(object sender, System.EventArgs e)
        {
        }

        private void scrollUp_Click(object sender, System.EventArgs e)
        {
        }

        private void scrollDown_Click(object sender, System.EventArgs e)
        {
        }

        private void portfolioMenu_Activate(object sender, System.EventArgs e)
        {
            // Each menu item calls its toolbar handler, so menu and toolbar switch views the same
            // way.
            this.portfolioButton_Activate(sender, e);
        }

        private void technicalMenu_Activate(object sender, System.EventArgs e)
        {
            this.technicalButton_Activate(sender, e);
        }

        private void candidatesMenu_Activate(object sender, System.EventArgs e)
        {
            this.candidatesButton_Activate(sender, e);
        }

        private void alertsMenu_Activate(object sender, System.EventArgs e)
        {
            this.alertsButton_Activate(sender, e);
        }

        private void linksMenu_Activate(object sender, System.EventArgs e)
        {
            this.linksButton_Activate(sender, e);
        }

        /// <summary>
        /// Lists the names of the saved charts whose equity matches the chosen one and selects the
        /// first name.
        /// </summary>
        private void savedChartEquities_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.savedChartsCombo.Items.Clear();
            for (int i = 0; i < this.savedCharts.m_savedCharts.Length; i++)
            {
                if (this.savedChartEquities.Text == savedCharts.m_savedCharts[i].equity)
                {
                    savedChartsCombo.Items.Add(savedCharts.m_savedCharts[i].name);
                }
            }

            if (savedChartsCombo.Items.Count > 0)
            {
                savedChartsCombo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Finds saved charts by name alone across all equities, loads each match into the price
        /// panel and shows the chart view; if two charts share a name, the last one loaded stays on
        /// screen.
        /// </summary>
        private void loadSavedChart_Click(object sender, System.EventArgs e)
        {
            if (this.savedChartsCombo.Text != "")
            {
                for (int i = 0; i < this.savedCharts.m_savedCharts.Length; i++)
                {
                    if (this.savedCharts.m_savedCharts[i].name.CompareTo(this.savedChartsCombo.Text) == 0)
                    {
                        this.m_equity = this.savedCharts.m_savedCharts[i].equity;
                        // CopyTo fills a new SavedChart from the stored entry, and that new object
                        // becomes the panel's current chart.
                        SavedChart template = new SavedChart();
                        this.savedCharts.m_savedCharts[i].CopyTo(ref template);

                        this.pricePanel.currentChart = template;
                        this.pricePanel.CreateIndicatorPanels();

                        configurationGroup.Visible = false;
                        technicalGroup.Visible = true;
                        watchGroup.Visible = false;
                        postsGroup.Visible = false;
                        notAvailableGroup.Visible = false;
                        alertGroup.Visible = false;
                        this.capitalGroupBox.Visible = false;

                        // The saved period is put in the period combo before any data is loaded.
                        this.periodComboBox.Text = this.savedCharts.m_savedCharts[i].period;

                        // The data set is loaded before the price data.
                        this.loadEquityDataSet(m_equity);
                        this.loadEquityPriceData(m_equity, false);

                    }

                }
            }
        }

        /// <summary>
        /// After the save dialog closes, rebuilds the equity list from savedCharts so a newly saved
        /// equity appears; selecting the first entry refills the chart names.
        /// </summary>
        private void saveChart_Click(object sender, System.EventArgs e)
        {
            SaveChart saveChart = new SaveChart();
            // The dialog gets the savedCharts collection, the current chart and the configuration.
            saveChart.setSavedCharts(savedCharts, pricePanel.currentChart, this.masterConfig);
            saveChart.ShowDialog();

            this.savedChartEquities.Items.Clear();
            for (int i = 0; i < this.savedCharts.m_savedCharts.Length; i++)
            {
                if (this.savedChartEquities.Items.Contains(savedCharts.m_savedCharts[i].equity) == false)
                {
                    savedChartEquities.Items.Add(savedCharts.m_savedCharts[i].equity);
                }
            }

            if (savedChartEquities.Items.Count > 0)
            {
                savedChartEquities.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs the candidate search on the chosen index set and lists the matching share names.
        /// </summary>
        private void searchButton_Click(object sender, System.EventArgs e)
        {
            searchMatchList.Items.Clear();

            if (indexSet.SelectedIndex >= 0)
            {
                // The index set items are rows of a bound table, and the set's name is read from
                // their "Name" column.
                System.Data.DataRowView drv = (System.Data.DataRowView)indexSet.SelectedItem;
                string indexName = (string)drv["Name"];

                string[] matches = CandidateSet.executeSearch(this.searchCheckedListBox, this.searchPeriod.Text, indexName, masterConfig);

                // A null result is treated as no matches, which leaves the list empty.
                if (matches != null)
                {
                    for (int i = 0; i < matches.Length; i++)
                    {
                        searchMatchList.Items.Add(matches[i]);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please select an index set to run your search on.");
            }
        }

        /// <summary>
        /// Opens the chosen search match as a chart with the default template, like the chart view
        /// button, but leaves the period list as it is.
        /// </summary>
        private void searchMatchList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.m_equity = this.searchMatchList.Text;

            configurationGroup.Visible = false;
            technicalGroup.Visible = true;
            watchGroup.Visible = false;
            // The print entries follow the chart group, which is always visible here.
            this.printMenu.Enabled = technicalGroup.Visible;
            this.printPreview.Enabled = technicalGroup.Visible;
            enableToolbar(technicalGroup.Visible);
            postsGroup.Visible = false;
            axWebBrowser1.Visible = false;
            notAvailableGroup.Visible = false;
            alertGroup.Visible = false;

            this.periodComboBox.Text = "Daily";

            //Load the first default template
            SavedChart template = pricePanel.currentChart;
            m_defaultTemplate.CopyTo(ref template);

            chartStyleCombo.SelectedIndex = m_defaultTemplate.chartStyle - 1;
            dynamicScalesCheckBox.Checked = m_defaultTemplate.useDynamicPriceRange;

            pricePanel.currentChart = template;
            pricePanel.CreateIndicatorPanels();

            if (this.masterConfig.defaultDisplayDays > 5000)
            {
                this.masterConfig.defaultDisplayDays = 5000;
            }

            pricePanel.currentChart.filterFromDate = Convert.ToDateTime(DateTime.Now.AddDays(-1 * this.masterConfig.defaultDisplayDays).ToShortDateString());
            pricePanel.currentChart.filterToDate = Convert.ToDateTime(DateTime.Now.ToShortDateString());

            //Populate the charts with template from the last page
            pricePanel.currentChart.equity = this.m_equity;

            this.loadEquityDataSet(m_equity);
            // This call passes true, where loading a saved chart passes false.
            this.loadEquityPriceData(m_equity, true);
        }

        /// <summary>
        /// After the index-set dialog closes, reopening the candidates view reloads the search
        /// criteria, so index-set changes show up.
        /// </summary>
        private void manageIndices_Click(object sender, System.EventArgs e)
        {
            ManageIndices manageIndices = new ManageIndices();
            manageIndices.ShowDialog();

            this.candidatesButton_Activate(sender, e);
        }

        /// <summary>
        /// Maps the label to a scroll speed, saves the configuration and passes it to the price
        /// panel; an unknown label keeps the old value but still saves.
        /// </summary>
        private void scrollSpeed_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (this.scrollSpeed.Text)
            {
                case "Extra Slow":
                    this.masterConfig.scrollSpeed = 1;
                    break;
                case "Slow":
                    this.masterConfig.scrollSpeed = 3;
                    break;
                case "Medium":
                    this.masterConfig.scrollSpeed = 5;
                    break;
                case "Fast":
                    this.masterConfig.scrollSpeed = 10;
                    break;
                case "Extra Fast":
                    this.masterConfig.scrollSpeed = 20;
                    break;
            }
            this.masterConfig.save();
            // The panel keeps its own reference to the configuration, so the new settings are
            // handed to it here.
            this.pricePanel.m_masterConfig = this.masterConfig;
        }

        /// <summary>
        /// Larger numbers are labelled as lower sensitivity; saving and handing the configuration
        /// to the panel work as for scroll speed.
        /// </summary>
        private void scrollSensitivity_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (this.scrollSensitivity.Text)
            {
                case "Extra Low":
                    this.masterConfig.scrollSensitivity = 15;
                    break;
                case "Low":
                    this.masterConfig.scrollSensitivity = 7;
                    break;
                case "Medium":
                    this.masterConfig.scrollSensitivity = 3;
                    break;
                case "High":
                    this.masterConfig.scrollSensitivity = 2;
                    break;
                case "Extra High":
                    this.masterConfig.scrollSensitivity = 1;
                    break;
            }
            this.masterConfig.save();
            this.pricePanel.m_masterConfig = this.masterConfig;
        }
        /// <summary>
        /// Parses the capital as a float in the current culture; input that does not parse shows a
        /// message and returns before anything is saved.
        /// </summary>
        private void updateCapitalButton_Click(object sender, System.EventArgs e)
        {
            float capital = 0;
            try
            {
                capital = Convert.ToSingle(currentCapitalUpdate.Text);
            }
            catch
            {
                MessageBox.Show("Capital must be a number, an invalid character was found.");
                return;
            }

            this.masterConfig.currentCapital = capital;
            this.masterConfig.save();

            // The capital is saved before the equity settings are reloaded, so the reload sees the
            // new value.
            this.loadEquityConfiguration(false);

        }

        /// <summary>
        /// Moves the chart one 450-unit page left, stopping at -40: from 200 it would go to -250
        /// and is clamped to -40.
        /// </summary>
        private void pageLeft_Click(object sender, System.EventArgs e)
        {
            pricePanel.currentChart.pricePanelBaseX -= 450;

            if (pricePanel.currentChart.pricePanelBaseX < -40)
            {
                pricePanel.currentChart.pricePanelBaseX = -40;
            }

            pricePanel.drawChart();
        }

        /// <summary>
        /// Moves one page right, up to indexScale × numPrices − 80: with scale 5 and 300 prices the
        /// limit is 1420, so 1200 + 450 = 1650 is clamped to 1420.
        /// </summary>
        private void pageRight_Click(object sender, System.EventArgs e)
        {
            pricePanel.currentChart.pricePanelBaseX += 450;

            if (pricePanel.currentChart.pricePanelBaseX > ((pricePanel.currentChart.indexScale * pricePanel.m_priceData.numPrices) - 80))
            {
                pricePanel.currentChart.pricePanelBaseX = (pricePanel.currentChart.indexScale * pricePanel.m_priceData.numPrices) - 80;
            }

            pricePanel.drawChart();
        }

        private void helpScroll_Click(object sender, System.EventArgs e)
        {
            // Describes the drag and mouse-wheel ways of scrolling the chart.
            MessageBox.Show("You can also scroll the chart by clicking in the chart and \"Dragging\" it or by using the mouse wheel");
        }

        private void indexHelp_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("To perform a search you need to select an Index Set.\r\nAn index set is a collection of shares you define.\r\nThe set could contain all shares or just a few you select.\r\nAn index set can be created by selecting the manage button.");
        }

        private void portfolioHelp_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("Use this to switch between your Portfolio and your Watch list.");
        }

        private void membersHelp_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("Use this to add and remove shares to/from your Portfolio or Watch list.\r\nThe \"Detail\" entry will give you a high level view");
        }

        private void capitalHelp_Click(object sender, System.EventArgs e)
        {
            // The capital shown here is the value that updateCapitalButton_Click saves to the
            // configuration.
            MessageBox.Show("You can update your capital here.\r\nCapital refers to your trading capital and is used when you want to manage your exposure by only\r\nusing a certain percentage of your capital for each trades price->stop gap.");
        }
	}
}
