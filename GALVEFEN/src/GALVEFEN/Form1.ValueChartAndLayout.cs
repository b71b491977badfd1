/*
 * Draws a value chart, extends the window's layout handlers and wires up its menu and button
 * actions. The value chart multiplies each price bar by the shares held on that date. It borrows
 * the price chart's shared pricePanel.currentChart settings for drawing and puts them back
 * afterwards. Resize handlers place controls from the group edges using controlSpacing. The
 * collaboration handlers always connect, join the group, act, then leave and disconnect. Other
 * handlers load chart templates, run Crystal reports, toggle indicators from panelMenu, and act on
 * the trend line, Fibonacci, highlight or marker under the mouse.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Remoting;
using System.ComponentModel;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using TD.SandBar;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		private void valuePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) 
		{
			// panelSelect is false only when the sender is the panel named "valuePanel", and only
			// that case reaches the drawing code further down.
			bool panelSelect = true;
			if(((Panel)sender).Name == "valuePanel")
			{
				panelSelect = false;
			}
			PriceData priceData = new PriceData();
			
			// quantity is declared outside the bar loop, so it carries forward until a later
			// purchase date matches. For example, with purchases on bar 3 (total 100) and bar 7
			// (total 150), bars 0–2 get value 0, bars 3–6 get price×100, and bars 7 onward get
			// price×150.
			int quantity = 0;
			// BeginCachedAdd and EndCachedAdd bracket every AddCachedPrice call made in this
			// method.
			priceData.BeginCachedAdd();
			if(!panelSelect)
			{
				for(int i = 0; i < pricePanel.m_priceData.numPrices; i++)
				{
					DataRowCollection purchasesRow = pricePanel.priceDataSet.Tables["Purchases"].Rows;

					// Every purchase row is checked for each bar. If several rows share the bar's
					// date, the last one wins.
					for(int j = 0; j < purchasesRow.Count; j++)				
					{
						// m_date holds tick counts, so the row's Date must equal the bar's time to
						// the tick to match.
						if((DateTime)purchasesRow[j]["Date"] == new DateTime(pricePanel.m_priceData.m_date[i]))
						{
							quantity = (int)purchasesRow[j]["Total Current"];
						}
					}
					// All four prices of the bar are scaled by the same quantity, and the bar
					// keeps its original date.
					priceData.AddCachedPrice(pricePanel.m_priceData.m_high[i]*quantity, pricePanel.m_priceData.m_low[i]*quantity, pricePanel.m_priceData.m_open[i]*quantity, pricePanel.m_priceData.m_close[i]*quantity, pricePanel.m_priceData.m_date[i], 0);
				}
			}
			else
			{
				for (int i = 0; i < portfolio.numHoldings; i++)
				{
					try 
					{
						XmlSerializer deSerializer = new XmlSerializer(typeof(DataSet));
						if(File.Exists(masterConfig.masterHome+"\\data\\"+portfolio.holdings[i]+"History.xml"))
						{
							StreamReader reader = new StreamReader(masterConfig.masterHome+"\\data\\"+portfolio.holdings[i]+"History.xml");
							DataSet priceDataSet = (DataSet)deSerializer.Deserialize(reader);
							reader.Close();
							
							DataRowCollection temp = priceDataSet.Tables["Purchases"].Rows;
							PriceData pdTemp = new PriceData();
							dataUpdateCentre.loadEquityPriceData(portfolio.holdings[i],ref pdTemp, "Daily");

							if(temp.Count > 0)
							{
								double finalPrice = pdTemp.m_close[pdTemp.numPrices-1];
								int units = Convert.ToInt32(temp[temp.Count-1]["Total Current"]);
							}
						}

					}
					catch (Exception )
					{
					}
				}

			}
			priceData.EndCachedAdd();

			// The dynamic-range flag is switched off for the draw because the scaled series is
			// plotted with the shared chart settings; the saved value is restored at the end.
			bool dynamic = pricePanel.currentChart.useDynamicPriceRange;
			pricePanel.currentChart.useDynamicPriceRange = false;
			// The value series starts at the first purchase, so for drawing it is moved by the bars
			// it lacks and by the difference in width, to end where the price chart ends; the
			// price chart's scroll offset is restored below.
			int baseX = pricePanel.currentChart.pricePanelBaseX;
			// When the value series has as many bars as the price data, only the width term moves
			// the offset. For example, with valuePanel 600 wide and pricePanel 800 wide, baseX
			// grows by 200.
			pricePanel.currentChart.pricePanelBaseX -= pricePanel.currentChart.indexScale * (pricePanel.m_priceData.numPrices - priceData.numPrices) + valuePanel.Width - pricePanel.Width;
			
			// Chart style 2 is forced on the shared currentChart while drawing, and restored below.
			int style = pricePanel.currentChart.chartStyle;
			if(!panelSelect)
			{
				pricePanel.currentChart.chartStyle = 2;
				if(priceData.numPrices > 0)
				{
					// Plots are computed and drawn one bar at a time, on one Graphics object of
					// the panel that is released after the axes.
					Graphics valueGraphics = valuePanel.CreateGraphics();
					for(int i = 0; i < priceData.numPrices; i++)
					{
						// calculatePlots must run for bar i before drawPrice draws that bar. Plots
						// are sized to the panel height less the price panel's date border.
						TTDraw.calculatePlots(valueGraphics, (valuePanel.Height - pricePanel.dateBorder), valuePanel.Width, priceData, i, 0, pricePanel.currentChart);
						TTDraw.drawPrice(valueGraphics, valuePanel.Height, valuePanel.Width, priceData, i, Color.Black, pricePanel.currentChart);
					}
					// The price axis belongs to the separate valueDataPriceAxis control, so it
					// gets its own Graphics, released by the using block. The grid lines and date
					// axis go on the value panel itself.
					using(Graphics axisGraphics = valueDataPriceAxis.CreateGraphics())
						pricePanel.drawPriceAxis(axisGraphics,valueDataPriceAxis.Height, valueDataPriceAxis.Width, priceData, 100000);
					pricePanel.drawPriceAxisLines(valueGraphics, (valuePanel.Height - pricePanel.dateBorder), valuePanel.Width, priceData, 100000);
					pricePanel.drawDateAxis(valueGraphics, (valuePanel.Height - pricePanel.dateBorder), valuePanel.Width, priceData);
					valueGraphics.Dispose();
				}
			}
			// Restores the chart style, the dynamic-range flag and the scroll offset saved above.
			pricePanel.currentChart.chartStyle = style;
			pricePanel.currentChart.useDynamicPriceRange = dynamic;
			pricePanel.currentChart.pricePanelBaseX = baseX;
		}

		private void technicalGroup_Resize(object sender, System.EventArgs e) 
		{
			// Layout is skipped while the technical group is hidden and runs again on the next
			// resize after it is shown.
			if(!technicalGroup.Visible)
			{
				return;
			}

			try
			{
				// Controls are placed from the right edge leftwards in columns: the dates, then
				// the filter checkboxes, then the style and period combos, then the template label
				// and combo, then the crosshair toggle. Each column's Left depends on the one
				// placed before it.
				dateFrom.Top = controlSpacing;
				dateFrom.Left = technicalGroup.Width - controlSpacing - dateFrom.Width;
				dateTo.Top = dateFrom.Bottom + controlSpacing;
				// dateTo is aligned using dateFrom's width, so both pickers share a right edge
				// only while their widths match.
				dateTo.Left = technicalGroup.Width - controlSpacing - dateFrom.Width;

				enableFilter.Top = controlSpacing;
				enableFilter.Left = dateFrom.Left - controlSpacing - enableFilter.Width;
			
				showPositions.Top = enableFilter.Bottom;
				showPositions.Left = enableFilter.Left;
			
				dynamicScalesCheckBox.Top = showPositions.Bottom;
				dynamicScalesCheckBox.Left = enableFilter.Left;

				chartStyleCombo.Top = controlSpacing;
				chartStyleCombo.Left = enableFilter.Left - controlSpacing - chartStyleCombo.Width;

				periodComboBox.Top = chartStyleCombo.Bottom + controlSpacing;
				periodComboBox.Left = enableFilter.Left - controlSpacing - periodComboBox.Width;

				currentTemplateLabel.Top = controlSpacing;
				currentTemplateLabel.Left = chartStyleCombo.Left - controlSpacing - currentTemplateLabel.Width;
			
				templateCombo.Top = currentTemplateLabel.Bottom + controlSpacing;
				templateCombo.Left = chartStyleCombo.Left - controlSpacing - templateCombo.Width;

				// pricePanel can still be null while the form is being built, so its crosshair
				// checkbox is placed only once it exists.
				if(pricePanel != null)
				{
					pricePanel.enableCrosshairs.Top = currentTemplateLabel.Top;
					pricePanel.enableCrosshairs.Left = currentTemplateLabel.Left - controlSpacing - pricePanel.enableCrosshairs.Width;
				}

			}
			catch(Exception )
			{
			}

			// A separate try block means a failure in the control layout above does not stop the
			// price panel from being resized.
			try
			{
				// The price panel fills the space below dateTo. For example, with a group height
				// of 500, dateTo.Bottom at 60 and a spacing of 5, the height is 500 − 65 − 10 =
				// 425.
				int height = technicalGroup.Height - (dateTo.Bottom + controlSpacing) - controlSpacing*2;
			
				if(pricePanel != null)
				{
					pricePanel.resizePricePanel(dateTo.Bottom, 0, technicalGroup.Width, height, controlSpacing);
				}

				equityLabel.Top = templateCombo.Top ;
				equityHeading.Top = templateCombo.Top ;
				// The equity heading and label are hidden whenever the template combo's left edge
				// reaches or overlaps the label's right edge, so they never draw over it.
				if(templateCombo.Left <= equityLabel.Right)
				{
					equityHeading.Visible = false;
					equityLabel.Visible = false;
				}
				else
				{
					equityHeading.Visible = true;
					equityLabel.Visible = true;
				}
			}
			catch(Exception )
			{
			}
		}

		private void Form1_Resize(object sender, System.EventArgs e) 
		{
			// Every content group is set to fill the form on each resize; visibility decides which
			// one is actually seen.
			technicalGroup.Dock = DockStyle.Fill;
			configurationGroup.Dock = DockStyle.Fill;
			postsGroup.Dock = DockStyle.Fill;
			watchGroup.Dock = DockStyle.Fill;
			notAvailableGroup.Dock = DockStyle.Fill;
			alertGroup.Dock = DockStyle.Fill;
		}

		private void collaborationOptions_Click(object sender, System.EventArgs e) 
		{
			CollaborationOptions collaborationOptions = new CollaborationOptions();
			collaborationOptions.setMasterConfig(masterConfig);
			collaborationOptions.ShowDialog();

			// The dialog receives masterConfig, and pricePanel is handed the same reference again
			// after the dialog closes.
			pricePanel.m_masterConfig = masterConfig;
		}

		private void collaborationNewPost_Click(object sender, System.EventArgs e) 
		{
			// The client stays connected and joined while the modal post dialog is open, and
			// leaves and disconnects only after it closes.
			CollaborationClient collabTest = new CollaborationClient(masterConfig);
			collabTest.Connect();
			collabTest.JoinGroup(masterConfig.collaborationGroup);
			
			NewPost newPost = new NewPost(false);
			newPost.setClient(collabTest);
			newPost.setCharts(savedCharts);
			newPost.ShowDialog();

			collabTest.LeaveGroup();
			collabTest.Disconnect();
		}

		private void collaborationGetPosts_Click(object sender, System.EventArgs e) 
		{
			// The list is cleared first so it never mixes old and new posts.
			postsListView.Items.Clear();
			CollaborationClient collabTest = new CollaborationClient(masterConfig);
			collabTest.Connect();
			collabTest.JoinGroup(masterConfig.collaborationGroup);

			// m_posts is kept after disconnecting. The list items below are added in the same
			// order, so an item's index is also its post's index in m_posts.
			m_posts = collabTest.GetPosts();
			collabTest.LeaveGroup();
			collabTest.Disconnect();
			
			for(int i = 0; i < m_posts.Count; i++)
			{
				ListViewItem temp = new ListViewItem();
				temp.Text = ((MelreVex.Post)m_posts[i]).equity;
				temp.SubItems.Add(((MelreVex.Post)m_posts[i]).date.ToShortDateString());
				temp.SubItems.Add(((MelreVex.Post)m_posts[i]).title);
				postsListView.Items.Add(temp);
			}
		}

		private void postsGroup_Layout(object sender, System.Windows.Forms.LayoutEventArgs e) 
		{
		}

		private void postsGroup_Resize(object sender, System.EventArgs e) 
		{
		}

		private void postsListView_DoubleClick(object sender, System.EventArgs e) 
		{
			NewPost newPost = new NewPost(true);
			newPost.setCharts(savedCharts);
			// A post must be selected. The selected item's index is used directly as the index
			// into m_posts, which relies on the list being built from m_posts in order.
			newPost.setPost((MelreVex.Post)m_posts[postsListView.SelectedItems[0].Index]);
			Panel panel1 = new Panel();
			newPost.Controls.Add(panel1);
			panel1.Show();
			newPost.ShowDialog();
		}

		private void handleIndicatorSelection(string indicatorName, int menuIndex)
		{
			// -1 selects an item directly under the Indicators menu rather than one in a submenu.
			handleIndicatorSelection (indicatorName, menuIndex, -1);
		}
		/// <summary>
		/// subMenuIndex -1 means the item sits directly under panelMenu's "Indicators" entry (the
		/// sixth from last, after any hover items); any other value indexes one level deeper.
		/// </summary>
		private void handleIndicatorSelection(string indicatorName, int menuIndex, int subMenuIndex)
		{
			int panelIndex = -1;
			MenuItem menuItem = null;
			if(subMenuIndex == -1)
			{
				// The menu is found by counting back from the end, so panelMenu must keep exactly
				// five entries after Indicators.
				menuItem = panelMenu.MenuItems[panelMenu.MenuItems.Count - 6].MenuItems[menuIndex];
			}
			else
			{
				menuItem = panelMenu.MenuItems[panelMenu.MenuItems.Count - 6].MenuItems[menuIndex].MenuItems[subMenuIndex];
			}

			if(menuItem.Checked) // remove the indicator from the chart
			{
				pricePanel.currentChart.removeIndicator(indicatorName);
			}
			else // ask for a panel index and add the indicator to the panel
			{
				ChartParameterSet chartParameterSet = null;
				// The search does not stop at the first hit, so the last parameter set whose
				// ChartName equals indicatorName is used. If none matches, null is passed to the
				// selector.
				for(int i = 0; i < pricePanel.m_chartParameterSets.chartParameterSets.Length; i++)
				{
					if(pricePanel.m_chartParameterSets.chartParameterSets[i].ChartName.CompareTo(indicatorName) == 0)
					{
						chartParameterSet =	pricePanel.m_chartParameterSets.chartParameterSets[i];
					}
				}

				PanelSelector panelSelector = new PanelSelector(pricePanel.currentChart.numPanels, chartParameterSet);
				panelSelector.ShowDialog();
				panelIndex = panelSelector.m_panelIndex;
				// The selector's parameter set replaces the one found above, so changes made in
				// the dialog go into the new indicator.
				chartParameterSet = panelSelector.m_chartParameterSet;
				panelSelector.Dispose();

				// A panelIndex of -1 means the selector returned no panel, so nothing is added and
				// the check mark is left as it was.
				if(panelIndex != -1)
				{
					Indicator indicator = new Indicator();
					indicator.name = indicatorName;
					indicator.panelIndex = panelIndex;
					indicator.m_chartParameterSet = chartParameterSet;
					pricePanel.currentChart.addIndicator(indicator);
				}
			}
			// The check mark flips when the indicator was removed or a panel was chosen for it.
			if(menuItem.Checked || panelIndex != -1)
			{
				menuItem.Checked = !(menuItem.Checked);
			}
			// The chart is redrawn in every case, including when nothing changed.
			pricePanel.drawChart();
		}

		private void tabPage1_Click(object sender, System.EventArgs e) 
		{
		}

		private void crystalReportViewer1_Load(object sender, System.EventArgs e) 
		{
		}


		private void executeReport_Click(object sender, System.EventArgs e) 
		{
			try
			{

				DateTime fromTime, toTime;
				// These defaults of ten years either side of now apply when the period text
				// matches none of the cases below.
				fromTime = DateTime.Now.AddYears(-10);
				toTime = DateTime.Now.AddYears(10);
				
				switch(ReportPeriod.Text)
				{
					case "Financial Year":
						// Financial year Y runs from 1 July of Y−1 to 30 June of Y. For example,
						// "2010" gives 1 Jul 2009 to 30 Jun 2010. Text that is not a number throws
						// and ends in the message box below.
						fromTime = new DateTime(Convert.ToInt32(financialYears.Text)-1, 7, 1);
						toTime = new DateTime(Convert.ToInt32(financialYears.Text), 6, 30);
						break;

					case "Calendar Year":
						fromTime = new DateTime(Convert.ToInt32(financialYears.Text), 1, 1);
						toTime = new DateTime(Convert.ToInt32(financialYears.Text), 12, 31);
						break;
					
					case "Date Range":
						// Only the date parts are kept, so any time of day on the pickers is
						// dropped.
						fromTime = new DateTime(reportFromDate.Value.Year, reportFromDate.Value.Month, reportFromDate.Value.Day);
						toTime = new DateTime(reportToDate.Value.Year, reportToDate.Value.Month, reportToDate.Value.Day);
						break;
				}
						
				// Both purchase and dividend data are loaded for the chosen range whichever report
				// runs.
				PurchasesData purchasesData = new PurchasesData(fromTime, toTime);
				purchasesData.AddData(masterConfig);
				DividendsData dividendsData = new DividendsData(fromTime, toTime);
				dividendsData.AddData(masterConfig);
				
				ReportDocument crystalReport1 = new ReportDocument();
				if(reportToExecute.Text == "Transaction Summary")
				{
					// Report files are read from the reports folder under masterHome. A report
					// name matching none of the three leaves the document unloaded but still
					// handed to the viewer.
					crystalReport1.Load(masterConfig.masterHome+"\\reports\\TransactionSummary.rpt");
					crystalReport1.SetDataSource(purchasesData);
				}
				else if(reportToExecute.Text == "Brokerage Summary")
				{
					crystalReport1.Load(masterConfig.masterHome+"\\reports\\BrokerageSummary.rpt");
					crystalReport1.SetDataSource(purchasesData);
				}
				else if(reportToExecute.Text == "Dividend Summary")
				{
					crystalReport1.Load(masterConfig.masterHome+"\\reports\\DividendSummary.rpt");
					crystalReport1.SetDataSource(dividendsData);
				}
						
				this.crystalReportViewer1.ReportSource = crystalReport1;
			}
			catch(Exception die)
			{
				// Any failure while building or loading the report is shown with its message
				// instead of being thrown.
				System.Windows.Forms.MessageBox.Show("Could not run report : " + die.Message);
			}
		}

		private void capitalGroupBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e) 
		{			
			// The box shows the stored capital every time it repaints.
			currentCapital.Text = Convert.ToString(masterConfig.currentCapital);
		}

		private void updateButton_Click(object sender, System.EventArgs e) 
		{
			float newCapital = 0.0F;
			try 
			{
				// Text that does not convert to a float stops the update before anything is saved.
				newCapital = Convert.ToSingle(currentCapital.Text);
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("You have invalid text in the current capital box");
				return;
			}

			masterConfig.currentCapital = newCapital;
			masterConfig.save();

			// The configuration is saved before loadEquityConfiguration is called with false.
			loadEquityConfiguration(false);
		}

		private void configurationGroup_Resize(object sender, System.EventArgs e)
		{
			portfolioDistribution.Top = controlSpacing;
			portfolioDistribution.Left = controlSpacing;
			// The distribution chart takes two thirds of the width and equityDet fills the rest.
			// For example, with a width of 900 and a spacing of 5, the chart is 600 wide ending at
			// 605, and equityDet starts at 610 and is 900 − 605 − 10 = 285 wide.
			portfolioDistribution.Width = configurationGroup.Width * 2 / 3;
			equityDet.Top = controlSpacing;
			equityDet.Left = portfolioDistribution.Right + controlSpacing;
			equityDet.Width = configurationGroup.Width - portfolioDistribution.Right - controlSpacing - controlSpacing;
			equityDet.Height = portfolioDistribution.Height;
			configurationTabs.Top = equityDet.Bottom + controlSpacing;
			configurationTabs.Left = controlSpacing;
			configurationTabs.Width = configurationGroup.Width- controlSpacing - controlSpacing;
			configurationTabs.Height = configurationGroup.Height - controlSpacing - configurationTabs.Top;		
			
			// configurationTabs, portfolioTabs and capitalGroupBox all get the same rectangle
			// below equityDet.
			portfolioTabs.Top = equityDet.Bottom + controlSpacing;
			portfolioTabs.Left = controlSpacing;
			portfolioTabs.Width = configurationGroup.Width- controlSpacing - controlSpacing;
			portfolioTabs.Height = configurationGroup.Height - controlSpacing - portfolioTabs.Top;

			capitalGroupBox.Top = equityDet.Bottom + controlSpacing;
			capitalGroupBox.Left = controlSpacing;
			capitalGroupBox.Width = configurationGroup.Width- controlSpacing - controlSpacing;
			capitalGroupBox.Height = configurationGroup.Height - controlSpacing - capitalGroupBox.Top;
			
		}

		private void treeView1_Click(object sender, System.EventArgs e) 
		{
			
		}

		private void aboutCyneNor_Click(object sender, System.EventArgs e) 
		{
			TTAbout ttAbout = new TTAbout();
			ttAbout.ShowDialog();
		}

		private void dataProfileMenu_Click(object sender, System.EventArgs e) 
		{
			// A build flag decides which data configuration dialog is shown. Either dialog works
			// on masterConfig, which pricePanel is handed again afterwards.
			if(TTBuildInfo.TTNetQuoteVersion)
			{
				NetquoteDataConfiguration dataConfiguration = new NetquoteDataConfiguration();
				dataConfiguration.setMasterConfig(masterConfig);
				dataConfiguration.ShowDialog();
			}
			else
			{
				DataConfiguration dataConfiguration = new DataConfiguration();
				dataConfiguration.setMasterConfig(masterConfig);
				dataConfiguration.ShowDialog();
			}

			pricePanel.m_masterConfig = masterConfig;
		}

		private void menuItem3_Click(object sender, System.EventArgs e) 
		{
			// The help file lies in the home folder; the viewer is another program, so it gets the
			// path in the system's own form.
			Help.ShowHelp(this, Path.Combine(masterConfig.masterHome.Replace('\\', Path.DirectorySeparatorChar), helpProvider1.HelpNamespace));
		}

		private void valuePanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			// Pressing on the value panel starts a drag in pricePanel's own scroll state, so
			// dragging here scrolls the price chart.
			pricePanel.lastScrollMouseX = e.X;
			pricePanel.lastScrollMouseY = e.Y;
			pricePanel.panelDrag = true;
		}

		private void valuePanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			pricePanel.panelDrag = false;
		}

		private void valuePanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) 
		{
			// The move is handled by the price panel's handler. When it reports a scroll, the
			// whole form is refreshed so the value panel repaints at the new offset.
			pricePanel.pricePanel_MouseMove(sender, e);
			if(pricePanel.scrollOccured)
			{
				this.Refresh();
			}
		}

		private void quickButton_Click(object sender, System.EventArgs e) 
		{
			// The symbol is upper-cased before use.
			m_equity = quickChartEquity.Text.ToUpper();
			// Only the technical group is shown. Printing and the toolbar are enabled to match its
			// visibility.
			configurationGroup.Visible = false;
			technicalGroup.Visible = true;
			watchGroup.Visible = false;
			printMenu.Enabled = technicalGroup.Visible;
			printPreview.Enabled = technicalGroup.Visible;
			enableToolbar(technicalGroup.Visible);
			postsGroup.Visible = false;
			axWebBrowser1.Visible = false;
			notAvailableGroup.Visible = false;
			alertGroup.Visible = false;
		
			periodComboBox.Text = "Daily";
			
			SavedChart currentTechnicalParameters = pricePanel.currentChart;
			// The default template is copied into the current chart through a local reference,
			// which is then set back as currentChart before indicator panels are created.
			m_defaultTemplate.CopyTo(ref currentTechnicalParameters);
			// The combo index is the chart style minus one, so style 1 maps to the first item.
			chartStyleCombo.SelectedIndex = (m_defaultTemplate.chartStyle -1);
			dynamicScalesCheckBox.Checked = m_defaultTemplate.useDynamicPriceRange;
			
			pricePanel.currentChart = currentTechnicalParameters;
			pricePanel.CreateIndicatorPanels();

			// The stored number of display days is capped at 5000 before the dates are worked out.
			if(masterConfig.defaultDisplayDays > 5000)
			{
				masterConfig.defaultDisplayDays = 5000;
			}

			dateTo.Value = System.DateTime.Now;						
			// The start date is worked out from today and the "Daily" period set above, and both
			// dates go into the chart's filter.
			dateFrom.Value = masterConfig.getFromDate(dateTo.Value , periodComboBox.Text);  

			pricePanel.currentChart.filterToDate = dateTo.Value;
			pricePanel.currentChart.filterFromDate = dateFrom.Value;
			pricePanel.currentChart.equity = m_equity;

			// The equity's data set is loaded before its price data.
			loadEquityDataSet(m_equity);	

			loadEquityPriceData(m_equity, true);

		}
		


		private void quickChartEquity_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) 
		{
			// Pressing Enter in the symbol box runs the same path as clicking the quick chart
			// button.
			if(e.KeyChar == '\r')
			{
				quickButton_Click(sender, e);
			}
		}

		private void printMenu_Click(object sender, System.EventArgs e) 
		{
			PrintDocument pd = new PrintDocument();
			
			pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
		
			// Set the page settings of the print document.
			pd.DefaultPageSettings.Landscape = true;
			// PrintDocument margins are in hundredths of an inch, so each margin is half an inch.
			pd.DefaultPageSettings.Margins.Bottom = 50;
			pd.DefaultPageSettings.Margins.Top = 50;
			pd.DefaultPageSettings.Margins.Left = 50;
			pd.DefaultPageSettings.Margins.Right = 50;

			this.printDialog.Document = pd;
			DialogResult result = printDialog.ShowDialog();

			// Printing happens only if the dialog returns OK. Pages are produced by pd_PrintPage.
			if(result == DialogResult.OK)
				pd.Print();

		}

		private void dateFrom_Leave(object sender, System.EventArgs e) 
		{
			// Leaving a date box goes through the same path as closing its calendar, so typed
			// dates are applied too.
			dateFrom_CloseUp(sender, e);
		}

		private void dateTo_Leave(object sender, System.EventArgs e) 
		{
			dateTo_CloseUp(sender, e);
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e) 
		{
			// The configuration is saved on close only when useIQFeed is set.
			if(masterConfig.useIQFeed)
			{
				masterConfig.save();
			}

			// The shutdown flag is set before the event is signalled, so the woken thread sees it
			// as soon as it runs.
			shutdownStartupThread = true;
			myResetEvent.Set();
		}

		private void dynamicScalesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			// The price range mode follows the checkbox and the chart is redrawn at once.
			pricePanel.currentChart.useDynamicPriceRange = dynamicScalesCheckBox.Checked;
			pricePanel.drawChart();
		}

		public void panelMenuMoveTrendLine(object sender, System.EventArgs e) 
		{
			// The hovered line is taken out of the chart's list and marked unselected and
			// incomplete, so pricePanel treats it as a line being drawn. When trendHoverSource is
			// set, its start is first copied from its end point.
			pricePanel.trendLine = pricePanel.currentChart.trendLines[pricePanel.trendHoverIndex];
			if(pricePanel.trendHoverSource)
			{
				pricePanel.trendLine.X1 = pricePanel.trendLine.X2;
				pricePanel.trendLine.Y1 = pricePanel.trendLine.Y2;
			}
			pricePanel.currentChart.removeTrendLine(pricePanel.trendHoverIndex);
			pricePanel.trendLine.selected = false;
			pricePanel.trendLine.complete = false;
		}

		public void panelMenuDeleteTrendLine(object sender, System.EventArgs e) 
		{
			// Deletion uses the index of the item under the mouse, followed by a redraw. The other
			// delete handlers below work the same way.
			pricePanel.currentChart.removeTrendLine(pricePanel.trendHoverIndex);
			pricePanel.drawChart();
		}

		public void panelMenuMoveFibonacci(object sender, System.EventArgs e) 
		{
			// The hovered Fibonacci item is removed from the chart and its second point is zeroed.
			// Its start date and price are then worked out again from X1 and Y1 through TTDraw, so
			// it can be redrawn from that point.
			pricePanel.fibonacci = pricePanel.currentChart.fibonaccis[pricePanel.fibonacciHoverIndex];
			if(pricePanel.fibonacciHoverSource)
			{
				if(pricePanel.fibonacciHoverInvert)
				{
					pricePanel.fibonacci.X1 = pricePanel.fibonacci.X2;
					pricePanel.fibonacci.Y1 = pricePanel.fibonacci.Y1;
				}
				else
				{
					pricePanel.fibonacci.X1 = pricePanel.fibonacci.X2;
					pricePanel.fibonacci.Y1 = pricePanel.fibonacci.Y2;
				}
			}
			else if(pricePanel.fibonacciHoverInvert)
			{
				pricePanel.fibonacci.X1 = pricePanel.fibonacci.X1;
				pricePanel.fibonacci.Y1 = pricePanel.fibonacci.Y2;
			}
			
			pricePanel.currentChart.removeFibonacci(pricePanel.fibonacciHoverIndex);
			pricePanel.fibonacci.X2 = 0;
			pricePanel.fibonacci.Y2 = 0;
			
			pricePanel.fibonacci.fromDate = TTDraw.convertMouseXToDate(pricePanel.fibonacci.X1,pricePanel.m_priceData,pricePanel.currentChart);
			pricePanel.fibonacci.fromPrice = TTDraw.convertMouseYToPrice(pricePanel.fibonacci.Y1, pricePanel.m_priceData, (pricePanel.Height - pricePanel.dateBorder), pricePanel.currentChart);
			pricePanel.fibonacci.selected = false;
			pricePanel.fibonacci.complete = false;
		}

		public void panelMenuDeleteFibonacci(object sender, System.EventArgs e) 
		{
			pricePanel.currentChart.removeFibonacci(pricePanel.fibonacciHoverIndex);
			pricePanel.drawChart();
		}

		public void panelMenuDeleteHighlight(object sender, System.EventArgs e) 
		{
			pricePanel.currentChart.removeHighlight(pricePanel.highlightHoverIndex);
			pricePanel.drawChart();
		}

		public void panelMenuDeleteMarker(object sender, System.EventArgs e) 
		{
			pricePanel.currentChart.removeMarker(pricePanel.markerHoverIndex);
			pricePanel.drawChart();
		}

		private void manageSectorsMenu_Click(object sender, System.EventArgs e) 
		{
			ManageSectors manageSectors = new ManageSectors();
			manageSectors.ShowDialog();
		}

		private void structure_Click(object sender, System.EventArgs e) 
		{
		}

		private void manageIndicesMenu_Click(object sender, System.EventArgs e) 
		{
			ManageIndices manageIndices = new ManageIndices();
			manageIndices.ShowDialog();
		}

		private void treeView1_DoubleClick(object sender, System.EventArgs e) 
		{
		}

		private void sectorComboBox_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// The chosen sector is written into the loaded price data and saved under masterHome
			// straight away.
			pricePanel.m_priceData.sector = (string) sectorComboBox.SelectedItem;
			pricePanel.m_priceData.save(masterConfig.masterHome);
		}

		private void technicalGroup_Enter(object sender, System.EventArgs e) 
		{			
		}

		private void templateCombo_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			// Template changes are ignored while the technical group is hidden.
			if(!technicalGroup.Visible)
			{
				return;
			}

			SavedCharts savedCharts = new SavedCharts();

			XmlSerializer serializer2 = new XmlSerializer(typeof(SavedCharts));
			if(File.Exists(masterConfig.masterHome+"\\config\\Templates.xml"))
			{
				StreamReader reader2 = new StreamReader(masterConfig.masterHome+"\\config\\Templates.xml");
				savedCharts = (SavedCharts) serializer2.Deserialize(reader2); 
				reader2.Close();
				
				// The first template whose name equals the combo text is used. If the file is
				// missing or no name matches, the chart is left unchanged.
				for(int i = 0; i < savedCharts.m_savedCharts.Length; i++)
				{
					if(savedCharts.m_savedCharts[i].name.CompareTo(templateCombo.Text) == 0)
					{
						pricePanel.currentChart.chartStyle = savedCharts.m_savedCharts[i].chartStyle;
						pricePanel.currentChart.indicators = savedCharts.m_savedCharts[i].indicators;
						pricePanel.currentChart.period = savedCharts.m_savedCharts[i].period;
						pricePanel.currentChart.numPanels = savedCharts.m_savedCharts[i].numPanels;
						// Indicator panels are rebuilt before drawing, because numPanels may have
						// changed with the template.
						pricePanel.CreateIndicatorPanels();
						pricePanel.drawChart();
						return;
					}
				}
			}
		}

		private void populateTemplateCombo(bool loadDefaultTemplate)
		{
			SavedCharts savedCharts = new SavedCharts();
			XmlSerializer serializer2 = new XmlSerializer(typeof(SavedCharts));
			if(File.Exists(masterConfig.masterHome+"\\config\\Templates.xml"))
			{
				StreamReader reader2 = new StreamReader(masterConfig.masterHome+"\\config\\Templates.xml");
				savedCharts = (SavedCharts) serializer2.Deserialize(reader2); 
				reader2.Close();
				// The combo is only cleared and refilled when the template file exists. Otherwise
				// it keeps its current items.
				templateCombo.Items.Clear();
				for(int i = 0; i < savedCharts.m_savedCharts.Length; i++)
				{								
					templateCombo.Items.Add(savedCharts.m_savedCharts[i].name);
				}
				if(loadDefaultTemplate)
				{
					// The template named "Default" is preferred. If it is not in the list, the
					// first template is selected, and an empty list selects nothing.
					templateCombo.SelectedItem = "Default";
					if(templateCombo.SelectedIndex < 0 && templateCombo.Items.Count > 0)
					{
						templateCombo.SelectedIndex = 0;
					}
				}
			}
		}

		private void equityLabel_Click(object sender, System.EventArgs e) 
		{
		}
	}
}
