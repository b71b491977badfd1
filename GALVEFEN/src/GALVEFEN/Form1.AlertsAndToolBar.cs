/*
 * Handles the main form's purchase editing, holdings and watch grid colouring, report running,
 * chart scrolling, zoom and drawing tools, marker import and price alerts. Purchase edits and
 * deletes change the Purchases table bound to purchasesGrid, then call savePriceData for m_equity
 * and loadEquityConfiguration(true) before refreshing the configuration panel. Chart handlers move
 * pricePanel.currentChart's pricePanelBaseX, pricePanelBaseY and indexScale within fixed bounds
 * and call drawChart after each change. Alerts are kept in a DataTable bound to alertGrid and
 * written to config\Alerts.xml after each add or delete, and row indices returned by
 * AlertManager.ProcessAlerts are selected in the grid. InitialiseAlertsGrid has to bind that table
 * before the add and delete handlers run, since both cast alertGrid.DataSource to DataTable.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Net.Sockets;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Data ;
using TTPlugins;
using NoProgress;
using ToolBoxLib;
using TD.SandBar;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Builds a landscape document with 50-unit margins on every side (PageSettings margins are
        /// hundredths of an inch) whose pages are drawn by pd_PrintPage, shows it in the preview
        /// dialog, and sends it to the printer only when the dialog returns OK.
        /// </summary>
        private void printPreview_Click(object sender, System.EventArgs e)
		{
			PrintDocument pd = new PrintDocument();
			pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
			pd.DefaultPageSettings.Landscape = true;
			pd.DefaultPageSettings.Margins.Bottom = 50;
			pd.DefaultPageSettings.Margins.Top = 50;
			pd.DefaultPageSettings.Margins.Left = 50;
			pd.DefaultPageSettings.Margins.Right = 50;
			printPreviewDialog.Document = pd;
			if (printPreviewDialog.ShowDialog() == DialogResult.OK)
			{
				pd.Print();
			}
		}

		//=================================================================
		private void purchases_Click(object sender, System.EventArgs e)
		{
        }
        private void deleteButton_Click(object sender, System.EventArgs e)
		{
		    // Both checks must pass: a current row index of zero or more and at least one row in
		    // the Purchases table, so an empty grid falls through to the prompt below.
		    if (purchasesGrid.CurrentCell.RowNumber >= 0 && ((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows.Count > 0)
			{
				DialogResult dr = MessageBox.Show("Are you sure you want to delete this entry?", "Delete Entry?", MessageBoxButtons.OKCancel,MessageBoxIcon.Exclamation);
				if (dr == DialogResult.OK)
				{
					// The grid's current row number is used directly as an index into the
					// Purchases table rows.
					DataRow row = ((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows[purchasesGrid.CurrentCell.RowNumber];
					((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows.Remove(row);
					// Saving comes before loadEquityConfiguration(true), so the reload and the
					// panel refresh follow the row removal.
					savePriceData(m_equity);
					loadEquityConfiguration(true);
					configurationPanel.Refresh();
				}
			}
			else
			{
				MessageBox.Show("Please select an entry to delete");
			}
		}

		//=================================================================
		private void editButton_Click(object sender, System.EventArgs e)
		{
		    // Same guard as the delete handler; the Operation column of the current row then picks
		    // which dialog edits it.
		    if (purchasesGrid.CurrentCell.RowNumber >= 0 && ((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows.Count > 0)
			{
				//Find type of record to edit
				if ( ((string)((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows[purchasesGrid.CurrentCell.RowNumber]["Operation"]) == "Bought"
					|| ((string)((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows[purchasesGrid.CurrentCell.RowNumber]["Operation"]) == "Rights Issue"
					|| ((string)((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows[purchasesGrid.CurrentCell.RowNumber]["Operation"]) == "Installment")
				{
					// Bought, Rights Issue and Installment rows all go through BuyForm, which also
					// receives alertGrid, m_equity and masterConfig besides the grid and row
					// number.
					BuyForm bf = new BuyForm();
					bf.setDataGrid(purchasesGrid, purchasesGrid.CurrentCell.RowNumber,alertGrid, m_equity,masterConfig);
					bf.ShowDialog();
					// Save, reload and refresh run once the modal dialog closes, whatever the
					// dialog's result.
					savePriceData(m_equity);
					loadEquityConfiguration(true);
					configurationPanel.Refresh();
				}
				else if ( ((string)((DataSet)purchasesGrid.DataSource).Tables["Purchases"].Rows[purchasesGrid.CurrentCell.RowNumber]["Operation"]) == "Sold")
				{
					// Sold rows are edited in SellForm, which is given only the grid and the row
					// number.
					SellForm sf = new SellForm();
					sf.setDataGrid(purchasesGrid, purchasesGrid.CurrentCell.RowNumber);
					sf.ShowDialog();
					savePriceData(m_equity);
					loadEquityConfiguration(true);
					configurationPanel.Refresh();
				}
				else
				{
					// Any other Operation text, such as a misspelt value, is refused rather than
					// opened in either form.
					MessageBox.Show("Unknown operation, can not edit entry");
				}
			}
			else
			{
				MessageBox.Show("Please select an entry to edit");
			}

		}

		//=================================================================
		private DataGridTableStyle CreateHoldingsStyle()
		{
			// The style applies only to a bound table whose name is Holdings; nine columns are
			// added and each column's MappingName must match a column name of that table.
			DataGridTableStyle ts1 = new DataGridTableStyle();
			ts1.MappingName = "Holdings";
			FormattableTextBoxColumn cs;
		
			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Equity";
			cs.HeaderText = "Equity";
			// Every column shares SetHoldingsCellFormat, so the whole row takes one colour decided
			// by its Change value.
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Last Change";
			cs.HeaderText = "Last Change";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Last Price";
			cs.HeaderText = "Last Price";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Change";
			cs.HeaderText = "Change";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "% Change";
			cs.HeaderText = "% Change";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Last Volume";
			cs.HeaderText = "Last Volume";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Holdings";
			cs.HeaderText = "Holdings";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Value";
			cs.HeaderText = "Value";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Value Change";
			cs.HeaderText = "Value Change";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetHoldingsCellFormat);
			ts1.GridColumnStyles.Add(cs);

			return ts1;

		}

		//=================================================================
		private DataGridTableStyle CreateWatchStyle()
		{
			// Applies to the table named Watch and repeats the first six holdings columns, without
			// Holdings, Value and Value Change.
			DataGridTableStyle ts1 = new DataGridTableStyle();
			ts1.MappingName = "Watch";
			FormattableTextBoxColumn cs;
		
			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Equity";
			cs.HeaderText = "Equity";
			// Every column shares SetWatchCellFormat, so each watch row is coloured as a whole.
			cs.SetCellFormat += new FormatCellEventHandler(this.SetWatchCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Last Change";
			cs.HeaderText = "Last Change";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetWatchCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Last Price";
			cs.HeaderText = "Last Price";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetWatchCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Change";
			cs.HeaderText = "Change";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetWatchCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "% Change";
			cs.HeaderText = "% Change";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetWatchCellFormat);
			ts1.GridColumnStyles.Add(cs);

			cs = new FormattableTextBoxColumn();
			cs.MappingName = "Last Volume";
			cs.HeaderText = "Last Volume";
			cs.SetCellFormat += new FormatCellEventHandler(this.SetWatchCellFormat);
			ts1.GridColumnStyles.Add(cs);

			return ts1;

		}

		//=================================================================
		private void SetHoldingsCellFormat(object sender, DataGridFormatCellEventArgs e) 
		{
			// Column 3 is Change in the holdings style (Equity, Last Change, Last Price, Change);
			// a positive change gives green, a negative one salmon, and exactly zero blue.
			if ( System.Convert.ToSingle(holdingsGrid[e.Row, 3]) > 0 )
			{
				e.BackBrush = new SolidBrush(Color.LightGreen);
			}
			else if ( System.Convert.ToSingle(holdingsGrid[e.Row, 3]) < 0 )
			{
				e.BackBrush = new SolidBrush(Color.LightSalmon);
			}
			else
			{
				e.BackBrush = new SolidBrush(Color.LightBlue);
			}
		}

		//=================================================================
		private void SetWatchCellFormat(object sender, DataGridFormatCellEventArgs e) 
		{
			// Same rule as the holdings grid. Column 3 is "Change" in the watch style too; a member
			// with no change (no prices, or only one) is shown as unchanged.
			if ( watchGrid[e.Row, 3] is DBNull )
			{
				e.BackBrush = new SolidBrush(Color.LightBlue);
			}
			else if ( System.Convert.ToSingle(watchGrid[e.Row, 3]) > 0 )
			{
				e.BackBrush = new SolidBrush(Color.LightGreen);
			}
			else if ( System.Convert.ToSingle(watchGrid[e.Row, 3]) < 0 )
			{
				e.BackBrush = new SolidBrush(Color.LightSalmon);
			}
			else
			{
				e.BackBrush = new SolidBrush(Color.LightBlue);
			}
		}

		//=================================================================
		private void executeReport2_Click(object sender, System.EventArgs e)
		{
            try
            {
                // These ten-year bounds either side of today stay in force when the period text
                // matches none of the cases below.
                DateTime fromDate = DateTime.Now.AddYears(-10);
                DateTime toDate = DateTime.Now.AddYears(10);
                switch (ReportPeriodPort.Text)
                {
                    case "Financial Year":
                        // A financial year runs from 1 July of the prior year to 30 June of the
                        // entered year: entering 2005 gives 1 July 2004 to 30 June 2005.
                        fromDate = new DateTime(Convert.ToInt32(financialYearsPort.Text) - 1, 7, 1);
                        toDate = new DateTime(Convert.ToInt32(financialYearsPort.Text), 6, 30);
                        break;
                    case "Calendar Year":
                        fromDate = new DateTime(Convert.ToInt32(financialYearsPort.Text), 1, 1);
                        toDate = new DateTime(Convert.ToInt32(financialYearsPort.Text), 12, 31);
                        break;
                    case "Date Range":
                        // Only the year, month and day are copied, so the picker's time of day is
                        // dropped from both bounds.
                        fromDate = new DateTime(reportFromDatePort.Value.Year, reportFromDatePort.Value.Month, reportFromDatePort.Value.Day);
                        toDate = new DateTime(reportToDatePort.Value.Year, reportToDatePort.Value.Month, reportToDatePort.Value.Day);
                        break;
                }
                // Purchase and dividend data are both filled from masterConfig for the chosen
                // range, whichever report is run.
                PurchasesData masterData = new PurchasesData(fromDate, toDate);
                masterData.AddData(masterConfig);
                DividendsData divData = new DividendsData(fromDate, toDate);
                divData.AddData(masterConfig);

                ReportDocument reportDocument = new ReportDocument();
                if (reportToExecute2.Text == "Transaction Summary")
                {
                    // Report files are loaded from the reports folder under masterHome; the three
                    // purchase-based reports share masterData and the dividend report uses
                    // divData.
                    reportDocument.Load(masterConfig.masterHome + "\\reports\\TransactionSummary.rpt");
                    reportDocument.SetDataSource(masterData);
                }
                else if (reportToExecute2.Text == "Brokerage Summary")
                {
                    reportDocument.Load(masterConfig.masterHome + "\\reports\\BrokerageSummary.rpt");
                    reportDocument.SetDataSource(masterData);
                }
                else if (reportToExecute2.Text == "Dividend Summary")
                {
                    reportDocument.Load(masterConfig.masterHome + "\\reports\\DividendSummary.rpt");
                    reportDocument.SetDataSource(divData);
                }
                // With an unrecognised report name the viewer gets a ReportDocument that has
                // loaded no file.
                crystalReportViewer2.ReportSource = reportDocument;
            }
            catch (Exception ex)
            {
                // A failed year conversion, a missing report file or a data-source error all end
                // here with the exception text shown.
                MessageBox.Show("Could not run report : " + ex.Message);
            }

        }

		//=================================================================
		private void userDetailsMenu_Click(object sender, System.EventArgs e)
		{
			UserDetails ud = new UserDetails();
			// masterConfig is passed by ref, so UserDetails can replace the form's configuration
			// object itself.
			ud.setMasterConfig(ref masterConfig);
			ud.ShowDialog();
		}

		//=================================================================
		private void wizardMenu_Click(object sender, System.EventArgs e)
		{
			// Runs the configuration wizard modally, passing false to its constructor; nothing
			// from it is read back here.
			ConfigWizard wiz = new ConfigWizard(false);
			wiz.ShowDialog();
		}

		/// <summary>
		/// The indicator menu and the portfolio menu item always have opposite visibility; the
		/// colour button and each toolBar1 button follow the flag.
		/// </summary>
		private void enableToolbar(bool enable)
		{
			indicatorMenuBar.Visible = enable;
			portfolioMenuBarItem.Visible = !enable;
			drawingColor.Enabled = enable;
			for (int idx = 0;idx < toolBar1.Buttons.Count; idx++)
			{
				toolBar1.Buttons[idx].Enabled = enable;
			}
		}

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl plus an arrow key scrolls the current chart by masterConfig.scrollSpeed;
			// without a current chart, keys are ignored.
			if ( pricePanel.currentChart != null )
			{
				if ( e.KeyCode == Keys.Right && e.Control)
				{
					pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.pricePanelBaseX+masterConfig.scrollSpeed;
					// The right limit is the full chart width less 80: with indexScale 10 and 100
					// prices, pricePanelBaseX stops at 920.
					if ( pricePanel.currentChart.pricePanelBaseX > pricePanel.currentChart.indexScale*pricePanel.m_priceData.numPrices-80)
					{
						pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.indexScale*pricePanel.m_priceData.numPrices-80;
					}
					pricePanel.drawChart();
				}
				else if ( e.KeyCode == Keys.Left  && e.Control)
				{
					pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.pricePanelBaseX-masterConfig.scrollSpeed;
					// The left limit of -40 lets the first price move 40 units in from the edge.
					if ( pricePanel.currentChart.pricePanelBaseX < -40)
					{
						pricePanel.currentChart.pricePanelBaseX = -40;
					}
					pricePanel.drawChart();
				}
				else if ( e.KeyCode == Keys.Down && e.Control )
				{
					pricePanel.currentChart.pricePanelBaseY = pricePanel.currentChart.pricePanelBaseY+masterConfig.scrollSpeed;
					// Vertical scrolling is held within half the panel height either way: on a
					// 400-high panel, between -200 and 200.
					if ( pricePanel.currentChart.pricePanelBaseY > pricePanel.Height/2 )
					{
						pricePanel.currentChart.pricePanelBaseY = pricePanel.Height/2;
					}
					pricePanel.drawChart();
				}
				else if ( e.KeyCode == Keys.Up && e.Control)
				{
					pricePanel.currentChart.pricePanelBaseY = pricePanel.currentChart.pricePanelBaseY-masterConfig.scrollSpeed;
					if ( pricePanel.currentChart.pricePanelBaseY < -1*pricePanel.Height/2 )
					{
						pricePanel.currentChart.pricePanelBaseY = -1*pricePanel.Height/2;
					}
					pricePanel.drawChart();
				}
			}
		}

		private void drawingColor_Click(object sender, System.EventArgs e)
		{
			ColorDialog cd = new ColorDialog();
			// The dialog offers only the basic solid colours, no custom colours, and opens on the
			// colour the button currently shows.
			cd.AllowFullOpen=false;
			cd.ShowHelp=true;
			cd.Color = this.drawingColor.BackColor;
			cd.AnyColor=false;
			cd.SolidColorOnly = true;
			if ( cd.ShowDialog() == DialogResult.OK )
			{
				// The button's back colour and pricePanel.drawColor are set together, so the
				// button always shows the colour new drawings will use.
				drawingColor.BackColor = cd.Color;
				pricePanel.drawColor = cd.Color;
			}

		}

		private void importMarkersMenu_Click(object sender, System.EventArgs e)
		{
			//Open a CSV file with markers in it
			OpenFileDialog open = new OpenFileDialog();
			DialogResult result = open.ShowDialog();
			if ( result == DialogResult.OK )
			{
				try
				{
					// The file is opened read-only with read sharing, so another program may hold
					// it open for reading.
					FileStream impFile = System.IO.File.Open(open.FileName,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.Read);
					StreamReader impReader = new StreamReader(impFile);
					string markers = impReader.ReadToEnd();
					// Closed once read, so a record that does not parse leaves no file open.
					impReader.Close();
					// Commas and newlines both split, so the whole file becomes a flat run of
					// tokens in which every three make one Date, Price, Colour record.
					string[] sMarkers = markers.Split(new char[]{',','\n'}) ;
					int ext = 0;
					if ( sMarkers.Length > 0 )
					{
						// A first token not starting with a digit is taken as a header line, and
						// its three tokens are skipped.
						if ( sMarkers[0][0] < '0' || sMarkers[0][0] > '9' )
						{
							ext = 3;
						}
					}
					// For a file reading Date,Price,Colour then 2004/04/25,4.55,Red and a final
					// newline, the seven tokens give ext 3, one marker from tokens 3 to 5, and a
					// break at index 6.
					for ( int idx = ext; idx < sMarkers.Length; idx = idx + 3 )
					{
						// A trailing partial record, such as the empty token left after the final
						// newline, ends the loop instead of raising an index error.
						if ( idx+2 >= sMarkers.Length )
						{
							break;
						}
						Marker impMarker = new Marker();
						impMarker.pointDate = Convert.ToDateTime(sMarkers[idx].Trim());
						impMarker.pointPrice = Convert.ToSingle(sMarkers[idx+1].Trim());
						// An empty colour, or one holding only the carriage return of a CRLF line
						// ending, falls back to black.
						if ( sMarkers[idx+2] == "" || sMarkers[idx+2] == "\r" )
						{
							impMarker.markerColor = Color.FromName("BLACK").ToArgb();
						}
						else
						{
							// The colour text is read as a known colour name, such as Red, and
							// stored as an ARGB integer.
							impMarker.markerColor = Color.FromName(sMarkers[idx+2].Trim().Replace("\r","")).ToArgb();
						}
						// Each marker is added to the current chart as it is parsed, so markers
						// read before a bad record stay on the chart.
						pricePanel.currentChart.addMarker(impMarker);
					}
					pricePanel.drawChart();
					impFile.Close();
				}
				catch (Exception ex)
				{
					// Any parse or file failure is reported with the expected layout and the
					// exception text.
					MessageBox.Show("Failed to import markers, file must be csv in the format\r\nDate,Price,Colour For example\r\n2004\\04\\25,4.55,Red\r\n" + ex.Message);
				}
			}
		}
		private void alertGroup_Enter(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// All fields are checked before anything is shown, so one message lists every problem at
		/// once.
		/// </summary>
		private void addAlertButton_Click(object sender, System.EventArgs e)
		{
			string validationResult = "";
			bool valFailed = false;
			if ( alertEquity.Text == "" )
			{
				valFailed = true;
				validationResult = validationResult + "Please select an Equity Symbol\r\n";
			}
			if ( leftAttribute.Text == "" )
			{
				valFailed = true;
				validationResult = validationResult + "Please select a left attribute\r\n";
			}
			else
			{
				// Only the Value attribute needs a typed number; any other attribute stands on its
				// own.
				if ( leftAttribute.Text == "Value" )
				{
					if ( leftValue.Text == "" )
					{
						valFailed = true;
						validationResult = validationResult + "Please enter a left value\r\n";
					}
					else
					{
						try
						{
							// The conversion only tests that the text is numeric; the text, not
							// the number, is stored in the row.
							Convert.ToSingle(leftValue.Text);
						}
						catch (Exception )
						{
							valFailed = true;
							validationResult = validationResult + "Left value must be numeric\r\n";
						}
					}
				}
			}
			if ( alertOperator.Text == "" )
			{
				valFailed = true;
				validationResult = validationResult + "Please specify an operator\r\n";
			}
			if ( rightAttribute.Text == "" )
			{
				valFailed = true;
				validationResult = validationResult + "Please select a right attribute\r\n";
			}
			else
			{
				if ( rightAttribute.Text == "Value")
				{
					if ( rightValue.Text == "" )
					{
						valFailed = true;
						validationResult = validationResult + "Please enter a right value\r\n";
					}
					else
					{
						try
						{
							Convert.ToSingle(rightValue.Text);
						}
						catch (Exception )
						{
							valFailed = true;
							validationResult = validationResult + "Right value must be numeric\r\n";
						}
					}
				}
			}

			if ( valFailed == true )
			{
				MessageBox.Show(validationResult);
				return;
			}
			//Everything OK
			DataTable gridData = (DataTable)alertGrid.DataSource;
			DataRow row;
			row = gridData.NewRow();
			row["Equity"] = alertEquity.Text;
			row["Left Attribute"] = leftAttribute.Text;
			if ( leftAttribute.Text == "Value" )
			{
				row["Left Value"] = leftValue.Text;
			}
			else
			{
				// A non-Value attribute stores an empty string, so stale text in the value box is
				// not saved.
				row["Left Value"] = "";
			}
			row["Operator"] = alertOperator.Text;
			row["Right Attribute"] = rightAttribute.Text;
			if ( rightAttribute.Text == "Value" )
			{
				row["Right Value"] = rightValue.Text;
			}
			else
			{
				row["Right Value"] = "";
			}
			// Added unbound: Mono's read-only DataGrid, bound to a list that grows from empty,
			// fails to move to the first row and from then on keeps its current row.
			alertGrid.DataSource = null;
			// Unbinding around the add is needed because of the grid behaviour noted above.
			gridData.Rows.Add(row);
			alertGrid.DataSource = gridData;
			try
			{
				DataSet alertConfig = new DataSet("AlertSet");
				// A copy is added because a DataTable can belong to only one DataSet, and gridData
				// already belongs to the one it was loaded into.
				alertConfig.Tables.Add(gridData.Copy());
				alertConfig.WriteXml(masterConfig.masterHome + @"\config\Alerts.xml");
			}
			catch (Exception ex)
			{
				MessageBox.Show("Could not save alerts : " + ex.Message + "\r\nContact " + TTBuildInfo.CYNENOR_SUPPORT_EMAIL );
			}
			try
			{
				// ProcessAlerts returns row indices, and each listed row is selected in alertGrid;
				// any failure leaves the grid as it is.
				ArrayList alertList = AlertManager.ProcessAlerts(masterConfig,false);
				for(int idx =0;idx < alertList.Count;idx++)
				{
					alertGrid.Select((int)alertList[idx]);
				}
			}
			catch (Exception )
			{
			}
		}

		private void deleteAlertButton_Click(object sender, System.EventArgs e)
		{
			ArrayList selectedRows = new ArrayList();
			DataTable gridData = (DataTable)alertGrid.DataSource;
			// Selected rows are collected in ascending index order.
			for ( int idx = 0; idx < gridData.Rows.Count;idx++)
			{
				if ( alertGrid.IsSelected(idx) )
				{
					selectedRows.Add(idx);
				}							
			}
			if ( selectedRows.Count == 0 )
			{
				// With no selection, the current row is used, provided the table is not empty.
				if ( alertGrid.CurrentCell.RowNumber >= 0 && gridData.Rows.Count > 0)
				{
					selectedRows.Add(alertGrid.CurrentCell.RowNumber);
				}							
			}
			if ( selectedRows.Count > 0 )
			{
				DialogResult result = MessageBox.Show("Would you like to remove " + selectedRows.Count + " alerts?","Confirm",MessageBoxButtons.YesNo);
				if ( result == DialogResult.Yes )
				{
					// Rows are removed from the highest index down so earlier indices stay valid:
					// with rows 1 and 3 selected, removing 1 first would shift old row 3 to index
					// 2.
					for ( int idx = selectedRows.Count-1;idx >= 0 ;idx-- )
					{
						gridData.Rows.RemoveAt((int)selectedRows[idx]);
					}
				}
				try
				{
					// The file is rewritten here after the prompt whether Yes or No was chosen,
					// using a copy of the table as in the add handler.
					DataSet alertConfig = new DataSet("AlertSet");
					alertConfig.Tables.Add(gridData.Copy());
					alertConfig.WriteXml(masterConfig.masterHome + @"\config\Alerts.xml");
				}
				catch (Exception ex)
				{
					MessageBox.Show("Could not save alerts : " + ex.Message + "\r\nContact " + TTBuildInfo.CYNENOR_SUPPORT_EMAIL );
				}
			}
		}

		// Read alerts file and add to grid
		private void InitialiseAlertsGrid()
		{
			DataSet ds = new DataSet("AlertSet");
			try
			{
				// Read errors are swallowed, leaving the DataSet empty so a fresh table is built
				// below.
				if ( File.Exists(masterConfig.masterHome + @"\config\Alerts.xml") )
				{
					ds.ReadXml(masterConfig.masterHome + @"\config\Alerts.xml");
				}
			}
			catch (Exception )
			{
			}
			if ( ds.Tables.Count == 0 )
			{
				// These six column names are the ones addAlertButton_Click writes, so a new table
				// accepts added alerts.
				DataTable gridData = new DataTable("Alerts");
				gridData.Columns.Add("Equity");
				gridData.Columns.Add("Left Attribute");
				gridData.Columns.Add("Left Value");
				gridData.Columns.Add("Operator");
				gridData.Columns.Add("Right Attribute");
				gridData.Columns.Add("Right Value");
				ds.Tables.Add(gridData);
			}
			// Whatever the file held, its first table becomes the grid's source, and the add and
			// delete handlers rely on it being a DataTable.
			alertGrid.DataSource = ds.Tables[0];

			try
			{
				// Triggered alerts are selected once at start-up, with failures ignored as in the
				// other handlers.
				ArrayList alertList = AlertManager.ProcessAlerts(masterConfig,false);
				for(int idx =0; idx < alertList.Count; idx++)
				{
					alertGrid.Select((int)alertList[idx]);
				}
			}
			catch (Exception )
			{
			}

		}

		// Refresh Alerts
		private void refreshAlertsButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Runs the same alert check on demand and selects the matching rows; rows already
				// selected are not cleared first.
				ArrayList alertList = AlertManager.ProcessAlerts(masterConfig,false);
				for(int idx =0; idx < alertList.Count; idx++)
				{
					alertGrid.Select((int)alertList[idx]);
				}
			}
			catch (Exception )
			{
			}
		}

		private void agreementMenu_Click(object sender, System.EventArgs e)
		{
			TTAgreement aform = new TTAgreement();
			aform.ShowDialog();
		}

		private void toolBar2_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{

		}

		// Toolbar button handlers for equivalent of the menu item
		private void printChart_Activate(object sender, System.EventArgs e)
		{
			// Toolbar buttons reuse the menu handlers so both paths behave the same.
			printMenu_Click(sender,e);
		}

		private void printPreviewChart_Activate(object sender, System.EventArgs e)
		{
			printPreview_Click(sender,e);
		}

		private void zoomXIn_Activate(object sender, System.EventArgs e)
		{
			// Each zoom in adds one plus a fifth of the scale: 10 becomes 13.
			pricePanel.currentChart.indexScale = pricePanel.currentChart.indexScale + 1 + (pricePanel.currentChart.indexScale/5);
			// Puts the last price 40 units in from the right edge: scale 10, 200 prices and an
			// 800-wide panel give 1240.
			pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.indexScale*pricePanel.m_priceData.numPrices-pricePanel.Width+40;
			// When the whole chart is narrower than the panel, the start is held at -40, the same
			// left limit the arrow keys use.
			if ( pricePanel.currentChart.pricePanelBaseX < -40 )
			{
				pricePanel.currentChart.pricePanelBaseX = -40;
			}
			pricePanel.drawChart();

		}

		private void zoomXOut_Activate(object sender, System.EventArgs e)
		{
			// Zooming out mirrors zooming in, 10 becoming 7, and the scale never drops below 3.
			pricePanel.currentChart.indexScale = pricePanel.currentChart.indexScale - 1 - (pricePanel.currentChart.indexScale/5);
			if ( pricePanel.currentChart.indexScale < 3 )
			{
				pricePanel.currentChart.indexScale = 3;
			}
			pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.indexScale*pricePanel.m_priceData.numPrices-pricePanel.Width+40;
			if ( pricePanel.currentChart.pricePanelBaseX < -40 )
			{
				pricePanel.currentChart.pricePanelBaseX = -40;
			}
			pricePanel.drawChart();

		}

		private void removeXZoom_Activate(object sender, System.EventArgs e)
		{
			// Returns to a scale of 10 and then scrolls to the latest price as zooming does.
			pricePanel.currentChart.indexScale = 10;
			pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.indexScale*pricePanel.m_priceData.numPrices-pricePanel.Width+40;
			if ( pricePanel.currentChart.pricePanelBaseX < -40 )
			{
				pricePanel.currentChart.pricePanelBaseX = -40;
			}
			pricePanel.drawChart();

		}

		private void findHome_Activate(object sender, System.EventArgs e)
		{
			// Scrolls back to the latest price and resets the vertical offset, leaving the zoom
			// unchanged.
			pricePanel.currentChart.pricePanelBaseX = pricePanel.currentChart.indexScale*pricePanel.m_priceData.numPrices-pricePanel.Width + 40;
			pricePanel.currentChart.pricePanelBaseY = 0;
			pricePanel.drawChart();
		}

		private void addPanel_Activate(object sender, System.EventArgs e)
		{
			panelMenuAddPanel(sender,e);
		}

		private void removePanel_Activate(object sender, System.EventArgs e)
		{
			panelMenuRemovePanel(sender,e);
		}

		private void saveTemplate_Activate(object sender, System.EventArgs e)
		{
			panelMenuSaveTemplate(sender,e);
		}

		private void loadTemplate_Activate(object sender, System.EventArgs e)
		{
			panelMenuLoadTemplate(sender,e);
		}

		/// <summary>
		/// Each drawing button turns on drawMode with its own dragCommand, 0 to 4 in order; the
		/// hand cursor marks draw mode on both the panel and the form.
		/// </summary>
		private void trendLineButton_Activate(object sender, System.EventArgs e)
		{
			// Set Cursor to Hand
			pricePanel.Cursor = Cursors.Hand;
			this.Cursor = Cursors.Hand;	
			pricePanel.dragCommand = 0;
			pricePanel.drawMode = true;
		}

		private void highlightButton_Activate(object sender, System.EventArgs e)
		{
			// Set Cursor to Hand
			pricePanel.Cursor = Cursors.Hand;
			this.Cursor = Cursors.Hand;	
			pricePanel.dragCommand = 1;
			pricePanel.drawMode = true;
		}

		private void fibonacciButton_Activate(object sender, System.EventArgs e)
		{
			// Set Cursor to Hand
			pricePanel.Cursor = Cursors.Hand;
			this.Cursor = Cursors.Hand;	
			pricePanel.dragCommand = 2;
			pricePanel.drawMode = true;
		}

		private void fibonacciVertical_Activate(object sender, System.EventArgs e)
		{
			// Set Cursor to Hand
			pricePanel.Cursor = Cursors.Hand;
			this.Cursor = Cursors.Hand;	
			pricePanel.dragCommand = 3;
			pricePanel.drawMode = true;
		}

		private void markerButton_Activate(object sender, System.EventArgs e)
		{
			// Set Cursor to Hand
			pricePanel.Cursor = Cursors.Hand;
			this.Cursor = Cursors.Hand;	
			pricePanel.dragCommand = 4;
			pricePanel.drawMode = true;
		}

		private void resetButton_Activate(object sender, System.EventArgs e)
		{
			// Leaves draw mode, restoring the panel's cross cursor and the form's arrow;
			// dragCommand is left at its last value.
			pricePanel.Cursor = Cursors.Cross;
			this.Cursor = Cursors.Arrow;	
			pricePanel.drawMode = false;
		}

		private void toolBar3_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{

		}

}
}
