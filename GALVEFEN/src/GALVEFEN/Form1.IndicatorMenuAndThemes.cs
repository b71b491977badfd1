/*
 * Event handlers for the main form's chart view, indicator menu, scroll buttons, themes, version
 * check and holdings grid. Loading a chart copies the default template into the price panel's
 * chart, sets its date window and equity, and then loads that equity's data. The chart context
 * menu is rebuilt from scratch on every popup, so each item's check state reflects the chart at
 * that moment. The four scroll buttons share one timer and two fields: MouseDown sets the
 * direction and resets the speed, each tick moves the chart further, and MouseUp stops the timer.
 * The theme handlers only store a name in masterConfig, and loadTheme maps that name to a
 * renderer.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Runtime;
using System.Runtime.Remoting.Messaging;
using System.Net;
using TD.SandBar;
using NoProgress;
using System.Data;
using System.Web;
using TTPlugins;

namespace GALVEFEN
{
	public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Opens the technical chart for the watch-list entry in watchMembers. The empty string and
        /// "Detail" are skipped, so a blank or header selection changes nothing. The order matters:
        /// the template is applied and the indicator panels are created before the date window and
        /// equity are set, and the equity's data is loaded only after the chart knows which equity
        /// and dates it covers.
        /// </summary>
        private void loadChart_Click(object sender, System.EventArgs e)
        {
            if (watchMembers.Text != "" && watchMembers.Text != "Detail")
            {
                // m_equity is stored on the form so the data loaders below and other handlers see
                // the same equity.
                m_equity = watchMembers.Text;
                configurationGroup.Visible = false;
                technicalGroup.Visible = true;
                watchGroup.Visible = false;
                postsGroup.Visible = false;
                notAvailableGroup.Visible = false;
                alertGroup.Visible = false;
                capitalGroupBox.Visible = false;
                periodComboBox.Text = "Daily";
                // Applies the default template to the chart obtained from the panel, then assigns
                // it back in the next steps, so the new chart starts from the template's style,
                // scale and indicators.
                SavedChart localChart = pricePanel.currentChart;
                m_defaultTemplate.CopyTo(ref localChart);
                // The template's chartStyle is 1-based and the combo index is 0-based, so
                // chartStyle 1 selects index 0.
                chartStyleCombo.SelectedIndex = m_defaultTemplate.chartStyle - 1;
                dynamicScalesCheckBox.Checked = m_defaultTemplate.useDynamicPriceRange;
                pricePanel.currentChart = localChart;
                // Rebuilds the indicator panels from the template that was just applied, so panels
                // left over from the previous chart are not kept.
                pricePanel.CreateIndicatorPanels();
                // Caps the default window at 5000 days; the stored setting itself is lowered, so
                // later charts also get the cap.
                if (masterConfig.defaultDisplayDays > 5000)
                    masterConfig.defaultDisplayDays = 5000;
                // The round trip through ToShortDateString drops the time of day, so the window
                // starts at midnight. For example, with defaultDisplayDays 365 the window starts
                // at midnight one year before today.
                pricePanel.currentChart.filterFromDate = System.Convert.ToDateTime(DateTime.Now.AddDays(-1 * masterConfig.defaultDisplayDays).ToShortDateString());
                // The end date is today at midnight, using the same date-only round trip as the
                // start date.
                pricePanel.currentChart.filterToDate = System.Convert.ToDateTime(DateTime.Now.ToShortDateString());
                pricePanel.currentChart.equity = m_equity;
                loadEquityDataSet(m_equity);
                loadEquityPriceData(m_equity, true);
                // The toolbar is enabled here because technicalGroup was made visible above.
                enableToolbar(technicalGroup.Visible);
            }
        }

        /// <summary>
        /// Starts scrolling the chart left. Speed resets to zero so each press starts slowly and
        /// speeds up while the button is held.
        /// </summary>
        private void scrollLeft_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            autoScrollDirection = "Left";
            autoScrollSpeed = 0;
            scrollTimer.Start();
        }

        /// <summary>
        /// Stops the shared scroll timer; the direction and speed stay set until the next MouseDown
        /// resets them.
        /// </summary>
        private void scrollLeft_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            scrollTimer.Stop();
        }

        /// <summary>
        /// Runs while a scroll button is held. Speed grows by masterConfig.scrollSpeed on every
        /// tick, so movement speeds up. With scrollSpeed 2, the first three ticks move 2, 4 and 6
        /// units, 12 in total.
        /// </summary>
        private void scrollTimer_Tick(object sender, System.EventArgs e)
        {
            autoScrollSpeed += masterConfig.scrollSpeed;
            switch (autoScrollDirection)
            {
                // Moving left lowers the X offset. It is clamped at -40, so the chart can't be
                // dragged further than 40 units past its left edge.
                case "Left":
                    pricePanel.currentChart.pricePanelBaseX -= autoScrollSpeed;
                    if (pricePanel.currentChart.pricePanelBaseX < -40)
                        pricePanel.currentChart.pricePanelBaseX = -40;
                    break;
                // The right limit is the full data width (indexScale times numPrices) minus 80.
                // For example, indexScale 5 and 200 prices give a limit of 920.
                case "Right":
                    pricePanel.currentChart.pricePanelBaseX += autoScrollSpeed;
                    if (pricePanel.currentChart.pricePanelBaseX > (pricePanel.currentChart.indexScale *  pricePanel.m_priceData.numPrices) - 80)
                        pricePanel.currentChart.pricePanelBaseX = (pricePanel.currentChart.indexScale * pricePanel.m_priceData.numPrices) - 80;
                    break;
                // Vertical offsets are clamped to plus or minus half the panel height. With a
                // height of 400, Y stays between -200 and 200.
                case "Up":
                    pricePanel.currentChart.pricePanelBaseY -= autoScrollSpeed;
                    if (pricePanel.currentChart.pricePanelBaseY < -1 * pricePanel.Height / 2)
                        pricePanel.currentChart.pricePanelBaseY = -1 * pricePanel.Height / 2;
                    break;
                case "Down":
                    pricePanel.currentChart.pricePanelBaseY += autoScrollSpeed;
                    if (pricePanel.currentChart.pricePanelBaseY > pricePanel.Height / 2)
                        pricePanel.currentChart.pricePanelBaseY = pricePanel.Height / 2;
                    break;
            }
            // The price chart is redrawn and the value panel refreshed on every tick, so the price
            // axis keeps up with the moved chart.
            pricePanel.drawChart();
            valuePanel.Refresh();
        }

        /// <summary>
        /// Same as scrollLeft_MouseDown, but for the right direction; all four buttons share
        /// autoScrollDirection, autoScrollSpeed and scrollTimer.
        /// </summary>
        private void scrollRight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            autoScrollDirection = "Right";
            autoScrollSpeed = 0;
            scrollTimer.Start();
        }

        /// <summary>
        /// Stops the shared timer started by scrollRight_MouseDown.
        /// </summary>
        private void scrollRight_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            scrollTimer.Stop();
        }

        /// <summary>
        /// Starts upward scrolling; the tick handler lowers pricePanelBaseY for this direction.
        /// </summary>
        private void scrollUp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            autoScrollDirection = "Up";
            autoScrollSpeed = 0;
            scrollTimer.Start();
        }

        /// <summary>
        /// Stops the shared timer started by scrollUp_MouseDown.
        /// </summary>
        private void scrollUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            scrollTimer.Stop();
        }

        /// <summary>
        /// Starts downward scrolling; the tick handler raises pricePanelBaseY for this direction.
        /// </summary>
        private void scrollDown_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            autoScrollDirection = "Down";
            autoScrollSpeed = 0;
            scrollTimer.Start();
        }

        /// <summary>
        /// Stops the shared timer started by scrollDown_MouseDown.
        /// </summary>
        private void scrollDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            scrollTimer.Stop();
        }

        /// <summary>
        /// Shows the risk dialog modally with the form's configuration, then gives masterConfig
        /// back to the price panel so the panel uses the settings the dialog may have changed.
        /// </summary>
        private void evaluateRiskMenu_Activate(object sender, System.EventArgs e)
        {
            RiskEvaluation eval = new RiskEvaluation();
            eval.setMasterConfig(masterConfig);
            eval.ShowDialog();
            eval.Dispose();
            pricePanel.m_masterConfig = masterConfig;
        }

        private void menuItem2_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the chart's context menu each time it is about to open. The menu is cleared
        /// first, because the items are added again on every popup and would otherwise pile up.
        /// Hover-specific groups come first, then the fixed groups. panelMenu_Popup runs last on
        /// both paths. Any exception is caught and ignored, so the menu keeps whatever items were
        /// added before the failure.
        /// </summary>
        private void indicatorMenuBar_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
        {
            try
            {
                indicatorMenuBar.MenuItems.Clear();
                // With no equity loaded, only Sector Comparison is offered, because every other
                // item acts on a loaded chart.
                if (pricePanel.currentChart.equity == null || pricePanel.currentChart.equity == "") 
                {
                    MenuButtonItem sectorOnly = new MenuButtonItem("Sector Comparison",new System.EventHandler(this.treeViewMenuSectorComparison));
                    indicatorMenuBar.MenuItems.Add(sectorOnly);
                    panelMenu_Popup(sender, e);
                    return;
                }

                // A hover index of -1 means the pointer is not over that kind of drawing; any
                // other value is the position of the hovered object.
                if (pricePanel.trendHoverIndex != -1)
                {
                    MenuButtonItem[] trendLineSet = { new MenuButtonItem("Move Trend Line",new System.EventHandler(this.panelMenuMoveTrendLine)), 
                                                       new MenuButtonItem("Delete Trend Line",new System.EventHandler(this.panelMenuDeleteTrendLine)) };
                    MenuButtonItem trendLines = new MenuButtonItem("Trend Line");
                    trendLines.MenuItems.AddRange(trendLineSet);
                    indicatorMenuBar.MenuItems.Add(trendLines);
                }
                if (pricePanel.fibonacciHoverIndex != -1)
                {
                    // Horizontal Fibonacci drawings offer Move and Delete; other Fibonacci
                    // drawings offer Delete only.
                    if (pricePanel.currentChart.fibonaccis[pricePanel.fibonacciHoverIndex].horizontal)
                    {
                        MenuButtonItem[] fibonacciSet = { new MenuButtonItem("Move Fibonacci",new System.EventHandler(this.panelMenuMoveFibonacci)), 
                                                            new MenuButtonItem("Delete Fibonacci",new System.EventHandler(this.panelMenuDeleteFibonacci)) };

                        MenuButtonItem fibonaccis = new MenuButtonItem("Fibonacci");
                        fibonaccis.MenuItems.AddRange(fibonacciSet);
                        indicatorMenuBar.MenuItems.Add(fibonaccis);
                    }
                    else
                    {
                        MenuButtonItem[] fibonacciSet = { new MenuButtonItem("Delete Fibonacci",new System.EventHandler(this.panelMenuDeleteFibonacci)) };
                        MenuButtonItem fibonaccis = new MenuButtonItem("Fibonacci");
                        fibonaccis.MenuItems.AddRange(fibonacciSet);
                        indicatorMenuBar.MenuItems.Add(fibonaccis);
                    }
                }
                if (pricePanel.highlightHoverIndex != -1)
                {
                    MenuButtonItem[] highlightSet = { new MenuButtonItem("Delete Highlight",new System.EventHandler(this.panelMenuDeleteHighlight)) };
                    MenuButtonItem highlights = new MenuButtonItem("Highlight");
                    highlights.MenuItems.AddRange(highlightSet);
                    indicatorMenuBar.MenuItems.Add(highlights);
                }
                if (pricePanel.markerHoverIndex != -1)
                {
                    MenuButtonItem[] markerSet = { new MenuButtonItem("Delete Marker",new System.EventHandler(this.panelMenuDeleteMarker)) };
                    MenuButtonItem markers = new MenuButtonItem("Marker");
                    markers.MenuItems.AddRange(markerSet);
                    indicatorMenuBar.MenuItems.Add(markers);
                }

                // The three support/resistance categories form a submenu that is attached to
                // indicatorSet[17] below. Each item is checked from the chart's enabled state,
                // using its full label as the key.
                MenuButtonItem[] supportResistanceOptions = { new MenuButtonItem("Support/Resistance Category 1",new System.EventHandler(this.panelSRCat1)),
                                                                             new MenuButtonItem("Support/Resistance Category 2",new System.EventHandler(this.panelSRCat2)),
                                                                             new MenuButtonItem("Support/Resistance Category 3",new System.EventHandler(this.panelSRCat3))};
                supportResistanceOptions[0].Checked = pricePanel.currentChart.indicatorEnabled("Support/Resistance Category 1");
                supportResistanceOptions[1].Checked = pricePanel.currentChart.indicatorEnabled("Support/Resistance Category 2");
                supportResistanceOptions[2].Checked = pricePanel.currentChart.indicatorEnabled("Support/Resistance Category 3");

                // The positions in this array are used by index below. Inserting or reordering an
                // item shifts every index after it, and the Enabled, Checked and submenu lines
                // would then point at the wrong items.
                MenuButtonItem[] indicatorSet = { new MenuButtonItem("Volume",new System.EventHandler(this.panelMenuVolume)),
                                                    new MenuButtonItem("Moving Average",new System.EventHandler(this.panelMenuMovingAverage)),
                                                    new MenuButtonItem("Multiple Moving Average",new System.EventHandler(this.panelMenuMultipleMovingAverage)),
                                                    new MenuButtonItem("Rate Of Return",new System.EventHandler(this.panelMenuRateOfReturn)),
                                                    new MenuButtonItem("Average True Range",new System.EventHandler(this.panelMenuAverageTrueRange)),
                                                    new MenuButtonItem("Range Indicator",new System.EventHandler(this.panelMenuRangeIndicator)),
                                                    new MenuButtonItem("Relative Strength Index",new System.EventHandler(this.panelMenuRSI)),
                                                    new MenuButtonItem("MACD",new System.EventHandler(this.panelMenuMACD)),
                                                    new MenuButtonItem("MACD Histogram",new System.EventHandler(this.panelMenuMACDHistogram)),
                                                    new MenuButtonItem("Exponential Moving Average",new System.EventHandler(this.panelMenuEMA)),
                                                    new MenuButtonItem("Highest High/Lowest Low",new System.EventHandler(this.panelMenuHHLL)),
                                                    new MenuButtonItem("Money Flow Index",new System.EventHandler(this.panelMenuMFI)),
                                                    new MenuButtonItem("Stochastic Oscillator",new System.EventHandler(this.panelMenuStochastic)),
                                                    new MenuButtonItem("Slow Stochastic Oscillator",new System.EventHandler(this.panelMenuSlowStochastic)),
                                                    new MenuButtonItem("Momentum",new System.EventHandler(this.panelMenuMomentum)),
                                                    new MenuButtonItem("Rate Of Change",new System.EventHandler(this.panelMenuRateOfChange)),
                                                    new MenuButtonItem("Projection using Price Cycles",new System.EventHandler(this.panelMenuPrediction)),
                                                    new MenuButtonItem("Support/Resistance Categories"),
                                                    new MenuButtonItem("Parabolic SAR",new System.EventHandler(this.panelMenuParabolicSAR)),
                                                    new MenuButtonItem("Envelopes (Trading Bands)",new System.EventHandler(this.panelMenuEnvelope)),
                                                    new MenuButtonItem("Detrended Price Oscillator",new System.EventHandler(this.panelMenuDetrended)),
                                                    new MenuButtonItem("Ease of Movement",new System.EventHandler(this.panelMenuEaseOfMovement)),
                                                    new MenuButtonItem("Momentum Boxes",new System.EventHandler(this.panelMenuMomentumBoxes)),
                                                    new MenuButtonItem("Accumulation Distribution",new System.EventHandler(this.panelMenuAD)),
                                                    new MenuButtonItem("Volume Accumulation Distribution",new System.EventHandler(this.panelMenuVAD))
                                                    
                                                     };
                // Money Flow Index (index 11) and Parabolic SAR (index 18) are shown disabled, but
                // their check marks are still set from the chart state below.
                indicatorSet[11].Enabled = false;
                // Index 17 has no click handler; it only opens the support/resistance submenu, so
                // it gets no check mark of its own.
                indicatorSet[17].MenuItems.AddRange(supportResistanceOptions);
                indicatorSet[18].Enabled = false;
                // The keys passed to indicatorEnabled are not always the menu labels. For example,
                // "Moving Average" is looked up as "MA", and "Envelopes (Trading Bands)" as
                // "Envelope". A renamed key has to match the name the chart stores for that
                // indicator.
                indicatorSet[0].Checked = pricePanel.currentChart.indicatorEnabled("Volume");
                indicatorSet[1].Checked = pricePanel.currentChart.indicatorEnabled("MA");
                indicatorSet[2].Checked = pricePanel.currentChart.indicatorEnabled("MMA");
                indicatorSet[3].Checked = pricePanel.currentChart.indicatorEnabled("ROR");
                indicatorSet[4].Checked = pricePanel.currentChart.indicatorEnabled("ATR");
                indicatorSet[5].Checked = pricePanel.currentChart.indicatorEnabled("Range");
                indicatorSet[6].Checked = pricePanel.currentChart.indicatorEnabled("RSI");
                indicatorSet[7].Checked = pricePanel.currentChart.indicatorEnabled("MACD");
                indicatorSet[8].Checked = pricePanel.currentChart.indicatorEnabled("MACD Histogram");
                indicatorSet[9].Checked = pricePanel.currentChart.indicatorEnabled("EMA");
                indicatorSet[10].Checked = pricePanel.currentChart.indicatorEnabled("HHLL");
                indicatorSet[11].Checked = pricePanel.currentChart.indicatorEnabled("MFI");
                indicatorSet[12].Checked = pricePanel.currentChart.indicatorEnabled("Stochastic Oscillator");
                indicatorSet[13].Checked = pricePanel.currentChart.indicatorEnabled("Slow Stochastic Oscillator");
                indicatorSet[14].Checked = pricePanel.currentChart.indicatorEnabled("Momentum");
                indicatorSet[15].Checked = pricePanel.currentChart.indicatorEnabled("Rate Of Change");
                indicatorSet[16].Checked = pricePanel.currentChart.indicatorEnabled("Projection using Price Cycles");
                indicatorSet[18].Checked = pricePanel.currentChart.indicatorEnabled("Parabolic SAR");
                indicatorSet[19].Checked = pricePanel.currentChart.indicatorEnabled("Envelope");
                indicatorSet[20].Checked = pricePanel.currentChart.indicatorEnabled("Detrended");
                indicatorSet[21].Checked = pricePanel.currentChart.indicatorEnabled("Ease of Movement");
                indicatorSet[22].Checked = pricePanel.currentChart.indicatorEnabled("Momentum Boxes");
                indicatorSet[23].Checked = pricePanel.currentChart.indicatorEnabled("Accumulation Distribution");
                indicatorSet[24].Checked = pricePanel.currentChart.indicatorEnabled("Volume Accumulation Distribution");

                MenuButtonItem indicator = new MenuButtonItem("Indicators");
                indicator.MenuItems.AddRange(indicatorSet);

                MenuButtonItem[] panelSet = { new MenuButtonItem("Add Panel",new System.EventHandler(this.panelMenuAddPanel)),
                                                new MenuButtonItem("Remove Panel",new System.EventHandler(this.panelMenuRemovePanel)) };

                MenuButtonItem panel = new MenuButtonItem("Panels");
                panel.MenuItems.AddRange(panelSet);

                MenuButtonItem[] templateSet = { new MenuButtonItem("Save As Template",new System.EventHandler(this.panelMenuSaveTemplate)),
                                                   new MenuButtonItem("Load Template",new System.EventHandler(this.panelMenuLoadTemplate)) };

                MenuButtonItem templates = new MenuButtonItem("Templates");
                templates.MenuItems.AddRange(templateSet);

                MenuButtonItem saveChart = new MenuButtonItem("Save Chart",new System.EventHandler(this.menuSaveChart));
                MenuButtonItem exportChart = new MenuButtonItem("Export Chart To Image", new System.EventHandler(this.menuSaveChartAsImage));

                MenuButtonItem[] overlaySet = { new MenuButtonItem("Add Overlay Chart",new System.EventHandler(this.treeViewMenuOverlayChart)),
                                                new MenuButtonItem("Remove Overlay Charts",new System.EventHandler(this.treeViewMenuRemoveOverlayChart)) };
                MenuButtonItem overlays = new MenuButtonItem("Chart Overlays");
                overlays.MenuItems.AddRange(overlaySet);

                MenuButtonItem floatChart = new MenuButtonItem("Float Chart", new System.EventHandler(this.treeViewMenuFloatChart));

                MenuButtonItem sector = new MenuButtonItem("Sector Comparison", new System.EventHandler(this.treeViewMenuSectorComparison));

                // Top-level order: the save and export items first, then the Indicators, Panels,
                // Templates and Overlays submenus, then Float Chart and Sector Comparison.
                indicatorMenuBar.MenuItems.Add(saveChart);
                indicatorMenuBar.MenuItems.Add(exportChart);
                indicatorMenuBar.MenuItems.Add(indicator);
                indicatorMenuBar.MenuItems.Add(panel);
                indicatorMenuBar.MenuItems.Add(templates);
                indicatorMenuBar.MenuItems.Add(overlays);
                indicatorMenuBar.MenuItems.Add(floatChart);
                indicatorMenuBar.MenuItems.Add(sector);

                panelMenu_Popup(sender, e);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Each theme handler stores a theme name and re-applies it; the name also stays in
        /// masterConfig for later loadTheme calls.
        /// </summary>
        private void office2003LunaBlue_Activate(object sender, System.EventArgs e)
        {
            masterConfig.theme = "Office2003LunaBlue";
            loadTheme();
        }

        /// <summary>
        /// The green menu item stores "Office2003LunaOlive", the name that loadTheme maps to the
        /// olive colour scheme.
        /// </summary>
        private void office2003LunaGreen_Activate(object sender, System.EventArgs e)
        {
            masterConfig.theme = "Office2003LunaOlive";
            loadTheme();
        }

        /// <summary>
        /// Selects the silver colour scheme of the Office 2003 renderer.
        /// </summary>
        private void office2003LunaSilver_Activate(object sender, System.EventArgs e)
        {
            masterConfig.theme = "Office2003LunaSilver";
            loadTheme();
        }

        /// <summary>
        /// Selects the standard colour scheme of the Office 2003 renderer.
        /// </summary>
        private void office2003Standard_Activate(object sender, System.EventArgs e)
        {
            masterConfig.theme = "Office2003Standard";
            loadTheme();
        }

        /// <summary>
        /// Selects the Office 2002 renderer, which takes no colour scheme.
        /// </summary>
        private void office2002_Activate(object sender, System.EventArgs e)
        {
            masterConfig.theme = "Office2002";
            loadTheme();
        }

        /// <summary>
        /// Selects the Whidbey renderer, which takes no colour scheme.
        /// </summary>
        private void whidbey_Activate(object sender, System.EventArgs e)
        {
            masterConfig.theme = "Whidbey";
            loadTheme();
        }


        /// <summary>
        /// Maps masterConfig.theme to a new renderer on sandBarManager1. Any name not listed,
        /// including null, falls to the default case and gets the LunaBlue scheme, the same result
        /// as "Office2003LunaBlue".
        /// </summary>
        private void loadTheme()
        {
            switch (masterConfig.theme) 
            {
                case "Office2003LunaBlue":
                    Office2003Renderer r1 = new Office2003Renderer();
                    r1.ColorScheme = Office2003Renderer.Office2003ColorScheme.LunaBlue;
                    sandBarManager1.Renderer = r1;
                    break;
                case "Office2003LunaOlive":
                    Office2003Renderer r2 = new Office2003Renderer();
                    r2.ColorScheme = Office2003Renderer.Office2003ColorScheme.LunaOlive;
                    sandBarManager1.Renderer = r2;
                    break;
                case "Office2003LunaSilver":
                    Office2003Renderer r3 = new Office2003Renderer();
                    r3.ColorScheme = Office2003Renderer.Office2003ColorScheme.LunaSilver;
                    sandBarManager1.Renderer = r3;
                    break;
                case "Office2003Standard":
                    Office2003Renderer r4 = new Office2003Renderer();
                    r4.ColorScheme = Office2003Renderer.Office2003ColorScheme.Standard;
                    sandBarManager1.Renderer = r4;
                    break;
                case "Office2002":
                    Office2002Renderer r5 = new Office2002Renderer();
                    sandBarManager1.Renderer = r5;
                    break;
                case "Whidbey":
                    WhidbeyRenderer r6 = new WhidbeyRenderer();
                    sandBarManager1.Renderer = r6;
                    break;
                // "Office2003MediaPlayer" is matched here although none of the handlers above sets
                // it; it can only come from masterConfig being set elsewhere.
                case "Office2003MediaPlayer":
                    MediaPlayerRenderer.MediaPlayerRenderer r7 = new MediaPlayerRenderer.MediaPlayerRenderer();
                    sandBarManager1.Renderer = r7;
                    break;
                default:
                    Office2003Renderer r8 = new Office2003Renderer();
                    r8.ColorScheme = Office2003Renderer.Office2003ColorScheme.LunaBlue;
                    sandBarManager1.Renderer = r8;
                    break;
            }
        }


        /// <summary>
        /// Compares the build number reported by the web service with the local build and shows a
        /// message if the remote one is higher. A splash screen stays up during the call. Any
        /// failure, such as a network error or proxy rejection, is caught and ignored, and the
        /// splash is disposed in either case.
        /// </summary>
        public void CheckVersion()
        {
            Splash split = new Splash();
            split.label1.Text = "Checking for new versions...";
            split.Show();
            // Lets the splash paint before the call below, which blocks the UI thread.
            Application.DoEvents();

            try
            {
                au.com.cynenor.www1.TTWebHost serv = new au.com.cynenor.www1.TTWebHost();

                if (masterConfig.useProxy)
                {
                    // The proxy URI is built from the configured host and port. The second
                    // argument tells WebProxy to bypass the proxy for local addresses.
                    WebProxy wp = new WebProxy("http://"+masterConfig.proxyAddress+":"+masterConfig.proxyPort, true);
                    // Credentials are attached only when proxy authentication is enabled;
                    // otherwise the proxy gets no credentials.
                    if (masterConfig.useProxyAuth)
                    {
                        NetworkCredential nc = new NetworkCredential(masterConfig.proxyUser, masterConfig.proxyPassword);
                        wp.Credentials = nc;
                    }
                    serv.Proxy = wp;
                }
                serv.Url = "http://www.chartdesk.example/TTWebHost.asmx";

                int newVer = serv.CheckVersion();
				// Only a strictly higher remote build triggers the message; equal or lower builds
				// show nothing.
				if (newVer > TTBuildInfo.getIntBuild())
					MessageBox.Show("A new version of " + TTBuildInfo.CYNENOR_NAME + " can be downloaded from " + TTBuildInfo.CYNENOR_DOWNLOAD);
                
            }
            catch (Exception eve)
            {
                // Check failed.
            }
            split.Dispose();
        }

        /// <summary>
        /// Opens the configuration view for the equity in the double-clicked holdings row, taking
        /// its code from column 0 of the "Holdings" table. m_equity is overwritten before the
        /// check, so even the "Capital" row replaces it, but that row opens nothing. Errors, such
        /// as a missing data source or no current row, are caught and ignored.
        /// </summary>
        private void holdingsGrid_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                DataTable dtTemp = ((DataSet)holdingsGrid.DataSource).Tables["Holdings"];
                m_equity = (string)dtTemp.Rows[holdingsGrid.CurrentCell.RowNumber][0];
                if (m_equity != "Capital")
                {
                    technicalGroup.Visible = false;
                    watchGroup.Visible = false;
                    configurationGroup.Visible = true;
                    postsGroup.Visible = false;
                    notAvailableGroup.Visible = false;
                    alertGroup.Visible = false;

                    // Within the configuration group, the configuration tabs are shown and the
                    // portfolio tabs hidden before the equity's configuration is loaded.
                    configurationTabs.Visible = true;
                    portfolioTabs.Visible = false;
                    capitalGroupBox.Visible = false;

                    loadEquityConfiguration(true);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the trade journal as a modal dialog.
        /// </summary>
        private void viewJournal_Activate(object sender, System.EventArgs e)
        {
            Journal tradeForm = new Journal();
            tradeForm.ShowDialog();
        }	

        private void menuBar1_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
        {

        }
    }
}
