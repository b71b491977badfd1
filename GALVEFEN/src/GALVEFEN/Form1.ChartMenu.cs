/*
 * Builds the chart panel's right-click menu and handles the chart, template, date-range, pie-chart
 * and settings actions on the main form. panelMenu_Popup rebuilds the whole menu each time it
 * opens. Each item is wired to a handler in this class, and its check mark comes from
 * pricePanel.currentChart.indicatorEnabled. Indicator handlers pass an indicator name and index to
 * handleIndicatorSelection. Date, period and filter changes write the range into currentChart and
 * call loadEquityPriceData. Templates are read from Templates.xml and saved charts are written to
 * SavedCharts.xml, both under masterConfig.masterHome's config folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

using TTPlugins;

using PelveVan;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
namespace GALVEFEN
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Loads overlayEquity's prices for the current period and date filter, then lines them up
		/// against pricePanel.m_priceData. The result is appended to pricePanel.overlayPriceData
		/// and registered with currentChart.addOverlayChart. If the load returns no prices, nothing
		/// on the panel changes.
		/// </summary>
		void addOverlay(String overlayEquity, String description)
		{
			PriceData tempPriceData = new PriceData();

			// An empty period is replaced by "Daily" before loading, and the combo box is left
			// showing that value.
			if(periodComboBox.Text == "")
				periodComboBox.Text = "Daily";
			dataUpdateCentre.loadEquityPriceData(overlayEquity,ref tempPriceData,periodComboBox.Text,pricePanel.currentChart.filterFromDate,pricePanel.currentChart.filterToDate);
			
			if(tempPriceData.numPrices>0)
			{
				PriceData ovPriceData = new PriceData();
				// The overlay's own minimum low is the padding value, so padded bars sit flat at
				// the bottom of the overlay's range.
				float lowestLow = tempPriceData.minLow;


				//pad initial price data
				ovPriceData.BeginCachedAdd();
				int j=0;
				// Adds one flat padding bar for each main-series bar dated before the overlay's
				// first date. The loop stops at the overlay's first date or at the end of the main
				// series, whichever comes first. Padding bars carry a fixed date and zero volume.
				while(tempPriceData.m_date[0] > pricePanel.m_priceData.m_date[j])
				{
					ovPriceData.AddCachedPrice(lowestLow,lowestLow,lowestLow,lowestLow, Convert.ToDateTime("01/01/2000").Ticks,0);
					j++;
					if(j==pricePanel.m_priceData.numPrices)
						break;
				}


				int i=0;
				j=pricePanel.m_priceData.numPrices-tempPriceData.numPrices;
				// Pairs overlay bar i with main-series index numPrices minus overlay count plus i,
				// so both series line up at their ends. Example: with 100 main bars and 80 overlay
				// bars, j runs 20 to 99 while i runs 0 to 79. With 120 overlay bars, j starts at
				// -20, and the j >= 0 test drops the first 20 overlay bars.
				for(j=pricePanel.m_priceData.numPrices-tempPriceData.numPrices;j<pricePanel.m_priceData.numPrices;j++)
				{
					// Overlay bars dated before the main series' first date are also left out, but
					// i still advances, so the pairing by position holds.
					if(tempPriceData.m_date[i] >= pricePanel.m_priceData.m_date[0] && j >= 0)
					{
						ovPriceData.AddCachedPrice(tempPriceData.m_high[i],tempPriceData.m_low[i],tempPriceData.m_open[i],tempPriceData.m_close[i],tempPriceData.m_date[i],tempPriceData.m_volume[i]);
					}
					i++;
				}
				ovPriceData.EndCachedAdd();
				ovPriceData.description = description;
				ovPriceData.equity = overlayEquity;

				// The overlay array has a fixed length, so it grows by copying into a new array
				// one slot longer. The new series goes in the last slot, and the panel's reference
				// is then swapped to the new array.
				PriceData[] padPriceData = new PriceData[pricePanel.overlayPriceData.Length+1];
				pricePanel.overlayPriceData.CopyTo(padPriceData,0);

				padPriceData[pricePanel.overlayPriceData.Length] = ovPriceData;
				pricePanel.overlayPriceData = padPriceData;

				pricePanel.currentChart.addOverlayChart(overlayEquity);
			}
			
			
		
		}


		/// <summary>
		/// Removes every overlay at once, both the equity names on the chart and their price
		/// series, then redraws.
		/// </summary>
		public void treeViewMenuRemoveOverlayChart(Object sender, System.EventArgs e)
		{
			pricePanel.currentChart.overlayCharts = new String[0];
			pricePanel.overlayPriceData = new PriceData[0];
			pricePanel.drawChart();		
		}
		
		/// <summary>
		/// Shows the save dialog modally with the saved-chart collection, the current chart and the
		/// config. After it closes, the equity list is rebuilt from savedCharts.
		/// </summary>
		public void menuSaveChart(Object sender, System.EventArgs e)
		{
			SaveChart saveChart = new SaveChart();
			saveChart.setSavedCharts(savedCharts,pricePanel.currentChart,masterConfig);
			saveChart.ShowDialog();
			savedChartEquities.Items.Clear();
			// Each equity is added once, in order of first appearance, however many saved charts
			// refer to it.
			for(int i =0;i<savedCharts.m_savedCharts.Length;i++)
			{
				if(!savedChartEquities.Items.Contains(savedCharts.m_savedCharts[i].equity))
				{
					savedChartEquities.Items.Add(savedCharts.m_savedCharts[i].equity);
				}
			}
			// Selects the first equity only when the list has entries, because setting
			// SelectedIndex to 0 on an empty list would throw.
			if(savedChartEquities.Items.Count > 0)
			{
				savedChartEquities.SelectedIndex = 0;
			}
		}


		/// <summary>
		/// The first argument to each indicator handler matches the name that panelMenu_Popup
		/// checks with indicatorEnabled. The second matches the item's position in the Indicators
		/// submenu.
		/// </summary>
		public void panelMenuVolume(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Volume",0);

		}

		public void panelMenuMultipleMovingAverage(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("MMA",2);

		}
		public void panelMenuRateOfReturn(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("ROR",3);

		}

		public void panelMenuMovingAverage(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("MA",1);
		}
		public void panelMenuAverageTrueRange(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("ATR",4);
		}
		public void panelMenuRangeIndicator(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Range",5);
		}

		public void panelMenuRSI(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("RSI",6);
		}
		public void panelMenuMACD(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("MACD",7);
		}
		public void panelMenuMACDHistogram(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("MACD Histogram",8);
		}

		public void panelMenuEMA(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("EMA",9);
		}

		public void panelMenuMFI(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("MFI",11);
		}
		public void panelMenuHHLL(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("HHLL",10);
		}

		public void panelMenuStochastic(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Stochastic Oscillator",12);
		}
		public void panelMenuSlowStochastic(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Slow Stochastic Oscillator",13);
		}

		public void panelMenuMomentum(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Momentum",14);
		}
		public void panelMenuRateOfChange(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Rate Of Change",15);
		}

		public void panelMenuPrediction(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Projection using Price Cycles",16);
		}

		/// <summary>
		/// The three support/resistance handlers share index 17, which is the submenu position, and
		/// differ only in the third argument, 0 to 2.
		/// </summary>
		public void panelSRCat1(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Support/Resistance Category 1",17,0);
		}
		public void panelSRCat2(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Support/Resistance Category 2",17,1);
		}
		public void panelSRCat3(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Support/Resistance Category 3",17,2);
		}

		public void panelMenuParabolicSAR(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Parabolic SAR",18);
		}
		public void panelMenuEnvelope(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Envelope",19);
		}
		public void panelMenuDetrended(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Detrended",20);
		}
		public void panelMenuEaseOfMovement(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Ease of Movement",21);
		}
		public void panelMenuMomentumBoxes(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Momentum Boxes",22);
		}
		public void panelMenuAD(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Accumulation Distribution",23);
		}
		public void panelMenuVAD(Object sender, System.EventArgs e)
		{
			handleIndicatorSelection("Volume Accumulation Distribution",24);
		}

		public void panelMenuAddPanel(Object sender, System.EventArgs e)
		{
			// Indicator panels are capped at 6; Add Panel does nothing once the cap is reached.
			// CreateIndicatorPanels rebuilds the panels after each count change.
			if(pricePanel.currentChart.numPanels < 6)
			{
				pricePanel.currentChart.numPanels++;
				pricePanel.CreateIndicatorPanels();
			}
		}

		public void panelMenuRemovePanel(Object sender, System.EventArgs e)
		{
			// The count never drops below zero, so Remove Panel does nothing when no indicator
			// panels exist.
			if(pricePanel.currentChart.numPanels > 0)
			{
				pricePanel.currentChart.numPanels--;
				pricePanel.CreateIndicatorPanels();
			}
		}


		/// <summary>
		/// Loads the existing templates, or starts an empty collection if Templates.xml is missing,
		/// and passes them with the current chart to the NewTemplate dialog.
		/// </summary>
		public void panelMenuSaveTemplate(Object sender, System.EventArgs e)
		{
			SavedCharts myTemplates = new SavedCharts();
			XmlSerializer serializer = new XmlSerializer(typeof(SavedCharts));		
			StreamReader reader;
			if(File.Exists(masterConfig.masterHome+"\\config\\Templates.xml"))
			{
				reader = new StreamReader(masterConfig.masterHome+"\\config\\Templates.xml");
				myTemplates = (SavedCharts)serializer.Deserialize(reader);
				reader.Close();
			}
			else
				myTemplates = new SavedCharts();

			NewTemplate newTemplate = new NewTemplate();
			newTemplate.setSavedCharts(myTemplates);
			newTemplate.setCurrentChart(pricePanel.currentChart);
			newTemplate.ShowDialog();

			// populateTemplateCombo rebuilds the combo's items, so the previously shown text is
			// remembered and reselected afterwards.
			String selText = templateCombo.Text;
			populateTemplateCombo(false);
			templateCombo.SelectedItem = selText;
		}

		/// <summary>
		/// Sets m_defaultTemplate to the first template whose name compares equal to "Default". It
		/// is reset to null first so a value from an earlier call cannot survive.
		/// </summary>
		public void loadDefaultTemplate()
		{
			m_defaultTemplate = null;
			SavedCharts myTemplates = new SavedCharts();
			XmlSerializer serializer = new XmlSerializer(typeof(SavedCharts));
			if(File.Exists(masterConfig.masterHome+"\\config\\Templates.xml"))
			{
				StreamReader reader = new StreamReader(masterConfig.masterHome+"\\config\\Templates.xml");
				myTemplates = (SavedCharts)serializer.Deserialize(reader);
				reader.Close();
				
				for(int i =0;i<myTemplates.m_savedCharts.Length; i++)
				{
					if(myTemplates.m_savedCharts[i].name.CompareTo("Default") == 0)
					{
						m_defaultTemplate = myTemplates.m_savedCharts[i];
						break;
					}

				}
			}
			// Falls back to an empty SavedChart with zero indicator panels when the file is
			// missing or has no template named "Default".
			if(m_defaultTemplate == null)
			{
				m_defaultTemplate = new SavedChart();
				m_defaultTemplate.numPanels = 0;
			}
		}

		/// <summary>
		/// Reads the templates the same way as the save handler and hands them to the LoadTemplate
		/// dialog along with the current chart.
		/// </summary>
		public void panelMenuLoadTemplate(Object sender, System.EventArgs e)
		{
			SavedCharts myTemplates = new SavedCharts();
			XmlSerializer serializer = new XmlSerializer(typeof(SavedCharts));		
			StreamReader reader;
			if(File.Exists(masterConfig.masterHome+"\\config\\Templates.xml"))
			{
				reader = new StreamReader(masterConfig.masterHome+"\\config\\Templates.xml");
				myTemplates = (SavedCharts)serializer.Deserialize(reader);
				reader.Close();
			}
			else
				myTemplates = new SavedCharts();

			LoadTemplate loadTemplate = new LoadTemplate();
			loadTemplate.setSavedCharts(myTemplates);
			loadTemplate.setCurrentChart(pricePanel.currentChart);
			loadTemplate.ShowDialog();

			// Rebuilds the indicator panels after the dialog closes so any panel layout on the
			// chart is shown.
			pricePanel.CreateIndicatorPanels();
		}

		private void panelMenu_Popup(object sender, System.EventArgs e)
		{
			

			// Rebuilds the menu from scratch on every popup, so entries that depend on what is
			// under the cursor reflect the latest hover state.
			panelMenu.MenuItems.Clear();
			// A hover index of -1 means no object of that kind is under the cursor. For each
			// hovered object, a submenu is added ahead of the fixed entries.
			if(pricePanel.trendHoverIndex != -1)
			{
			
				MenuItem[] trendLineMenuItems = new MenuItem[2];
				trendLineMenuItems[0] = new MenuItem("Move Trend Line", new System.EventHandler(panelMenuMoveTrendLine));
				trendLineMenuItems[1] = new MenuItem("Delete Trend Line", new System.EventHandler(panelMenuDeleteTrendLine));	

				MenuItem trendLineMenuItem = new MenuItem("Trend Line",trendLineMenuItems);
				panelMenu.MenuItems.Add(trendLineMenuItem);
			}

			if(pricePanel.fibonacciHoverIndex != -1)
			{
				// Horizontal Fibonacci objects offer Move and Delete; any other Fibonacci offers
				// Delete only.
				if(pricePanel.currentChart.fibonaccis[pricePanel.fibonacciHoverIndex].horizontal)
				{
			
					MenuItem[] fibonacciMenuItems = new MenuItem[2];
					fibonacciMenuItems[0] = new MenuItem("Move Fibonacci", new System.EventHandler(panelMenuMoveFibonacci));
					fibonacciMenuItems[1] = new MenuItem("Delete Fibonacci", new System.EventHandler(panelMenuDeleteFibonacci));	

					MenuItem fibonacciMenuItem = new MenuItem("Fibonacci",fibonacciMenuItems);
					panelMenu.MenuItems.Add(fibonacciMenuItem);
				}
				else
				{
					MenuItem[] fibonacciMenuItems = new MenuItem[1];
					fibonacciMenuItems[0] = new MenuItem("Delete Fibonacci", new System.EventHandler(panelMenuDeleteFibonacci));	

					MenuItem fibonacciMenuItem = new MenuItem("Fibonacci",fibonacciMenuItems);
					panelMenu.MenuItems.Add(fibonacciMenuItem);

				}
			}

			if(pricePanel.highlightHoverIndex != -1)
			{
			
				MenuItem[] highlightMenuItems = new MenuItem[1];
				highlightMenuItems[0] = new MenuItem("Delete Highlight", new System.EventHandler(panelMenuDeleteHighlight));	

				MenuItem highlightMenuItem = new MenuItem("Highlight",highlightMenuItems);
				panelMenu.MenuItems.Add(highlightMenuItem);
			}

			if(pricePanel.markerHoverIndex != -1)
			{
			
				MenuItem[] markerMenuItems = new MenuItem[1];
				markerMenuItems[0] = new MenuItem("Delete Marker", new System.EventHandler(panelMenuDeleteMarker));	

				MenuItem markerMenuItem = new MenuItem("Marker",markerMenuItems);
				panelMenu.MenuItems.Add(markerMenuItem);
			}

			// The three support/resistance categories form a nested submenu, each checked on its
			// own. Item 17, the parent, gets no check mark.
			MenuItem[] categories = new MenuItem[3];
			categories[0] = new MenuItem("Support/Resistance Category 1", new System.EventHandler(panelSRCat1));
			categories[1] = new MenuItem("Support/Resistance Category 2", new System.EventHandler(panelSRCat2));
			categories[2] = new MenuItem("Support/Resistance Category 3", new System.EventHandler(panelSRCat3));

			categories[0].Checked = pricePanel.currentChart.indicatorEnabled("Support/Resistance Category 1");
			categories[1].Checked = pricePanel.currentChart.indicatorEnabled("Support/Resistance Category 2");
			categories[2].Checked = pricePanel.currentChart.indicatorEnabled("Support/Resistance Category 3");

			// Array positions 0 to 24 match the index each handler passes to
			// handleIndicatorSelection. For example, Money Flow Index at 11 matches panelMenuMFI's
			// 11.
			MenuItem[] indicatorMenuItems = new MenuItem[25];
			indicatorMenuItems[0] = new MenuItem("Volume", new System.EventHandler(panelMenuVolume));	
			indicatorMenuItems[1] = new MenuItem("Moving Average", new System.EventHandler(panelMenuMovingAverage));	
			indicatorMenuItems[2] = new MenuItem("Multiple Moving Average", new System.EventHandler(panelMenuMultipleMovingAverage));	
			indicatorMenuItems[3] = new MenuItem("Rate Of Return", new System.EventHandler(panelMenuRateOfReturn));	
			indicatorMenuItems[4] = new MenuItem("Average True Range", new System.EventHandler(panelMenuAverageTrueRange));	
			indicatorMenuItems[5] = new MenuItem("Range Indicator", new System.EventHandler(panelMenuRangeIndicator));	
			indicatorMenuItems[6] = new MenuItem("Relative Strength Index", new System.EventHandler(panelMenuRSI));	
			indicatorMenuItems[7] = new MenuItem("MACD", new System.EventHandler(panelMenuMACD));	
			indicatorMenuItems[8] = new MenuItem("MACD Histogram", new System.EventHandler(panelMenuMACDHistogram));	
			indicatorMenuItems[9] = new MenuItem("Exponential Moving Average", new System.EventHandler(panelMenuEMA));	
			indicatorMenuItems[10] = new MenuItem("Highest High/Lowest Low", new System.EventHandler(panelMenuHHLL));	
			indicatorMenuItems[11] = new MenuItem("Money Flow Index", new System.EventHandler(panelMenuMFI));	
			indicatorMenuItems[12] = new MenuItem("Stochastic Oscillator", new System.EventHandler(panelMenuStochastic));	
			indicatorMenuItems[13] = new MenuItem("Slow Stochastic Oscillator", new System.EventHandler(panelMenuSlowStochastic));	
			indicatorMenuItems[14] = new MenuItem("Momentum", new System.EventHandler(panelMenuMomentum));	
			indicatorMenuItems[15] = new MenuItem("Rate Of Change", new System.EventHandler(panelMenuRateOfChange));	
			indicatorMenuItems[16] = new MenuItem("Projection using Price Cycles", new System.EventHandler(panelMenuPrediction));	
			indicatorMenuItems[17] = new MenuItem("Support/Resistance Categories",categories);	
			indicatorMenuItems[18] = new MenuItem("Parabolic SAR", new System.EventHandler(panelMenuParabolicSAR));	
			indicatorMenuItems[19] = new MenuItem("Envelopes (Trading Bands)", new System.EventHandler(panelMenuEnvelope));	
			indicatorMenuItems[20] = new MenuItem("Detrended Price Oscillator", new System.EventHandler(panelMenuDetrended));	
			indicatorMenuItems[21] = new MenuItem("Ease of Movement", new System.EventHandler(panelMenuEaseOfMovement));	
			indicatorMenuItems[22] = new MenuItem("Momentum Boxes", new System.EventHandler(panelMenuMomentumBoxes));	
			indicatorMenuItems[23] = new MenuItem("Accumulation Distribution", new System.EventHandler(panelMenuAD));	
			indicatorMenuItems[24] = new MenuItem("Volume Accumulation Distribution", new System.EventHandler(panelMenuVAD));	
			
			// Money Flow Index and Parabolic SAR are shown but disabled. Their check marks are
			// still set below.
			indicatorMenuItems[11].Enabled = false;
			indicatorMenuItems[18].Enabled = false;

			// These name strings must equal the ones passed by the handlers above, or a check mark
			// will not reflect the indicator's enabled state.
			indicatorMenuItems[0].Checked  = pricePanel.currentChart.indicatorEnabled("Volume");
			indicatorMenuItems[1].Checked  = pricePanel.currentChart.indicatorEnabled("MA");
			indicatorMenuItems[2].Checked  = pricePanel.currentChart.indicatorEnabled("MMA");
			indicatorMenuItems[3].Checked  = pricePanel.currentChart.indicatorEnabled("ROR");
			indicatorMenuItems[4].Checked  = pricePanel.currentChart.indicatorEnabled("ATR");
			indicatorMenuItems[5].Checked  = pricePanel.currentChart.indicatorEnabled("Range");
			indicatorMenuItems[6].Checked  = pricePanel.currentChart.indicatorEnabled("RSI");
			indicatorMenuItems[7].Checked  = pricePanel.currentChart.indicatorEnabled("MACD");
			indicatorMenuItems[8].Checked  = pricePanel.currentChart.indicatorEnabled("MACD Histogram");
			indicatorMenuItems[9].Checked  = pricePanel.currentChart.indicatorEnabled("EMA");
			indicatorMenuItems[10].Checked  = pricePanel.currentChart.indicatorEnabled("HHLL");
			indicatorMenuItems[11].Checked  = pricePanel.currentChart.indicatorEnabled("MFI");
			indicatorMenuItems[12].Checked  = pricePanel.currentChart.indicatorEnabled("Stochastic Oscillator");
			indicatorMenuItems[13].Checked  = pricePanel.currentChart.indicatorEnabled("Slow Stochastic Oscillator");
			indicatorMenuItems[14].Checked  = pricePanel.currentChart.indicatorEnabled("Momentum");
			indicatorMenuItems[15].Checked  = pricePanel.currentChart.indicatorEnabled("Rate Of Change");
			indicatorMenuItems[16].Checked  = pricePanel.currentChart.indicatorEnabled("Projection using Price Cycles");
			indicatorMenuItems[18].Checked = pricePanel.currentChart.indicatorEnabled("Parabolic SAR");
			indicatorMenuItems[19].Checked  = pricePanel.currentChart.indicatorEnabled("Envelope");
			indicatorMenuItems[20].Checked  = pricePanel.currentChart.indicatorEnabled("Detrended");
			indicatorMenuItems[21].Checked  = pricePanel.currentChart.indicatorEnabled("Ease of Movement");
			indicatorMenuItems[22].Checked  = pricePanel.currentChart.indicatorEnabled("Momentum Boxes");
			indicatorMenuItems[23].Checked  = pricePanel.currentChart.indicatorEnabled("Accumulation Distribution");
			indicatorMenuItems[24].Checked  = pricePanel.currentChart.indicatorEnabled("Volume Accumulation Distribution");

			MenuItem indicatorMenuItem = new MenuItem("Indicators",indicatorMenuItems);

			MenuItem[] panelMenuItems = new MenuItem[2];
			panelMenuItems[0] = new MenuItem("Add Panel", new System.EventHandler(panelMenuAddPanel));	
			panelMenuItems[1] = new MenuItem("Remove Panel", new System.EventHandler(panelMenuRemovePanel));	
			MenuItem panelMenuItem = new MenuItem("Panels",panelMenuItems);

			MenuItem[] templateMenuItems = new MenuItem[2];
			templateMenuItems[0] = new MenuItem("Save As Template", new System.EventHandler(panelMenuSaveTemplate));	
			templateMenuItems[1] = new MenuItem("Load Template", new System.EventHandler(panelMenuLoadTemplate));
			MenuItem templateMenuItem = new MenuItem("Templates",templateMenuItems);

			MenuItem saveChartMenuItem = new MenuItem("Save Chart", new System.EventHandler(menuSaveChart));

			MenuItem exportChartMenuItem = new MenuItem("Export Chart To Image", new System.EventHandler(menuSaveChartAsImage));

			MenuItem[] panelOverlayMenuItems = new MenuItem[2];
			panelOverlayMenuItems[0] = new MenuItem("Add Overlay Chart", new System.EventHandler(treeViewMenuOverlayChart));	
			panelOverlayMenuItems[1] = new MenuItem("Remove Overlay Charts", new System.EventHandler(treeViewMenuRemoveOverlayChart));	
			MenuItem panelOverlayMenuItem = new MenuItem("Chart Overlays",panelOverlayMenuItems);

			MenuItem floatMenuItem = new MenuItem("Float Chart", new System.EventHandler(treeViewMenuFloatChart));	


			MenuItem sectorComparisonMenuItem = new MenuItem("Sector Comparison", new System.EventHandler(treeViewMenuSectorComparison));	

			// The fixed entries follow any hover-specific submenus added above, in this order.
			panelMenu.MenuItems.Add(saveChartMenuItem);
			panelMenu.MenuItems.Add(exportChartMenuItem);
			panelMenu.MenuItems.Add(indicatorMenuItem);
			panelMenu.MenuItems.Add(panelMenuItem);
			panelMenu.MenuItems.Add(templateMenuItem);
			panelMenu.MenuItems.Add(panelOverlayMenuItem);
			panelMenu.MenuItems.Add(floatMenuItem);
			panelMenu.MenuItems.Add(sectorComparisonMenuItem);
		}


		private void treeViewMenu_Popup(object sender, System.EventArgs e)
		{

		}

		private void showPositions_CheckedChanged(object sender, System.EventArgs e)
		{
			// Copies the checkbox into the panel flag and redraws immediately.
			pricePanel.showPositions = showPositions.Checked;
			pricePanel.drawChart();
		}

		

		/// <summary>
		/// Both date pickers copy both values into the chart filter when closed, so the filter
		/// always holds the pair currently shown. Prices reload only when an equity is selected.
		/// </summary>
		private void dateFrom_CloseUp(object sender, System.EventArgs e)
		{
			pricePanel.currentChart.filterToDate = dateTo.Value;
			pricePanel.currentChart.filterFromDate = dateFrom.Value;
		
			if(m_equity!=null)
			{
				loadEquityPriceData(m_equity,false);
			}
		}

		private void dateTo_CloseUp(object sender, System.EventArgs e)
		{
			
			pricePanel.currentChart.filterToDate = dateTo.Value;
			pricePanel.currentChart.filterFromDate = dateFrom.Value;
			if(m_equity!=null)
			{
				loadEquityPriceData(m_equity,false);
			}
		}

		private void panelx_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Pie navigation works only when a pie image exists and pieNavigate is set.
			if(panelx.BackgroundImage != null && pieNavigate)
			{
				// Reads the pixel colour under the mouse from the pie bitmap, and
				// myChartData.getIndex maps it to a segment index. -1 means the colour matches no
				// segment.
				int index = myChartData.getIndex( ((Bitmap)panelx.BackgroundImage).GetPixel(e.X,e.Y));

				
				if(index != -1)
				{
					for(int i = 0; i<myChartData.Explode.Length;i++)
					{
					
						// Returns without changing anything when the hovered segment is already
						// exploded, so moving within one segment does not reload the equity each
						// time.
						if(myChartData.Explode[i] && i == index)
							return;
						myChartData.Explode[i] = false;


					}

					// Exactly one segment ends up exploded: the others are cleared in the loop
					// above.
					myChartData.Explode[index] = true;

					// Segment 0 has no holding. Segment n maps to portfolio.holdings[n-1]; for
					// example, segment 3 loads holdings[2] into the price, data-set and detail
					// views.
					if(index!=0)
					{
						m_equity = portfolio.holdings[index-1];
						loadEquityPriceData(m_equity,false);
						loadEquityDataSet(m_equity);
						loadEquityDetail(m_equity);
					}	

					// Marks the pie dirty and forces a repaint so the Paint handler redraws the
					// exploded segment.
					pieChartDirty = true;
					panelx.Refresh();

				}
			}
		}

		private void panelx_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Regenerates the pie bitmap only when it is marked dirty, so ordinary repaints reuse
			// the current background image.
			if(pieChartDirty == true)
			{
				PelveVan.pieChart myPieChart = new PelveVan.pieChart();
				Stream myStream = myPieChart.getPieChart(ref myChartData);
				Bitmap myImage = new Bitmap(myStream);
				panelx.BackgroundImage = myImage;
				// The panel is resized to the generated image, which is what keeps
				// panelx_MouseMove's GetPixel coordinates inside the bitmap.
				panelx.Width = myImage.Width;
				panelx.Height = myImage.Height;
				pieChartDirty = false;
			}
		}

		private void addDividend_Click(object sender, System.EventArgs e)
		{

			// Opens the dividend dialog on dividendsGrid. Once it closes, the current equity's
			// price data is saved and the panel is refreshed, whatever the user chose.
			DividendForm dividendForm = new DividendForm();
			dividendForm.setDataGrid(dividendsGrid,-1);
			dividendForm.ShowDialog();
			savePriceData(m_equity);
			configurationPanel.Refresh();
			
		}


		private void configurationGroup_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
           
		}


		
		private void exit_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		private void internetAvailable_Click(object sender, System.EventArgs e)
		{
			// Toggles the menu check and the config flag together and writes the config to disk
			// each time.
			if(internetAvailable.Checked)
			{
				internetAvailable.Checked = false;
				masterConfig.internetAvailable = false;
			}
			else
			{
				internetAvailable.Checked = true;
				masterConfig.internetAvailable = true;
			}
			masterConfig.save();	
		}

		private void configMenu_Click(object sender, System.EventArgs e)
		{

		}

		private void proxyConfiguration_Click(object sender, System.EventArgs e)
		{
			proxyConfig myProxyConfig = new proxyConfig();
			myProxyConfig.setMasterConfig(ref masterConfig);
			myProxyConfig.ShowDialog();
		}

		private void autoUpdate_Click(object sender, System.EventArgs e)
		{
			// Toggles auto-update in the menu and the config. Unlike the internet toggle, this
			// handler does not call masterConfig.save().
			if(autoUpdate.Checked)
			{
				masterConfig.autoUpdate = false;
				autoUpdate.Checked = false;

			}
			else
			{
				masterConfig.autoUpdate = true;
				autoUpdate.Checked = true;
			}
		}

		private void periodComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Falls back to "Daily" when no period is chosen. The date range is then reset to end
			// now and to start at the date masterConfig.getFromDate gives for that period.
			if(periodComboBox.Text == "")
				periodComboBox.Text = "Daily";
			pricePanel.currentChart.period = periodComboBox.Text;
			dateTo.Value = System.DateTime.Now;
			dateFrom.Value = masterConfig.getFromDate(dateTo.Value,periodComboBox.Text);
			pricePanel.currentChart.filterFromDate = dateFrom.Value;
			pricePanel.currentChart.filterToDate = dateTo.Value;
			// Reloads and redraws with the new period and range. Unlike the date-picker handlers,
			// this does not first check m_equity for null.
			loadEquityPriceData(m_equity,false);
			
			pricePanel.drawChart();
		}
		
		private void riskProfileMenuItem_Click(object sender, System.EventArgs e)
		{
			// The risk-profile dialog receives the config by reference.
			RiskProfile riskProfile = new RiskProfile();
			riskProfile.setMasterConfig(ref masterConfig);
			riskProfile.ShowDialog();
		}

		private void evaluateRisk_Click(object sender, System.EventArgs e)
		{
			// The dialog works on the panel's current price data. Afterwards the panel's config
			// reference is set to the form's masterConfig.
			RiskEvaluation riskEvaluation = new RiskEvaluation();
			riskEvaluation.setMasterConfig(masterConfig);
			riskEvaluation.setPriceData(pricePanel.m_priceData);
			riskEvaluation.ShowDialog();
			pricePanel.m_masterConfig = masterConfig;


		}

		private void enableFilter_CheckedChanged(object sender, System.EventArgs e)
		{
			// The filter setting is saved at once. The chart reloads and redraws only when an
			// equity is selected.
			masterConfig.enableFilter = enableFilter.Checked;
			masterConfig.save();
			
			if(m_equity != null)
			{
				loadEquityPriceData(m_equity,false);
				pricePanel.drawChart();
			}
		}

		private void treeView1_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{

			// A saved chart is a copy of the current chart, named after the edited label. When the
			// edit is cancelled, e.Label is null and the node's existing text is used.
			SavedChart mySavedChart = new SavedChart();
			pricePanel.currentChart.CopyTo(ref mySavedChart);

			if(e.Label == null)
				mySavedChart.name = e.Node.Text;
			else
				mySavedChart.name = e.Label;

			// A saved chart may not share its equity's name. The user is told, label editing is
			// restarted on the same node, and nothing is saved.
			if(mySavedChart.equity == mySavedChart.name)
			{
				MessageBox.Show("Saved chart must not have the same name as the equity","Choose a different name");
				e.Node.TreeView.LabelEdit = true;
				e.Node.BeginEdit();
				return;
			}


			// The whole savedCharts collection is serialized over SavedCharts.xml. Then the tree's
			// double-click handler runs with the same sender and arguments.
			savedCharts.addSavedChart(mySavedChart);

			XmlSerializer serializer = new XmlSerializer(typeof(SavedCharts));
			StreamWriter writer = new StreamWriter(masterConfig.masterHome+"\\config\\SavedCharts.xml");
			serializer.Serialize(writer,savedCharts);
			writer.Close();

			treeView1_DoubleClick(sender,e);
		}

	
	}
}
