/*
 * Runs the charting application: the entry point, the form's startup, and the loading of one
 * equity's prices, purchase history and portfolio share. Main builds the form and runs it;
 * completeStartup loops on a separate thread, waits on myResetEvent and marshals
 * loadEquityConfiguration onto the UI thread each time the event is set. loadEquityConfiguration
 * chains price data, the per-equity History.xml DataSet with its Purchases, Dividends and
 * Structure tables, the portfolio pie chart and the detail labels. The buy and sell dialogs edit
 * the purchases grid, which is saved to XML and reloaded, and calculatePriceAverages recomputes
 * the running holding and average cost of each purchase row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using TD.SandBar;


namespace GALVEFEN
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Entry point. A fatal exception is reported through MasterConfig.testInternetConnection
		/// and shown in a message box, and then the waiting startup thread is released so that it
		/// ends.
		/// </summary>
		[STAThread]
		static void Main() 
		{
		    Form1 frm = new Form1();
		    // A form that was already disposed while it was being built is not run.
		    if (frm.IsDisposed)
		        return;
		    try
		    {
  		        frm.Init();
   		        Application.Run(frm);
		    }
		    catch(Exception excp)
		    {
		    	// The report is attempted inside its own try, so a failure while loading the
		    	// config or reporting cannot stop the message box below.
		    	try{
			        MasterConfig m = new MasterConfig();
	        		m = m.load();
    	    		m.testInternetConnection(excp.ToString());
     			}
		    	catch(Exception){}
     			MessageBox.Show("A critical error occured while running "+TTBuildInfo.CYNENOR_NAME+".\r\nContact "+TTBuildInfo.CYNENOR_SUPPORT_EMAIL+" with the following message:\r\n"+excp.Message);
		    	// The flag must be set before the event. completeStartup checks it right after
		    	// WaitOne returns, so it breaks out of its loop instead of calling Invoke on a
		    	// form that is no longer running.
		    	frm.shutdownStartupThread=true;
		    	frm.myResetEvent.Set();
		    }
		}


		public void Init()
		{	
			controlSpacing=10;
 		}

		/// <summary>
		/// Registered in Form1_Load for the whole AppDomain. It only reports the exception text,
		/// swallows any failure while doing so, and does nothing to keep the process alive.
		/// </summary>
		static void MyHandler(object sender, UnhandledExceptionEventArgs args)
		{
			Exception e = (Exception) args.ExceptionObject;
			try{
		        MasterConfig m = new MasterConfig();
        		m = m.load();
        		m.testInternetConnection(e.ToString());
     		}
     		catch(Exception){}
		
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{						
			AppDomain currentDomain = AppDomain.CurrentDomain;
			currentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyHandler);

			XmlSerializer savedChartsSer = new XmlSerializer(typeof(SavedCharts));
			// A missing or unreadable SavedCharts.xml falls back to an empty SavedCharts. An
			// unreadable file is therefore replaced the next time the list is written.
			if(File.Exists(masterConfig.masterHome+"\\config\\SavedCharts.xml"))
			{
				try{
					using(StreamReader savedChartsRead = new StreamReader(masterConfig.masterHome+"\\config\\SavedCharts.xml"))
	    	    		savedCharts = (SavedCharts)savedChartsSer.Deserialize(savedChartsRead);
				}
				catch(Exception)
				{
					savedCharts = new SavedCharts();
				}
	    	}
	    	else{
       	    	savedCharts = new SavedCharts();
	    	}
	     	ttLogger.logDebug("Saved Charts Loaded");
			controlSpacing=10;
			
			// Index 0, set below, selects the Portfolio list.
			watchLists.Items.Add("Portfolio");
			watchLists.Items.Add("Watch");
			dataUpdateCentre.setConfiguration(masterConfig, portfolio);
			watchLists.SelectedIndex = 0;

			pricePanel.ContextMenu = this.panelMenu;
    	    ToolTip toolTip = new ToolTip();
            toolTip.AutoPopDelay = 5000;
            toolTip.InitialDelay = 1000;
            toolTip.ReshowDelay = 5000;
            toolTip.ShowAlways = true;
            toolTip.Active = true;
            toolTip.SetToolTip(this.technicalGroup, "To move chart, click/hold and drag or use mouse wheel.");
            toolTip.SetToolTip(this.pricePanel, "To move chart, click/hold and drag or use mouse wheel.");
			toolTip.SetToolTip(this.drawingColor, "Colour to use when drawing.");
			
			// The portfolio is loaded at startup only when the config asks for automatic updates.
			if(masterConfig.autoUpdate)
			{
				dataUpdateCentre.loadPortfolio();
			}
			
			// Create a dummy context menu; we'll manage our own menu
			ContextMenu cm = new ContextMenu();

			toolBox = new ToolBoxLib.ToolBox(new Size(200, 140), 18, cm);
			toolBox.Location = new Point(0, 28);
			toolBox.Width = 0;
			toolBox.SetClickDelegate(new ToolBoxLib.ToolBox.OnToolBoxClick(this.OnTBClick));
			toolBox.SetTabChangedDelegate(new ToolBoxLib.ToolBox.OnToolBoxTabChanged(this.OnTBTabChanged));
			toolBox.SetStateChangedDelegate(new ToolBoxLib.ToolBox.OnToolBoxStateChanged(this.OnTBStateChanged));
			toolBox.DelayBeforeRetreat = 0;
			ttLogger.logDebug("Toolbox Created");
				
			ToolBoxLib.ToolBoxTab tab = new ToolBoxLib.ToolBoxTab();
			tab.Caption = "Charting";
			tab.ImgList = null;
			tab.ImgIndex = -1;
			toolBox.AddTab(tab);

			int nIdx = 0;
			AddItemToTB("Trend Line", nIdx++, 0);
			AddItemToTB("Highlight", nIdx++, 0);
			AddItemToTB("Fibonacci Retracement", nIdx++, 0);
			ttLogger.logDebug("Tools Added to Toolbox");
			
			// A failure while processing alerts is ignored, so startup goes on and the alerts grid
			// is still initialised.
			try{
				AlertManager.ProcessAlerts(masterConfig, true);
			}
			catch(Exception) {} 
			InitialiseAlertsGrid();

    	    // The toolbar stays disabled until a chart is shown; treeViewMenuSectorComparison
    	    // enables it when the technical group is visible.
    	    enableToolbar(false);

		}

		public void AddItemToTB(string Capt, int ImgIndex, int TabIndex)
		{
			ToolBoxLib.ToolBoxItem tbItem = new ToolBoxLib.ToolBoxItem();
			tbItem.Caption = Capt;
			tbItem.ImageIndex = ImgIndex;
			toolBox.AddItem(tbItem, TabIndex);
		}

		/// <summary>
		/// The tab index is ignored, because the tool box has a single tab.
		/// </summary>
		public void OnTBClick(int TabIndex, int ItemIndex)
		{
		    pricePanel.dragCommand = ItemIndex;
		}

		public void OnTBTabChanged(int TabIndex)
		{
		}

		public void OnTBStateChanged(int State)
		{
		}

		/// <summary>
		/// Returns at once on a null or empty equity. Otherwise it reuses the panel's PriceData, or
		/// creates one, passes it by ref to the update centre with the chart's date filter, and
		/// stores whatever comes back on the panel.
		/// </summary>
		private void loadEquityPriceData(string equity, bool loadDefaultTemplate)
		{
  			if(equity == null || equity == "")
	  			return;
			ttLogger.logDebug("Loading Equity Price Data for "+equity);

			dateFrom.Value = pricePanel.currentChart.filterFromDate;
			dateTo.Value = pricePanel.currentChart.filterToDate;

			if(pricePanel.m_priceData==null)
				pricePanel.m_priceData = new PriceData();
	
			PriceData pd = pricePanel.m_priceData;

			// An empty period falls back to Daily, and the combo is set to show that value.
			if(periodComboBox.Text == "")
			    periodComboBox.Text = "Daily";
			dataUpdateCentre.loadEquityPriceData(equity, ref pd, periodComboBox.Text, pricePanel.currentChart.filterFromDate, pricePanel.currentChart.filterToDate);

			pricePanel.m_priceData = pd;
			equityLabel.Text = equity+" : "+pricePanel.m_priceData.numPrices+" periods";
				
			internetAvailable.Checked = masterConfig.internetAvailable;

			// Scrolls the chart so the latest period sits at the right edge with a 40 pixel
			// margin. For example, indexScale 5, 300 prices and a panel 800 wide give 5*300-800+40
			// = 740.
			pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.indexScale * pricePanel.m_priceData.numPrices - pricePanel.Width + 40;
			pricePanel.currentChart.pricePanelBaseY = 0;
			populateTemplateCombo(loadDefaultTemplate);

			// Drawing is skipped while the technical chart is hidden.
			if(technicalGroup.Visible)
				pricePanel.drawChart();
			
		}

		/// <summary>
		/// Rebuilds the sector list from Sectors on every call. It keeps a selection only when the
		/// loaded price data carries a sector.
		/// </summary>
		private void loadEquityStructureDetail(string equity)
		{
			Sectors sectors = new Sectors();
			sectors.load();
						
			sectorComboBox.Items.Clear();
			for(int i=0;i<sectors.sectors.Tables["Sectors"].Rows.Count;i++)
			{
				sectorComboBox.Items.Add(sectors.sectors.Tables["Sectors"].Rows[i]["Sector"]);
			}
			if(pricePanel.m_priceData.sector != null && pricePanel.m_priceData.sector != "")
				sectorComboBox.SelectedItem = pricePanel.m_priceData.sector;
								
		}
		
		private void loadEquityRiskDetail(string equity)
		{
		}
		
		/// <summary>
		/// The file path here is built from m_equity. The three flags record which grids were bound
		/// from the file, so that after a failure only the missing tables are recreated.
		/// </summary>
		private void loadEquityDataSet(string equity)
		{
			ttLogger.logDebug("Loading Equity DataSet for "+equity);
			pricePanel.overlayPriceData = new PriceData[0];
			bool bStop=false, divStop=false, struStop=false;
			
			try{
				XmlSerializer dataReader = new XmlSerializer(typeof(System.Data.DataSet));
				// purchasesGridInit replaces pricePanel.priceDataSet with a new set, while the
				// other two inits add their tables to whatever set is current. The purchases table
				// must therefore be created first.
				if(File.Exists(masterConfig.masterHome+"\\data\\"+m_equity+"History.xml"))
				{
					// Closed also when the file does not read, as the file is then written anew.
					using(StreamReader rs = new StreamReader(masterConfig.masterHome+"\\data\\"+m_equity+"History.xml"))
						pricePanel.priceDataSet = (DataSet)dataReader.Deserialize(rs);
			
					purchasesGrid.SetDataBinding(pricePanel.priceDataSet,"Purchases");
					bStop=true;
					dividendsGrid.SetDataBinding(pricePanel.priceDataSet,"Dividends");
					divStop=true;
					structureGrid.SetDataBinding(pricePanel.priceDataSet,"Structure");
					struStop=true;
				}
       	    	else
       	    	{
					purchasesGridInit();	
					dividendsGridInit();
					structureGridInit();
					// An equity without a history file gets its empty tables written at once.
					savePriceData(m_equity);
				}
			}
			catch{
				if(!bStop)
					this.purchasesGridInit();
				if(!divStop)
					this.dividendsGridInit();
				if(!struStop)
					structureGridInit();

				// After any failure, the set now bound to the purchases grid is written back to
				// disk.
				this.savePriceData(m_equity);
			}
			// Worked out unbound: Mono's read-only DataGrid, bound to a list that grows from empty
			// (as the averages' merge refills the table), fails to move to the first row and from
			// then on keeps its current row for good.
			DataSet purchasesSet = (DataSet)purchasesGrid.DataSource;
			purchasesGrid.SetDataBinding(null, "");
			calculatePriceAverages(purchasesSet);
			purchasesGrid.SetDataBinding(purchasesSet, "Purchases");
		}
		
		private void loadSearchCriteria()
		{
			Indices indices = new Indices();
			indices.load();
			indexSet.DataSource = indices.indices.Tables["Indices"];
			indexSet.DisplayMember = "Name";
		}
        
        /// <summary>
        /// Runs off the UI thread, so the reload goes through Invoke. Each time the event is set,
        /// the equity is reloaded once and firstLoad is cleared. The loop ends only when
        /// shutdownStartupThread is true at the moment the event is set.
        /// </summary>
        public void completeStartup()
		{
			while(true)
			{
				myResetEvent.WaitOne();
				if(this.shutdownStartupThread)
					break;
				Invoke(new MethodInvoker(delegate { loadEquityConfiguration(false); }));
			
				firstLoad = false;
			}
		}

		/// <summary>
		/// Selecting a node is handled the same way as double-clicking it.
		/// </summary>
		private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			treeView1_DoubleClick(sender, e);
		}


		/// <summary>
		/// m_date holds ticks, turned into a date with new DateTime(long). With no prices, the
		/// labels show 0 and today's date.
		/// </summary>
		private void loadEquityDetail(string equity)
		{		
			ttLogger.logDebug("Loading equity detail for "+equity);
			if(pricePanel.m_priceData.numPrices>0)
			{

				lastPrice.Text = Convert.ToString(pricePanel.m_priceData.m_close[pricePanel.m_priceData.numPrices-1]);	
				lastPriceDate.Text = new DateTime(pricePanel.m_priceData.m_date[pricePanel.m_priceData.numPrices-1]).ToShortDateString();	
			}
			else
			{
				lastPrice.Text = "0";	
				lastPriceDate.Text = DateTime.Now.ToShortDateString();	
			}
			
			// calculatePriceAverages leaves the purchase rows in Date, Operation order, so the
			// last row's Total Current is the present holding.
			DataRowCollection purchases = pricePanel.priceDataSet.Tables["Purchases"].Rows;
			if(purchases.Count>0)
				this.currentHoldings.Text = Convert.ToString(purchases[purchases.Count-1]["Total Current"]);
			else
				this.currentHoldings.Text = "0";

		}


		/// <summary>
		/// Highlights the given equity and fills no table.
		/// </summary>
		private void loadEquityPieChart(Panel targetPanel, string equity)
		{
			loadEquityPieChart(targetPanel, equity, true, null, false);
		}


		/// <summary>
		/// Slot 0 is capital and slots 1 to numHoldings are the holdings, each valued at its last
		/// close times the Total Current of its last purchase row. When populateTable is set,
		/// holdingsTable must already have numHoldings+1 rows, because only existing rows are
		/// written.
		/// </summary>
		private void loadEquityPieChart(Panel targetPanel, string equity, bool useEquity, System.Data.DataTable holdingsTable, bool populateTable)
		{
			ttLogger.logDebug("Loading equity pie chart");
			
			float[]holdingsVector = new float[portfolio.numHoldings+1];
			
			string[] labels = new string[portfolio.numHoldings+1];
			bool[] highlight = new bool[portfolio.numHoldings+1];
						
			labels[0] = "Capital";
			highlight[0] = false;
			
			holdingsVector[0] = masterConfig.currentCapital;
			
			if(populateTable)
			{
				DataRow capRow = holdingsTable.Rows[0];
				capRow["Equity"]="Capital";
				capRow["Holdings"]="0";
				capRow["Value"]=Convert.ToString(masterConfig.currentCapital);
			}			
			
			for(int i=0; i<portfolio.numHoldings; i++)
			{
				labels[i+1] = portfolio.holdings[i];					
			
				if(useEquity && labels[i+1]==equity)
					highlight[i+1] = true;
				else
					highlight[i+1]=false;
						
				try{	
					PriceData weightPriceData = new PriceData();
					// For the equity on display, the full daily series, without the date filter,
					// becomes the panel's price data. Detail labels read after this call use that
					// series.
					if( m_equity == portfolio.holdings[i])
					{
						PriceData pdl = new PriceData();
						dataUpdateCentre.loadEquityPriceData(portfolio.holdings[i], ref pdl, "Daily");
						pricePanel.m_priceData = pdl;
						weightPriceData = pricePanel.m_priceData;	
					}
					else
						dataUpdateCentre.loadEquityPriceData(portfolio.holdings[i], ref weightPriceData, "Daily");
					
				
					System.Data.DataRow holdingsRow;
					if(populateTable && weightPriceData.numPrices > 0)
					{
						holdingsRow = holdingsTable.Rows[i+1];
						holdingsRow["Equity"]=portfolio.holdings[i];
						holdingsRow["Last Change"]=new DateTime(weightPriceData.m_date[weightPriceData.numPrices-1]).ToShortDateString();
						holdingsRow["Last Volume"]=Convert.ToString(weightPriceData.m_volume[weightPriceData.numPrices-1]);
						holdingsRow["Last Price"]=Convert.ToString(weightPriceData.m_close[weightPriceData.numPrices-1]);
						if(weightPriceData.numPrices > 1)
						{
							// The change in cents is rounded half away from zero before it is cut
							// to an int. For example, closes of 10.37 and 10.12 give 25, which
							// becomes 25.5, then 25, shown as 0.25.
							float change = weightPriceData.m_close[weightPriceData.numPrices-1]*100 - weightPriceData.m_close[weightPriceData.numPrices-2]*100;
							if(change>0)
								change+=.5f;
							else
								change-=.5f;
							holdingsRow["Change"]=Convert.ToString((float)((int)(change))/100);


							// The percentage is computed in hundredths and rounded the same way.
							// (10.37-10.12)/10.12*10000 is about 247.03, which becomes 247 and is
							// shown as 2.47.
							change = (weightPriceData.m_close[weightPriceData.numPrices-1]-weightPriceData.m_close[weightPriceData.numPrices-2])/weightPriceData.m_close[weightPriceData.numPrices-2]*10000;
							if(change>0)
								change+=.5f;
							else
								change-=.5f;
							holdingsRow["% Change"]=Convert.ToString((float)((int)(change))/100);
							
						}
												
					}

					
					XmlSerializer dataReaderWeight = new XmlSerializer(typeof(System.Data.DataSet));
					// Holdings come from each equity's History.xml and are recomputed by
					// calculatePriceAverages before use. For the displayed equity, this set also
					// becomes the panel's set. A missing file values the holding at 0.
					if(File.Exists(masterConfig.masterHome+"\\data\\"+portfolio.holdings[i]+"History.xml"))
					{
						StreamReader rsWeight = new StreamReader(masterConfig.masterHome+"\\data\\"+portfolio.holdings[i]+"History.xml");
						DataSet pds = (DataSet)dataReaderWeight.Deserialize(rsWeight);
						rsWeight.Close();
	
						DataRowCollection purchases = pds.Tables["Purchases"].Rows;
						if(m_equity == portfolio.holdings[i])
						{
							pricePanel.priceDataSet = pds;
						}
						calculatePriceAverages(pds);
						if(purchases.Count>0)
						{
							// When purchases exist but there are no prices, numPrices-1 is -1; the
							// index throws and the catch below sets the value to 0.
							holdingsVector[i+1] = weightPriceData.m_close[weightPriceData.numPrices-1]*Convert.ToInt32(purchases[purchases.Count-1]["Total Current"]);
							if(populateTable)
							{
								System.Data.DataRow row = holdingsTable.Rows[i+1];
								row["Holdings"]=Convert.ToString(purchases[purchases.Count-1]["Total Current"]);
								row["Value"]=Convert.ToString(weightPriceData.m_close[weightPriceData.numPrices-1]*Convert.ToInt32(purchases[purchases.Count-1]["Total Current"]));
								if(weightPriceData.numPrices > 1)
								{
									row["Value Change"]=Convert.ToString(
										weightPriceData.m_close[weightPriceData.numPrices-1]*Convert.ToInt32(purchases[purchases.Count-1]["Total Current"])-
										weightPriceData.m_close[weightPriceData.numPrices-2]*Convert.ToInt32(purchases[purchases.Count-1]["Total Current"])
									);
								}
							}
						}
					}
					else
					{
						holdingsVector[i+1] = 0;
					}
				}
				catch{
					holdingsVector[i+1] = 0;	
				}
			}
			
			// pieChartDirty tells the paint code to rebuild the pie from this data.
			myChartData = new PelveVan.pieChartData(holdingsVector, labels, highlight);
			
			pieChartDirty = true;
		}

		/// <summary>
		/// Maps the style names to codes 1 to 5. Any other text leaves the style unchanged, but the
		/// chart is still redrawn.
		/// </summary>
		private void chartStyleCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		  if(this.chartStyleCombo.Text=="OHLC")
			pricePanel.currentChart.chartStyle = 1;
		  if(this.chartStyleCombo.Text=="Line")
			pricePanel.currentChart.chartStyle = 2;
		  if(this.chartStyleCombo.Text=="Candle")
			pricePanel.currentChart.chartStyle = 3;
		  if(this.chartStyleCombo.Text=="Equivolume")
			pricePanel.currentChart.chartStyle = 4;
		  if(this.chartStyleCombo.Text=="Candlevolume")
			pricePanel.currentChart.chartStyle = 5;
		  pricePanel.drawChart();
		}

		/// <summary>
		/// Layout passes go through the resize handlers, so positions are recomputed on both.
		/// </summary>
		private void Form1_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			Form1_Resize(sender, e);
		}

		private void technicalGroup_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			technicalGroup_Resize(sender, e);
		}

		private void configurationGroup_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			configurationGroup_Resize(sender, e);
		}

		/// <summary>
		/// Creates the DataSet itself as well as the Purchases table. Total Current and Average
		/// Price are not entered by hand; calculatePriceAverages fills them.
		/// </summary>
		private void purchasesGridInit()
		{
			pricePanel.priceDataSet = new DataSet("Purcashes");
			DataTable priceData = new DataTable("Purchases");
			priceData.Columns.Add(new DataColumn("Operation", typeof(System.String)));
			priceData.Columns.Add(new DataColumn("Date", typeof(System.DateTime)));
			priceData.Columns.Add(new DataColumn("Price", typeof(System.Single)));
			priceData.Columns.Add(new DataColumn("Volume", typeof(System.Int32)));
			priceData.Columns.Add(new DataColumn("Brokerage", typeof(System.Single)));
			priceData.Columns.Add(new DataColumn("Stop", typeof(System.Single)));
			priceData.Columns.Add(new DataColumn("Total Price", typeof(System.Single)));
			priceData.Columns.Add(new DataColumn("Stopped Out", typeof(System.Boolean)));
			priceData.Columns.Add(new DataColumn("Total Current", typeof(System.Int32)));
			priceData.Columns.Add(new DataColumn("Average Price", typeof(System.Single)));
			pricePanel.priceDataSet.Tables.Add(priceData);
			purchasesGrid.SetDataBinding(pricePanel.priceDataSet, "Purchases");
		}
		
		private void dividendsGridInit()
		{
			DataTable dividendData = new DataTable("Dividends");
			dividendData.Columns.Add(new DataColumn("Date", typeof(System.DateTime)));
			dividendData.Columns.Add(new DataColumn("Dividend", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("Franking", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("Unfranked", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("ImputedCredit", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("TaxWithheld", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("ForeignIncome", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("ForeignTaxCredit", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("PropertyTaxable", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("PropertyTaxFree", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("PropertyTaxDeferred", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("Reinvested", typeof(System.Boolean)));
			dividendData.Columns.Add(new DataColumn("IssuePrice", typeof(System.Single)));
			dividendData.Columns.Add(new DataColumn("NumberIssued", typeof(System.Int32)));
			dividendData.Columns.Add(new DataColumn("Brokerage", typeof(System.Single)));
			pricePanel.priceDataSet.Tables.Add(dividendData);
			dividendsGrid.SetDataBinding(pricePanel.priceDataSet,"Dividends");
		}
		
		private void structureGridInit()
		{
			DataTable structureData = new DataTable("Structure");
			structureData.Columns.Add(new DataColumn("Date", typeof(System.DateTime)));
			structureData.Columns.Add(new DataColumn("Operation", typeof(System.String)));
			structureData.Columns.Add(new DataColumn("Ratio", typeof(System.Single)));
			pricePanel.priceDataSet.Tables.Add(structureData);
			structureGrid.SetDataBinding(pricePanel.priceDataSet,"Structure");
		}
		
		/// <summary>
		/// Sorts rows by Date, then Operation. A buy adds its volume to the previous row's total
		/// and takes a weighted average price: buying 100 at 2 and then 300 at 3 gives 400 at
		/// (200+900)/400 = 2.75. A sale's volume is negative and is added to the previous total.
		/// </summary>
		private void calculatePriceAverages(DataSet purchasesSet)
		{
			DataRow[] rows = purchasesSet.Tables["Purchases"].Select("", "Date, Operation");
			for(int i=0;i<rows.Length;i++)
			{
				if((string)rows[i]["Operation"] == "Bought" ||
				   (string)rows[i]["Operation"] == "Rights Issue" ||
				   (string)rows[i]["Operation"] == "Installment")
				{
					
					rows[i]["Total Current"] = rows[i]["Volume"];
					rows[i]["Average Price"] = rows[i]["Price"];
					if(i>0)
					{
						DataRow prevRow = rows[i-1];
						rows[i]["Total Current"] = Convert.ToUInt32(rows[i]["Total Current"])+Convert.ToUInt32(prevRow["Total Current"]);
						rows[i]["Average Price"] = (Convert.ToSingle(prevRow["Average Price"])*Convert.ToUInt32(prevRow["Total Current"])+Convert.ToSingle(rows[i]["Price"])*Convert.ToUInt32(rows[i]["Volume"]))/Convert.ToUInt32(rows[i]["Total Current"]);
					}
				}
				else
				if((string)rows[i]["Operation"] == "Sold")
					{
						
					rows[i]["Total Current"] = Convert.ToInt32(rows[i]["Volume"]);
					if(i>0)
					{
						float totalPrice = 0;
						DataRow prevRow = rows[i-1];
						// Selling more than the previous total shows a message and returns before
						// the rebuild at the end. Rows already processed keep the values this pass
						// wrote into them.
						if(Convert.ToInt32(rows[i]["Total Current"])+Convert.ToInt32(prevRow["Total Current"]) < 0)
						{
							MessageBox.Show("You have tried to sell more than you hold, please adjust volume");
							return;
						}
						rows[i]["Total Current"] = Convert.ToInt32(rows[i]["Total Current"])+Convert.ToInt32(prevRow["Total Current"]);
						int prevCurrent = Convert.ToInt32(prevRow["Total Current"]);
						int volume = Math.Abs(Convert.ToInt32(rows[i]["Volume"]));
						// Walks the rows before the sale, in date order, from the latest back and
						// uses up buy volumes until the sold volume is covered, so the earliest
						// parcels are the ones sold. The cost taken is subtracted from the
						// previous total cost to give the new average.
						for(int j=i-1;volume>0 && j>=0;j--)
						{
							DataRow buyRow = rows[j];
							if(
							   Convert.ToString(buyRow["Operation"]) == "Bought" ||
							   Convert.ToString(buyRow["Operation"]) == "Rights Issue" ||
							   Convert.ToString(buyRow["Operation"]) == "Installment")
							{
								// Worked case: after the two buys above, a sale of -100 starts
								// with prevCurrent 400. The 300 buy leaves 100, and dif is 0, so
								// nothing is taken. The 100 buy leaves 0, and dif is -100, so 100
								// at 2 costs 200. The new average is (1100-200)/300 = 3.
								prevCurrent -= Convert.ToInt32(buyRow["Volume"]);
								if(prevCurrent<0)
									prevCurrent=0;
								int dif = prevCurrent-volume;
								if(dif<0)
								{
									float buyPrice = Convert.ToSingle(buyRow["Price"]);
									int salesVol = Math.Abs(dif);
									if(salesVol>Convert.ToInt32(buyRow["Volume"]))
										salesVol = Convert.ToInt32(buyRow["Volume"]);
									volume-=salesVol;
									totalPrice+=buyPrice*salesVol;
								}
							}
						}
						if(volume>0)
							MessageBox.Show("More to sell :( ");
						float tempTotalPrice = Convert.ToSingle(prevRow["Average Price"])*Convert.ToInt32(prevRow["Total Current"]);
						totalPrice = tempTotalPrice-totalPrice;
						int newTotalVolume = Convert.ToInt32(rows[i]["Total Current"]);
						rows[i]["Average Price"] = (totalPrice/newTotalVolume);
						// When the holding falls to zero, the result of dividing by zero is
						// replaced with an average of 0.
						if(Convert.ToInt32(rows[i]["Total Current"])==0)
							rows[i]["Average Price"] = 0;
					}
										
				}
			}	
			
			// Copies the sorted rows into a new table with the same columns before Clear runs,
			// because Clear removes the rows the array refers to. The merge then puts them back in
			// date order.
			DataTable temp = new DataTable("Purchases");
			for(int i=0;i<purchasesSet.Tables["Purchases"].Columns.Count;i++)
			{
				temp.Columns.Add(purchasesSet.Tables["Purchases"].Columns[i].ColumnName, purchasesSet.Tables["Purchases"].Columns[i].DataType);				
			}
			for(int i=0;i<rows.Length;i++)
				temp.Rows.Add(rows[i].ItemArray);
			purchasesSet.Tables["Purchases"].Rows.Clear();			
			purchasesSet.Merge(temp);
		}

		/// <summary>
		/// The dialog edits the grid's data directly. It is saved before the reload, because
		/// loadEquityDataSet reads History.xml from disk and recomputes the averages.
		/// </summary>
		private void buttonBuy_Click(object sender, System.EventArgs e)
		{
			BuyForm buy = new BuyForm();
			buy.setDataGrid(purchasesGrid, alertGrid, m_equity, masterConfig);
			buy.ShowDialog();
			savePriceData(m_equity);
			loadEquityConfiguration(true);
			configurationPanel.Refresh();
		}
		
		private void buttonSell_Click(object sender, System.EventArgs e)
		{
			SellForm sell = new SellForm();
			sell.setDataGrid(purchasesGrid);
			sell.ShowDialog();
			savePriceData(m_equity);
			loadEquityConfiguration(true);
			configurationPanel.Refresh();
		}

		/// <summary>
		/// With a fixed equity, it loads the full view of that equity; otherwise it only fills the
		/// holdings table for the whole portfolio. The order matters: the pie chart replaces the
		/// panel's price data and data set for the displayed equity, and the detail loaders read
		/// them after it.
		/// </summary>
		private void loadEquityConfiguration(bool fixedEquity)
		{
			
			pieNavigate = !fixedEquity;
			if(fixedEquity && m_equity != null && m_equity !="")
			{
				this.loadEquityPriceData(m_equity, true);
				this.loadEquityDataSet(m_equity);
				this.loadEquityPieChart(panelx, m_equity);
				this.loadEquityDetail(m_equity);
				this.loadEquityStructureDetail(m_equity);
				this.loadEquityRiskDetail(m_equity);
			}
			else
			{
				this.loadEquityPieChart(panelx, m_equity, false, ((DataSet)holdingsGrid.DataSource).Tables["Holdings"], true);
			}
			pieChartDirty = true;
			panelx.Refresh();	
			configurationGroup.Refresh();
		}
		
		/// <summary>
		/// Overwrites the equity's History.xml with whatever set is bound to the purchases grid.
		/// </summary>
		private void savePriceData(string equity)
		{
			XmlSerializer dataWriter = new XmlSerializer(typeof(System.Data.DataSet));
			StreamWriter s = new StreamWriter(masterConfig.masterHome+"\\data\\"+equity+"History.xml");
			dataWriter.Serialize(s, (DataSet)purchasesGrid.DataSource);
			s.Close();
		}

        /// <summary>
        /// Writes the current in-memory savedCharts list back to SavedCharts.xml; nothing is
        /// removed here.
        /// </summary>
        public void treeViewMenuDeleteChart(object sender, System.EventArgs e)
        {
			XmlSerializer savedChartsSer = new XmlSerializer(typeof(SavedCharts));
			StreamWriter savedChartsWrite = new StreamWriter(masterConfig.masterHome+"\\config\\SavedCharts.xml");
        	savedChartsSer.Serialize(savedChartsWrite, savedCharts);
        	savedChartsWrite.Close();
        }

        /// <summary>
        /// The first sector row becomes the main line chart, and every later row is added as an
        /// overlay on it.
        /// </summary>
        public void treeViewMenuSectorComparison(object sender, System.EventArgs e)
        {
        	Sectors sectors = new Sectors();
			sectors.load();

        	pricePanel.currentChart = new SavedChart();

			System.Data.DataTable sectorTable = sectors.sectors.Tables["Sectors"];
			for(int i=0;i<sectorTable.Rows.Count;i++)
			{
				if(i==0)
				{
					m_equity = (string)sectorTable.Rows[i]["SectorIndex"];
	    	        configurationGroup.Visible = false;
	    	        technicalGroup.Visible = true;
		    	    watchGroup.Visible = false;
		    	    postsGroup.Visible = false;
					notAvailableGroup.Visible = false;
					alertGroup.Visible = false;
					capitalGroupBox.Visible = false;
				    periodComboBox.Text = "Daily";
				    chartStyleCombo.SelectedIndex = m_defaultTemplate.chartStyle - 1;
		 		   	dynamicScalesCheckBox.Checked = m_defaultTemplate.useDynamicPriceRange;
					pricePanel.currentChart.chartStyle = 2;
					pricePanel.currentChart.numPanels = 0;
					chartStyleCombo.Text  = "Line";
					pricePanel.CreateIndicatorPanels();
		   		    // The display range is capped at 5000 days. The round trip through
		   		    // ToShortDateString drops the time of day from both filter dates.
		   		    if(masterConfig.defaultDisplayDays > 5000)masterConfig.defaultDisplayDays = 5000;
				    pricePanel.currentChart.filterFromDate = System.Convert.ToDateTime(DateTime.Now.AddDays(-1*masterConfig.defaultDisplayDays).ToShortDateString());
				    pricePanel.currentChart.filterToDate = System.Convert.ToDateTime(DateTime.Now.ToShortDateString());
				    pricePanel.currentChart.equity = m_equity;
					// Loading the price data replaces m_priceData, so the sector description can
					// only be set after it.
					this.loadEquityDataSet(m_equity);
					this.loadEquityPriceData(m_equity, false);
					pricePanel.m_priceData.description = (string)sectorTable.Rows[i]["Sector"];
					enableToolbar(technicalGroup.Visible);
					technicalGroup_Resize(sender,  e);
				}
				else
				{
					this.addOverlay((string)sectorTable.Rows[i]["SectorIndex"],(string)sectorTable.Rows[i]["Sector"]);
				}
			}
			pricePanel.drawChart();


        }
        
        
        /// <summary>
        /// Opens a separate window on the current chart.
        /// </summary>
        public void treeViewMenuFloatChart(object sender, System.EventArgs e)
        {
        	FloatChart fc = new FloatChart();
        	fc.setChartToFloat(pricePanel.currentChart);
        	fc.Show();
        }
        
        public void treeViewMenuOverlayChart(object sender, System.EventArgs e)
        {
        	Portfolio overlay = new Portfolio("Overlay Chart");
			EquityForm getEquity = new EquityForm();
			getEquity.Text="Overlay Chart";
            getEquity.setEquity(ref overlay);
            getEquity.ShowDialog();
            
            // The dialog fills the Portfolio by ref. Only its first equity is overlaid, and
            // nothing happens if none was chosen.
            if(overlay.holdings.Length>0)
            {
            	string equity = overlay.holdings[0];
				this.addOverlay(equity, "");
				pricePanel.drawChart();
			}
            
        }
	}
}
