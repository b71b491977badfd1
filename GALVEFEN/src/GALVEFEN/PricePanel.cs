/*
 * Draws an interactive price chart in a Windows Forms panel. CreateIndicatorPanels builds one
 * indicator panel and one axis panel per chart panel on this panel's parent, resizePricePanel
 * stacks the detail boxes, price panel, indicator panels and a 40 px price axis column, and
 * drawChart renders everything into off-screen bitmaps that it and the Paint handler copy to the
 * screen. The shared state is the cached bitmaps, the chart settings and drawn items in
 * currentChart, and the bar data in m_priceData. Mouse handlers pan the chart through
 * currentChart's base offsets, fill the detail boxes, toggle selection of drawn lines, and place
 * trend lines, Fibonacci levels, highlights and markers, rubber-banding unfinished ones with
 * reversible screen lines. CreateIndicatorPanels needs this panel to already have a parent, and
 * resizePricePanel should follow it so the new panels get real sizes.
 */
namespace GALVEFEN
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Derives from Panel so the price plot itself is this control; the axis, indicator and detail
    /// controls are separate siblings that share its parent.
    /// </summary>
    public class PricePanel : Panel
    {
        /// <summary>
        /// When true, drawChart marks each row of the Purchases table in priceDataSet on the chart,
        /// so priceDataSet must then hold that table with a DateTime in column 1 and a float in
        /// column 2.
        /// </summary>
        public bool showPositions;
        /// <summary>
        /// Indicator plot panels, one per chart panel, index-matched with indicatorAxisPanels and
        /// replaced on each CreateIndicatorPanels call.
        /// </summary>
        public Panel[] indicatorPanels;
        public Panel[] indicatorAxisPanels;
        /// <summary>
        /// Read only when showPositions is set.
        /// </summary>
        public DataSet priceDataSet;
        /// <summary>
        /// Fixed 40 px column right of the price panel that shows the price labels; it joins a form
        /// only when CreateIndicatorPanels gives it this panel's parent.
        /// </summary>
        public Panel priceAxisPanel;
        /// <summary>
        /// Colour given to the next finished trend line, Fibonacci or marker at the moment it is
        /// finished.
        /// </summary>
        public Color drawColor = Color.Red;
        /// <summary>
        /// Shows date, high, low, open, close and volume of the bar under the cursor, or a no-data
        /// message when m_priceData is empty.
        /// </summary>
        private TextBox equityDetail;
        /// <summary>
        /// Shows the date and price under the cursor, converted from pixels by TTDraw.
        /// </summary>
        private TextBox mouseDetail;
        /// <summary>
        /// While checked, mouse moves over this panel keep a pair of reversible crosshair lines
        /// under the cursor.
        /// </summary>
        public CheckBox enableCrosshairs;
        /// <summary>
        /// Last crosshair position and whether its lines are on screen now; drawChart clears the
        /// flag because a redraw paints over them.
        /// </summary>
        public CrossHairDetails crossHairDetails;
        /// <summary>
        /// True from a MouseDown on an empty spot until any MouseUp; while true, mouse moves pan
        /// the chart instead of running hover checks.
        /// </summary>
        public bool panelDrag;
        /// <summary>
        /// Index of the bar last written to equityDetail, so the text is rebuilt only when the
        /// cursor reaches a different bar.
        /// </summary>
        private int toolIndex;
        public PriceData m_priceData;
        /// <summary>
        /// Extra price series handed to the indicator drawing calls; empty by default.
        /// </summary>
        public PriceData[] overlayPriceData;
        /// <summary>
        /// Pan anchor in client pixels, moved forward only when a pan step beyond scrollSensitivity
        /// is applied; 0 is treated as no anchor.
        /// </summary>
        public int lastScrollMouseX;
        public int lastScrollMouseY;
        /// <summary>
        /// Height in pixels of the date strip at the bottom of the panel; every price-to-pixel
        /// conversion here uses Height minus this value as the plot height.
        /// </summary>
        public int dateBorder = 15;
        /// <summary>
        /// Set by MouseMove when a pan step was applied; only then is the chart redrawn.
        /// </summary>
        public bool scrollOccured;
        /// <summary>
        /// Chart state shared with TTDraw and Indicators: indicators, panel count, drawn items,
        /// index scale, price range mode and the pan offsets pricePanelBaseX and pricePanelBaseY.
        /// </summary>
        public SavedChart currentChart;
        /// <summary>
        /// Working trend line: complete is false from its first click until the second, while
        /// MouseMove rubber-bands it in pixels; X2 and Y2 of 0 mean no rubber-band line is on
        /// screen yet.
        /// </summary>
        public TrendLine trendLine;
        /// <summary>
        /// Working Fibonacci with the same complete flag; its rubber band is drawn from its dates
        /// and prices, so these are refreshed whenever X2 and Y2 change.
        /// </summary>
        public Fibonacci fibonacci;
        /// <summary>
        /// Loaded settings used here: scroll sensitivity and speed, intraday mode, home country and
        /// the folder holding the chart parameters file.
        /// </summary>
        public MasterConfig m_masterConfig;
        /// <summary>
        /// Trend line with an end within 3 px of the cursor, or -1; trendHoverSource tells whether
        /// that end is the from point. Written by hover checks and read by MouseDown to toggle
        /// selection.
        /// </summary>
        public int trendHoverIndex = -1;
        public bool trendHoverSource;
        /// <summary>
        /// Fibonacci corner under the cursor, or -1. Source true means the from date's X, invert
        /// true means the other end's price, so the four combinations name the four corners of the
        /// level box.
        /// </summary>
        public int fibonacciHoverIndex = -1;
        public bool fibonacciHoverSource;
        public bool fibonacciHoverInvert;
        /// <summary>
        /// Highlight or marker under the cursor, or -1; set by hover checks together with the hand
        /// cursor.
        /// </summary>
        public int highlightHoverIndex = -1;
        public int markerHoverIndex = -1;
        /// <summary>
        /// Tool code for the next placement: 0 trend line, 1 highlight, 2 horizontal Fibonacci, 3
        /// Fibonacci from the top of the plot, 4 marker. Drag-and-drop handles codes 0 to 2 only.
        /// </summary>
        public int dragCommand;
        /// <summary>
        /// Loaded in the constructor from the config folder under masterHome.
        /// </summary>
        public ChartParameterSets m_chartParameterSets;
        /// <summary>
        /// Off-screen pictures built by drawChart for the price plot, indicator plots and their
        /// axes; Paint copies them to the screen, and the next drawChart disposes them before
        /// making new ones.
        /// </summary>
        public Bitmap pricePanelImage;
        public Bitmap[] indicatorPanelImage;
        public Bitmap pricePanelAxisImage;
        public Bitmap[] indicatorPanelAxisImage;
        /// <summary>
        /// When true, the next MouseDown on this panel places the tool chosen by dragCommand and
        /// clears the flag; hover checks are skipped meanwhile.
        /// </summary>
        public bool drawMode = false;

        /// <summary>
        /// Sets up state, loads settings and wires handlers. The child controls made here have no
        /// parent until CreateIndicatorPanels, and the location and size given here are replaced by
        /// resizePricePanel.
        /// </summary>
        public PricePanel()
        {
            currentChart = new SavedChart();
            trendLine = new TrendLine();
            // The working trend line and Fibonacci start complete, so mouse events do not treat
            // them as being drawn until a tool is chosen.
            trendLine.complete = true;
            fibonacci = new Fibonacci();
            fibonacci.complete = true;
            // Empty arrays rather than null let drawChart, Paint and resizePricePanel loop over
            // them before CreateIndicatorPanels runs.
            indicatorPanels = new Panel[0];
            indicatorAxisPanels = new Panel[0];
            // Config is loaded first because the chart parameters path is built from its
            // masterHome folder.
            m_masterConfig = new MasterConfig().load();
            string filename = m_masterConfig.masterHome + @"\config\ChartParameters.xml";
            m_chartParameterSets = new ChartParameterSets().load(filename);
            m_priceData = new PriceData();
            this.overlayPriceData = new PriceData[0];
            this.crossHairDetails = new CrossHairDetails();

            this.priceAxisPanel = new Panel();
            this.equityDetail = new TextBox();
            this.mouseDetail = new TextBox();
            this.enableCrosshairs = new CheckBox();

            base.AutoScroll = false;
            // AllowDrop enables the DragEnter and DragDrop handlers below, which place drawing
            // tools dropped on the chart.
            base.AllowDrop = true;
            base.Anchor = AnchorStyles.None;
            base.BackColor = Color.White;
            base.BorderStyle = BorderStyle.FixedSingle;
            this.Cursor = Cursors.Cross;
            base.Location = new Point(8, 96);
            base.Name = "pricePanel";
            base.Size = new Size(704, 376);
            base.TabIndex = 2;
            // Indicator panels later share these mouse and paint handlers; the handlers compare
            // sender with this to tell the panels apart.
            base.DragEnter += new DragEventHandler(this.pricePanel_DragEnter);
            base.MouseUp += new MouseEventHandler(this.pricePanel_MouseUp);
            base.Paint += new PaintEventHandler(this.pricePanel_Paint);
            base.DragDrop += new DragEventHandler(this.pricePanel_DragDrop);
            base.MouseMove += new MouseEventHandler(this.pricePanel_MouseMove);
            base.MouseLeave += new EventHandler(this.pricePanel_MouseLeave);
            base.MouseDown += new MouseEventHandler(this.pricePanel_MouseDown);
            // Mouse wheel events pan the chart horizontally by the wheel delta.
            base.MouseWheel += new MouseEventHandler(this.pricePanel_MouseScroll);
            base.MouseHover += new EventHandler(this.pricePanel_MouseHover);

            this.priceAxisPanel.BackColor = Color.White;
            // The axis column repaints from the cached axis bitmap on its own Paint event.
            this.priceAxisPanel.Paint += new PaintEventHandler(this.priceAxisPanel_Paint);
            this.priceAxisPanel.BorderStyle = BorderStyle.FixedSingle;

            this.equityDetail.Anchor = AnchorStyles.None;
            this.equityDetail.Location = new Point(8, 64);
            this.equityDetail.Name = "equityDetail";
            this.equityDetail.Size = new Size(728, 20);
            this.equityDetail.TabIndex = 5;
            this.equityDetail.Text = "";

            this.mouseDetail.Anchor = AnchorStyles.None;
            this.mouseDetail.Location = new Point(8, 80);
            this.mouseDetail.Name = "mouseDetail";
            this.mouseDetail.Size = new Size(728, 20);
            this.mouseDetail.TabIndex = 19;
            this.mouseDetail.Text = "";

            this.enableCrosshairs.Location = new Point(304, 40);
            this.enableCrosshairs.Name = "enableCrosshairs";
            this.enableCrosshairs.Size = new Size(112, 16);
            this.enableCrosshairs.TabIndex = 18;
            this.enableCrosshairs.Text = "Enable Crosshairs";
            // The checkbox state is read on every mouse move; nothing else reacts to its change.
            this.enableCrosshairs.CheckedChanged += new EventHandler(this.enableCrosshairs_CheckedChanged);
        }

        /// <summary>
        /// Rebuilds the indicator and axis panels to match currentChart.numPanels, then redraws.
        /// Old panels are hidden and disposed first; the new ones and the other helper controls are
        /// parented to this panel's parent, so this panel must already be on a form. Sizes are not
        /// set here; resizePricePanel lays them out.
        /// </summary>
        public void CreateIndicatorPanels()
        {
            // Disposes each old pair by index, relying on both arrays having the same length as
            // they are built together below.
            for (int i = 0; i < this.indicatorPanels.Length; i++)
            {
                this.indicatorPanels[i].Hide();
                this.indicatorPanels[i].Dispose();
                this.indicatorAxisPanels[i].Hide();
                this.indicatorAxisPanels[i].Dispose();
            }
            // Indicators whose panelIndex exceeds numPanels are removed by name. After a removal j
            // is stepped back one so the loop examines index j again, and the bound is reread from
            // the array on each pass.
            for (int j = 0; j < this.currentChart.indicators.Length; j++)
            {
                if (this.currentChart.indicators[j].panelIndex > this.currentChart.numPanels)
                {
                    this.currentChart.removeIndicator(this.currentChart.indicators[j].name);
                    j--;
                }
            }
            // A panel count of 0 leaves both arrays empty, and resizePricePanel then gives the
            // price panel 95 percent of the height.
            this.indicatorPanels = new Panel[this.currentChart.numPanels];
            this.indicatorAxisPanels = new Panel[this.currentChart.numPanels];
            for (int k = 0; k < this.currentChart.numPanels; k++)
            {
                this.indicatorPanels[k] = new Panel();
                this.indicatorAxisPanels[k] = new Panel();
            }
            for (int m = 0; m < this.currentChart.numPanels; m++)
            {
                this.indicatorPanels[m].Anchor = AnchorStyles.None;
                // Indicator panels are siblings of this panel, not children, so resizePricePanel
                // positions them in the parent's coordinates just like this panel.
                this.indicatorPanels[m].Parent = base.Parent;
                // Moves and clicks on indicator panels reach the same handlers with the indicator
                // panel as sender; MouseDown and the hover code ignore them, while MouseUp still
                // ends a pan.
                this.indicatorPanels[m].MouseUp += new MouseEventHandler(this.pricePanel_MouseUp);
                this.indicatorPanels[m].MouseMove += new MouseEventHandler(this.pricePanel_MouseMove);
                this.indicatorPanels[m].MouseDown += new MouseEventHandler(this.pricePanel_MouseDown);
                // Both panel kinds repaint through pricePanel_Paint, which redraws every cached
                // image whichever panel asked.
                this.indicatorPanels[m].Paint += new PaintEventHandler(this.pricePanel_Paint);
                this.indicatorAxisPanels[m].Paint += new PaintEventHandler(this.pricePanel_Paint);
                this.indicatorAxisPanels[m].Anchor = AnchorStyles.None;
                this.indicatorAxisPanels[m].Parent = base.Parent;
            }
            // The helper controls join the form only here, so they stay off screen until the first
            // call.
            this.priceAxisPanel.Parent = base.Parent;
            this.equityDetail.Parent = base.Parent;
            this.mouseDetail.Parent = base.Parent;
            this.enableCrosshairs.Parent = base.Parent;
            // Redraws so the new panels get images; they keep default sizes until resizePricePanel
            // runs.
            this.drawChart();
        }

        /// <summary>
        /// Lays out the detail boxes, price panel, price axis and indicator panels in a box of
        /// TotalWidth by priceIndicatorHeight starting at panelTop and panelLeft, with
        /// controlSpacing gaps, then redraws.
        /// </summary>
        public void resizePricePanel(int panelTop, int panelLeft, int TotalWidth, int priceIndicatorHeight, int controlSpacing)
        {
            // Counts non-null axis panels; the layout loop then uses the first panelCount entries
            // of both arrays.
            int panelCount = 0;
            if (this.indicatorAxisPanels != null)
            {
                for (int i = 0; i < this.indicatorAxisPanels.Length; i++)
                {
                    if (this.indicatorAxisPanels[i] != null)
                    {
                        panelCount++;
                    }
                }
            }
            float indicatorPercent = 0f;
            if (panelCount != 0)
            {
                // Each of n indicator panels gets 100/(n+3) percent, so every added panel shrinks
                // all the shares.
                indicatorPercent = 100f * (1f / (panelCount + 3));
            }
            // Examples: n = 1 gives 25 and 70 percent; n = 2 gives 20 each and 95 - 40 = 55; n = 3
            // gives 16.67 truncated to 16 each and 95 - 48 = 47.
            int pricePercent = 95 - (panelCount * ((int)indicatorPercent));
            // Integer maths: priceIndicatorHeight 600 at 55 percent gives 330 px.
            base.Height = (priceIndicatorHeight * pricePercent) / 100;
            this.priceAxisPanel.Top = base.Top;
            this.priceAxisPanel.Height = base.Height;
            this.priceAxisPanel.Width = 40;
            // The axis column sits one spacing from the right edge and the price panel ends where
            // it starts. Example: panelLeft 0, TotalWidth 800, spacing 8 gives axis Left 752 and a
            // panel 800 - 40 - 16 = 744 wide from Left 8, ending at 752.
            this.priceAxisPanel.Left = (panelLeft + TotalWidth) - (controlSpacing + this.priceAxisPanel.Width);
            base.Width = (TotalWidth - this.priceAxisPanel.Width) - (controlSpacing * 2);
            // The two detail boxes stack above the price panel, two spacings narrower than it.
            this.equityDetail.Left = panelLeft + controlSpacing;
            this.mouseDetail.Left = panelLeft + controlSpacing;
            this.equityDetail.Top = panelTop + controlSpacing;
            this.equityDetail.Width = base.Width - (controlSpacing * 2);
            this.mouseDetail.Top = this.equityDetail.Bottom;
            this.mouseDetail.Width = this.equityDetail.Width;
            // The price panel's Top is set only after the detail boxes are placed under panelTop,
            // and the axis panel then takes the new Top.
            base.Top = this.mouseDetail.Bottom;
            this.priceAxisPanel.Top = base.Top;
            base.Left = panelLeft + controlSpacing;
            for (int j = 0; j < panelCount; j++)
            {
                // This is computed from the same truncated percentage as pricePercent, so the price
                // and indicator heights add up to at most 95% of priceIndicatorHeight.
                int indicatorHeight = (priceIndicatorHeight * ((int)indicatorPercent)) / 100;
                // Indicator panels stack downwards with no gap, starting at the price panel's
                // bottom.
                if (j == 0)
                {
                    this.indicatorPanels[j].Top = base.Bottom;
                }
                else
                {
                    this.indicatorPanels[j].Top = this.indicatorPanels[j - 1].Bottom;
                }
                this.indicatorPanels[j].Height = indicatorHeight;
                this.indicatorPanels[j].Left = base.Left;
                this.indicatorPanels[j].Width = base.Width;
                this.indicatorPanels[j].BackColor = Color.White;
                this.indicatorPanels[j].BorderStyle = BorderStyle.FixedSingle;
                this.indicatorPanels[j].Show();
                // Each axis panel copies its indicator panel's top and height so its labels line
                // up, and shares the price axis column.
                this.indicatorAxisPanels[j].Left = this.priceAxisPanel.Left;
                this.indicatorAxisPanels[j].Width = this.priceAxisPanel.Width;
                this.indicatorAxisPanels[j].Top = this.indicatorPanels[j].Top;
                this.indicatorAxisPanels[j].Height = this.indicatorPanels[j].Height;
                this.indicatorAxisPanels[j].BorderStyle = BorderStyle.FixedSingle;
                this.indicatorAxisPanels[j].BackColor = Color.White;
                this.indicatorAxisPanels[j].Show();
            }
            // Redraws because every bitmap is sized from the panels just resized.
            this.drawChart();
        }

        /// <summary>
        /// Rebuilds every cached image from scratch and copies them to the screen. Layers go in
        /// this order, later ones covering earlier ones: background, primary indicators,
        /// highlights, markers, date grid, price bars, secondary indicators, positions, trend
        /// lines, Fibonaccis, price labels and gridlines. Any exception ends the redraw silently
        /// and can leave partly drawn images in the fields.
        /// </summary>
        public void drawChart()
        {
            try
            {
                // The redraw paints over any crosshair lines, so the flag is cleared; otherwise
                // the next mouse move would invert a line that is no longer there and leave a
                // stray one.
                this.crossHairDetails.crossHairsDrawn = false;
                // A zero-sized panel returns before the old images are disposed, since a Bitmap
                // cannot have a zero dimension, so the previous images stay cached.
                if (Width == 0 || Height == 0) return;

                // The pictures of the last redraw are released before new ones are made.
                foreach (Bitmap[] images in new Bitmap[][] { new Bitmap[] { this.pricePanelImage, this.pricePanelAxisImage }, this.indicatorPanelImage, this.indicatorPanelAxisImage })
                    if (images != null)
                        foreach (Bitmap image in images)
                            if (image != null)
                                image.Dispose();
                // Images match the panels' current sizes, so any resize must be followed by a
                // redraw.
                this.pricePanelImage = new Bitmap(this.Width, this.Height);
                this.pricePanelAxisImage = new Bitmap(this.priceAxisPanel.Width, this.priceAxisPanel.Height);

                Indicators.PanelInfo primaryPanelInfo = new Indicators.PanelInfo();
                primaryPanelInfo.g = Graphics.FromImage(this.pricePanelImage);
                primaryPanelInfo.g.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);
                // The price plot leaves the bottom dateBorder pixels for date labels; the axis
                // uses its full height.
                primaryPanelInfo.maxHeight = this.Height - this.dateBorder;
                primaryPanelInfo.maxWidth = this.Width;

                primaryPanelInfo.axisg = Graphics.FromImage(this.pricePanelAxisImage);
                primaryPanelInfo.axisg.FillRectangle(Brushes.White, 0, 0, this.priceAxisPanel.Width, this.priceAxisPanel.Height);
                primaryPanelInfo.axisMaxHeight = this.priceAxisPanel.Height;
                primaryPanelInfo.axisMaxWidth = this.priceAxisPanel.Width;

                // One PanelInfo per indicator panel, each with its own plot and axis images filled
                // white, handed to the Indicators calls.
                Indicators.PanelInfo[] secondaryPanelInfo = new Indicators.PanelInfo[this.indicatorPanels.Length];
                this.indicatorPanelImage = new Bitmap[this.indicatorPanels.Length];
                this.indicatorPanelAxisImage = new Bitmap[this.indicatorPanels.Length];

                for (int i = 0; i < this.indicatorPanels.Length; i++)
                {
                    this.indicatorPanelImage[i] = new Bitmap(this.indicatorPanels[i].Width, this.indicatorPanels[i].Height);
                    this.indicatorPanelAxisImage[i] = new Bitmap(this.indicatorAxisPanels[i].Width, this.indicatorAxisPanels[i].Height);

                    secondaryPanelInfo[i] = new Indicators.PanelInfo();
                    secondaryPanelInfo[i].g = Graphics.FromImage(this.indicatorPanelImage[i]);
                    secondaryPanelInfo[i].g.FillRectangle(Brushes.White, 0, 0, this.indicatorPanels[i].Width, this.indicatorPanels[i].Height);
                    secondaryPanelInfo[i].maxHeight = this.indicatorPanels[i].Height;
                    secondaryPanelInfo[i].maxWidth = this.indicatorPanels[i].Width;

                    secondaryPanelInfo[i].axisg = Graphics.FromImage(this.indicatorPanelAxisImage[i]);
                    secondaryPanelInfo[i].axisg.FillRectangle(Brushes.White, 0, 0, this.indicatorAxisPanels[i].Width, this.indicatorAxisPanels[i].Height);
                    secondaryPanelInfo[i].axisMaxHeight = this.indicatorAxisPanels[i].Height;
                    secondaryPanelInfo[i].axisMaxWidth = this.indicatorAxisPanels[i].Width;
                }
                // With no prices the blank pictures are shown, so no earlier chart stays drawn.
                if (this.m_priceData.numPrices == 0) { this.pricePanel_Paint(this, null); return; }

                // TTDraw.calculatePlots runs for every bar before any layer is drawn, with the
                // plot height that excludes the date strip; the hover and date-axis code later
                // read plot arrays of m_priceData.
                for (int i = 0; i < this.m_priceData.numPrices; i++)
                {
                    TTDraw.calculatePlots(primaryPanelInfo.g, this.Height - this.dateBorder, this.Width, this.m_priceData, i, 0, this.currentChart);
                }

                // An indicator failure is caught here so the remaining layers are still drawn.
                try
                {
                    Indicators.drawPrimaryIndicators(this.currentChart, this.m_priceData, this.overlayPriceData, primaryPanelInfo, secondaryPanelInfo);
                }
                catch (Exception)
                {
                    //Ignore indicator drawing errors at the moment
                }

                // Highlights and markers go under the price bars, which are drawn after them.
                for (int i = 0; i < this.currentChart.highlights.Length; i++)
                {
                    TTDraw.drawHighlight(this.currentChart.highlights[i], true, primaryPanelInfo, this.currentChart, this.m_priceData);
                }
                for (int i = 0; i < this.currentChart.markers.Length; i++)
                {
                    TTDraw.drawMarker(this.currentChart.markers[i], primaryPanelInfo, this.currentChart, this.m_priceData);
                }

                // Date labels and vertical gridlines go in before the bars, so the bars are drawn
                // over the grid.
                this.drawDateAxis(primaryPanelInfo.g, this.Height - this.dateBorder, this.Width, this.m_priceData);

                for (int i = 0; i < this.m_priceData.numPrices; i++)
                {
                    // Every bar is handed to drawPrice, which receives the full panel height.
                    TTDraw.drawPrice(primaryPanelInfo.g, this.Height, this.Width, this.m_priceData, i, Color.Black, this.currentChart);
                }

                try
                {
                    Indicators.drawSecondaryIndicators(this.currentChart, this.m_priceData, this.overlayPriceData, primaryPanelInfo, secondaryPanelInfo);
                }
                catch (Exception)
                {
                    //Ignore indicator drawing errors at the moment
                }

                // Each Purchases row supplies a time in column 1 and a float price in column 2; a
                // row with other types throws, and the outer catch then ends the redraw before
                // anything reaches the screen.
                if (this.showPositions)
                {
                    for (int i = 0; i < this.priceDataSet.Tables["Purchases"].Rows.Count; i++)
                    {
                        string operation = (string)this.priceDataSet.Tables["Purchases"].Rows[i].ItemArray.GetValue(0);
                        DateTime time = (DateTime)this.priceDataSet.Tables["Purchases"].Rows[i].ItemArray.GetValue(1);
                        float price = (float)this.priceDataSet.Tables["Purchases"].Rows[i].ItemArray.GetValue(2);
                        this.drawOperation(price, time);
                    }
                }

                // Trend lines and Fibonaccis are passed by ref, so the drawing call can update the
                // stored array entry in place.
                for (int i = 0; i < this.currentChart.trendLines.Length; i++)
                {
                    TTDraw.drawTrendLine(ref this.currentChart.trendLines[i], primaryPanelInfo, this.m_priceData, this.currentChart);
                }
                for (int i = 0; i < this.currentChart.fibonaccis.Length; i++)
                {
                    TTDraw.drawFibonacci(ref this.currentChart.fibonaccis[i], primaryPanelInfo, this.currentChart, this.m_priceData);
                }

                // The price labels and the horizontal gridlines are computed from the same plot
                // height, so each label sits on its line.
                int maxHeight = this.Height - this.dateBorder;

                if (this.pricePanelAxisImage != null)
                {
                    this.paintPriceAxis(primaryPanelInfo.axisg,
                        maxHeight,
                        this.priceAxisPanel.Width,
                        this.m_priceData);
                }
                if (this.pricePanelImage != null)
                {
                    // Gridlines are drawn last, across every earlier layer.
                    this.paintPriceAxisLines(primaryPanelInfo.g,
                        this.Height - this.dateBorder,
                        this.Width,
                        this.m_priceData);
                }
                // The pictures are drawn; their Graphics objects are released.
                primaryPanelInfo.g.Dispose();
                primaryPanelInfo.axisg.Dispose();
                foreach (Indicators.PanelInfo panelInfo in secondaryPanelInfo)
                {
                    panelInfo.g.Dispose();
                    panelInfo.axisg.Dispose();
                }

                // The new images are copied to the screen straight away rather than waiting for a
                // Paint event.
                if (this.pricePanelImage != null)
                    using (Graphics screen = this.CreateGraphics())
                        screen.DrawImage(this.pricePanelImage, 0, 0);
                if (this.pricePanelAxisImage != null)
                    using (Graphics screen = this.priceAxisPanel.CreateGraphics())
                        screen.DrawImage(this.pricePanelAxisImage, 0, 0);

                for (int i = 0; i < this.indicatorPanels.Length; i++)
                {
                    if (this.indicatorPanelImage != null && this.indicatorPanelImage[i] != null)
                        using (Graphics screen = this.indicatorPanels[i].CreateGraphics())
                            screen.DrawImage(this.indicatorPanelImage[i], 0, 0);
                    if (this.indicatorPanelAxisImage != null && this.indicatorPanelAxisImage[i] != null)
                        using (Graphics screen = this.indicatorAxisPanels[i].CreateGraphics())
                            screen.DrawImage(this.indicatorPanelAxisImage[i], 0, 0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies every cached image onto its panel. It draws through CreateGraphics, not
        /// e.Graphics, so one handler serves every panel whatever the sender, and e may be null, as
        /// when drawChart calls it. Exceptions are swallowed.
        /// </summary>
        public void pricePanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Nothing is repainted while the window from
                // DataUpdateCentre.getDataUpdateCentre() is visible.
                if (DataUpdateCentre.getDataUpdateCentre().Visible == true)
                    return;

                if (this.pricePanelImage != null)
                    using (Graphics screen = this.CreateGraphics())
                        screen.DrawImage(this.pricePanelImage, 0, 0);
                if (this.pricePanelAxisImage != null)
                    using (Graphics screen = this.priceAxisPanel.CreateGraphics())
                        screen.DrawImage(this.pricePanelAxisImage, 0, 0);

                for (int i = 0; i < this.indicatorPanels.Length; i++)
                {
                    if (this.indicatorPanelImage != null && this.indicatorPanelImage[i] != null)
                        using (Graphics screen = this.indicatorPanels[i].CreateGraphics())
                            screen.DrawImage(this.indicatorPanelImage[i], 0, 0);
                    if (this.indicatorPanelAxisImage != null && this.indicatorPanelAxisImage[i] != null)
                        using (Graphics screen = this.indicatorAxisPanels[i].CreateGraphics())
                            screen.DrawImage(this.indicatorPanelAxisImage[i], 0, 0);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws a full-height vertical and full-width horizontal line through X and Y on
        /// primaryPanel with reversible screen drawing. Drawing the same pair again restores the
        /// screen, which is how the old pair is erased before a move.
        /// </summary>
        public void drawCrossHairs(CrossHairDetails crossHairDetails)
        {
            ControlPaint.DrawReversibleLine(
                crossHairDetails.primaryPanel.PointToScreen(new Point(crossHairDetails.X, 0)),
                crossHairDetails.primaryPanel.PointToScreen(new Point(crossHairDetails.X, crossHairDetails.primaryPanel.Height)),
                Color.Black);

            ControlPaint.DrawReversibleLine(
                crossHairDetails.primaryPanel.PointToScreen(new Point(0, crossHairDetails.Y)),
                crossHairDetails.primaryPanel.PointToScreen(new Point(crossHairDetails.primaryPanel.Width, crossHairDetails.Y)),
                Color.Black);
        }

        /// <summary>
        /// Routes a mouse move: on this panel it first updates any line being drawn, then either
        /// pans while panelDrag is set or runs the hover checks; moves on indicator panels go
        /// straight to the hover handler, which ignores them.
        /// </summary>
        public void pricePanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Cleared on every move so a redraw happens only for a move that applied a pan step.
            this.scrollOccured = false;

            if (sender == this)
            {
                // Rubber band for an unfinished trend line: the previous line is drawn again to
                // erase it, then the new one is drawn to the cursor. An end of 0 on either axis
                // means nothing is on screen yet, so no erase is done.
                if (!trendLine.complete)
                {
                    if (trendLine.X2 != 0 && trendLine.Y2 != 0)
                    {
                        ControlPaint.DrawReversibleLine(
                            this.PointToScreen(new Point(trendLine.X1, trendLine.Y1)),
                            this.PointToScreen(new Point(trendLine.X2, trendLine.Y2)),
                            Color.FromArgb(trendLine.lineColor));
                    }
                    trendLine.X2 = e.X;
                    trendLine.Y2 = e.Y;
                    ControlPaint.DrawReversibleLine(
                        this.PointToScreen(new Point(trendLine.X1, trendLine.Y1)),
                        this.PointToScreen(new Point(trendLine.X2, trendLine.Y2)),
                        Color.FromArgb(trendLine.lineColor));
                }
                if (!fibonacci.complete)
                {
                    // The reversible Fibonacci is drawn from dates and prices, so the old end is
                    // converted first; drawing it again with those values erases the previous
                    // levels exactly.
                    fibonacci.toPrice = TTDraw.convertMouseYToPrice(
                        fibonacci.Y2,
                        this.m_priceData,
                        this.Height - this.dateBorder,
                        this.currentChart);

                    fibonacci.toDate = TTDraw.convertMouseXToDate(
                        fibonacci.X2,
                        this.m_priceData,
                        this.currentChart);

                    if (fibonacci.X2 != 0 && fibonacci.Y2 != 0)
                    {
                        this.drawFibonacciReversable(
                            fibonacci,
                            this.CreateGraphics(),
                            this.Width,
                            this.Height - this.dateBorder,
                            this.currentChart,
                            this.m_priceData);
                    }

                    // The new end comes from the cursor, and its date and price are refreshed
                    // before the new levels are drawn.
                    fibonacci.X2 = e.X;
                    fibonacci.Y2 = e.Y;
                    fibonacci.toPrice = TTDraw.convertMouseYToPrice(
                        fibonacci.Y2,
                        this.m_priceData,
                        this.Height - this.dateBorder,
                        this.currentChart);

                    fibonacci.toDate = TTDraw.convertMouseXToDate(
                        fibonacci.X2,
                        this.m_priceData,
                        this.currentChart);

                    this.drawFibonacciReversable(
                        fibonacci,
                        this.CreateGraphics(),
                        this.Width,
                        this.Height - this.dateBorder,
                        this.currentChart,
                        this.m_priceData);
                }
                // Panning: a move must exceed scrollSensitivity pixels from the anchor to count,
                // and the anchor moves only when a step is applied, so small moves add up. The
                // shift is scrollSpeed times the pixel change.
                if (panelDrag)
                {
                    // An anchor of 0 counts as unset, so a drag started at x = 0 never pans
                    // horizontally.
                    if (this.lastScrollMouseX != 0 && (Math.Abs(this.lastScrollMouseX - e.X) > this.m_masterConfig.scrollSensitivity))
                    {
                        this.currentChart.pricePanelBaseX += this.m_masterConfig.scrollSpeed * (e.X - this.lastScrollMouseX);
                        // pricePanelBaseX is kept between -40 and indexScale * numPrices - 80;
                        // indexScale 5 with 200 prices allows -40 to 920. The upper clamp runs
                        // last, so with few prices it wins and the value can fall below -40.
                        if (this.currentChart.pricePanelBaseX < -40)
                        {
                            this.currentChart.pricePanelBaseX = -40;
                        }
                        if (this.currentChart.pricePanelBaseX > ((this.currentChart.indexScale * this.m_priceData.numPrices) - 80))
                        {
                            this.currentChart.pricePanelBaseX = (this.currentChart.indexScale * this.m_priceData.numPrices) - 80;
                        }
                        this.lastScrollMouseX = e.X;
                        this.scrollOccured = true;
                    }
                    if (this.lastScrollMouseY != 0 && (Math.Abs(this.lastScrollMouseY - e.Y) > this.m_masterConfig.scrollSensitivity))
                    {
                        this.currentChart.pricePanelBaseY += this.m_masterConfig.scrollSpeed * (e.Y - this.lastScrollMouseY);
                        // The vertical offset is kept within half the panel height either way,
                        // e.g. -150 to 150 for a 300 px panel.
                        if (this.currentChart.pricePanelBaseY < (-1 * (base.Height / 2)))
                        {
                            this.currentChart.pricePanelBaseY = -1 * (base.Height / 2);
                        }
                        if (this.currentChart.pricePanelBaseY > (base.Height / 2))
                        {
                            this.currentChart.pricePanelBaseY = base.Height / 2;
                        }
                        this.lastScrollMouseY = e.Y;
                        this.scrollOccured = true;
                    }
                    if (this.scrollOccured)
                    {
                        // Redraws only when a step was applied, so moves below the threshold cost
                        // no redraw.
                        this.drawChart();
                    }
                }
                else
                {
                    this.handleMouseMoveOnAnyLayer(sender, e);
                }
            }
            else
            {
                this.handleMouseMoveOnAnyLayer(sender, e);
            }
        }

        /// <summary>
        /// Hover handling for this panel only; any other sender returns at once, so indicator
        /// panels get no details or crosshairs. It resets the cursor and hover indexes, tests every
        /// drawn item's handles with a box reaching 3 px either way, fills the detail boxes, then
        /// moves the crosshair.
        /// </summary>
        private void handleMouseMoveOnAnyLayer(object sender, MouseEventArgs e)
        {
            if (sender == this)
            {
                // While a tool waits to be placed, the cursor and hover indexes are left as they
                // are.
                if (this.drawMode)
                    return;

                //Loop to update the cursor to a hand if on top of a user drawn item
                this.Cursor = Cursors.Cross;
                // Every item is tested and a later hit overrides an earlier one: for one trend
                // line the to end wins when both ends are under the cursor, and across lines the
                // highest index wins.
                this.trendHoverIndex = -1;
                for (int i = 0; i < this.currentChart.trendLines.Length; i++)
                {
                    // Stored dates and prices are converted back to pixels with the current pan
                    // and scale, so handles follow the chart as it scrolls.
                    int fromX = TTDraw.convertDateTimeToMouseX(this.currentChart.trendLines[i].fromDate, this.m_priceData, this.currentChart);
                    int fromY = TTDraw.convertPriceToMouseY(this.currentChart.trendLines[i].fromPrice, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                    int toX = TTDraw.convertDateTimeToMouseX(this.currentChart.trendLines[i].toDate, this.m_priceData, this.currentChart);
                    int toY = TTDraw.convertPriceToMouseY(this.currentChart.trendLines[i].toPrice, this.m_priceData, this.Height - this.dateBorder, this.currentChart);

                    if (e.X > fromX - 4 && e.X < fromX + 4 &&
                       e.Y > fromY - 4 && e.Y < fromY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.trendHoverIndex = i;
                        this.trendHoverSource = true;
                    }

                    if (e.X > toX - 4 && e.X < toX + 4 &&
                       e.Y > toY - 4 && e.Y < toY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.trendHoverIndex = i;
                        this.trendHoverSource = false;
                    }
                }
                this.fibonacciHoverIndex = -1;
                for (int i = 0; i < this.currentChart.fibonaccis.Length; i++)
                {
                    int fromX = TTDraw.convertDateTimeToMouseX(this.currentChart.fibonaccis[i].fromDate, this.m_priceData, this.currentChart);
                    int fromY = TTDraw.convertPriceToMouseY(this.currentChart.fibonaccis[i].fromPrice, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                    int toX = TTDraw.convertDateTimeToMouseX(this.currentChart.fibonaccis[i].toDate, this.m_priceData, this.currentChart);
                    int toY = TTDraw.convertPriceToMouseY(this.currentChart.fibonaccis[i].toPrice, this.m_priceData, this.Height - this.dateBorder, this.currentChart);

                    // The four tests cover the corners of the level box: from X with from price,
                    // from X with to price (invert), to X with to price, and to X with from price
                    // (invert).
                    if (e.X > fromX - 4 && e.X < fromX + 4 &&
                       e.Y > fromY - 4 && e.Y < fromY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.fibonacciHoverIndex = i;
                        this.fibonacciHoverSource = true;
                        this.fibonacciHoverInvert = false;
                    }

                    if (e.X > fromX - 4 && e.X < fromX + 4 &&
                       e.Y > toY - 4 && e.Y < toY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.fibonacciHoverIndex = i;
                        this.fibonacciHoverSource = true;
                        this.fibonacciHoverInvert = true;
                    }
                    if (e.X > toX - 4 && e.X < toX + 4 &&
                       e.Y > toY - 4 && e.Y < toY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.fibonacciHoverIndex = i;
                        this.fibonacciHoverSource = false;
                        this.fibonacciHoverInvert = false;
                    }
                    if (e.X > toX - 4 && e.X < toX + 4 &&
                       e.Y > fromY - 4 && e.Y < fromY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.fibonacciHoverIndex = i;
                        this.fibonacciHoverInvert = true;
                        this.fibonacciHoverSource = false;
                    }
                }
                this.highlightHoverIndex = -1;
                for (int i = 0; i < this.currentChart.highlights.Length; i++)
                {
                    int pointX = TTDraw.convertDateTimeToMouseX(this.currentChart.highlights[i].pointDate, this.m_priceData, this.currentChart);
                    int pointY = TTDraw.convertPriceToMouseY(this.currentChart.highlights[i].pointPrice, this.m_priceData, this.Height - this.dateBorder, this.currentChart);

                    //The pointY is the price based on the close, highlight is defined as neutral about close so we need to plot from pointY - Height /2
                    pointY -= (this.currentChart.highlights[i].Height / 2);

                    if (e.X > pointX - 4 && e.X < pointX + 4 &&
                       e.Y > pointY - 4 && e.Y < pointY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.highlightHoverIndex = i;
                    }
                }

                this.markerHoverIndex = -1;
                for (int i = 0; i < this.currentChart.markers.Length; i++)
                {
                    int pointX = TTDraw.convertDateTimeToMouseX(this.currentChart.markers[i].pointDate, this.m_priceData, this.currentChart);
                    int pointY = TTDraw.convertPriceToMouseY(this.currentChart.markers[i].pointPrice, this.m_priceData, this.Height - this.dateBorder, this.currentChart);

                    // The marker's hit box is centred 12 px above its price point, so the point
                    // itself lies outside it.
                    pointY -= 12;

                    if (e.X > pointX - 4 && e.X < pointX + 4 &&
                       e.Y > pointY - 4 && e.Y < pointY + 4)
                    {
                        this.Cursor = Cursors.Hand;
                        this.markerHoverIndex = i;
                    }
                }


                //Loop to update date, price, and day detail if on top of price
                for (int i = 0; i < this.m_priceData.numPrices; i++)
                {
                    // A bar is hit when the cursor is within 4 px of its x position and between
                    // its high and low plot positions, with one pixel of slack each way; screen y
                    // grows downward, so the high has the smaller y. If several bars match, the
                    // last one wins.
                    if (e.X < (this.m_priceData.m_indexPlot[i] + 5) && e.X >
                                                             (this.m_priceData.m_indexPlot[i] - 5) &&
                                                             e.Y >
                                                             (this.m_priceData.m_highPlot[i] - 1)
                                                             &&
                                                             e.Y <
                                                             (this.m_priceData.m_lowPlot[i] + 1))
                    {
                        // The text is rebuilt only when the hovered bar changes; m_date holds
                        // ticks, shown as a short date in the current culture.
                        if (this.toolIndex != i)
                        {
                            this.equityDetail.Text =
                                new DateTime(this.m_priceData.m_date[i]).ToShortDateString()
                                + " High = " + Convert.
                                                     ToString(this.m_priceData.m_high[i]) + " Low = "
                                + Convert.
                                         ToString(this.m_priceData.m_low[i]) + " Open = " +
                                Convert.
                                        ToString(this.m_priceData.m_open[i]) + " Close = " +
                                Convert.
                                        ToString(this.m_priceData.m_close[i]) + " Volume = " +
                                Convert.
                                        ToString(this.m_priceData.m_volume[i]);
                        }
                        this.toolIndex = i;
                    }
                }
                // Cursor date and price are shown whenever data exists, even away from any bar.
                if (this.m_priceData.numPrices > 0)
                {
                    this.mouseDetail.Text = "Date: " +
                                                        TTDraw.convertMouseXToDate(
                                                            e.X,
                                                            this.m_priceData,
                                                            this.currentChart).ToShortDateString() +
                                                        " Price: "
                                                        +
                                                        TTDraw.convertMouseYToPrice(
                                                            e.Y,
                                                            this.m_priceData,
                                                            this.Height - this.dateBorder,
                                                            this.currentChart);
                }
                else
                {
                    // With no bars, the equity box names currentChart.equity as having no data.
                    this.equityDetail.Text = "No data available for " + this.currentChart.equity;
                }

                // Crosshairs are drawn on the panel recorded here.
                this.crossHairDetails.primaryPanel = (Panel)sender;
            }
            else
            {
                return;
            }

            // If a pair is on screen it is drawn again at its old position to remove it, then the
            // new pair is drawn and the flag set.
            if (this.enableCrosshairs.Checked == true)
            {
                if (this.crossHairDetails.crossHairsDrawn == true)
                    this.drawCrossHairs(crossHairDetails);
                this.crossHairDetails.X = e.X;
                this.crossHairDetails.Y = e.Y;
                this.drawCrossHairs(crossHairDetails);
                this.crossHairDetails.crossHairsDrawn = true;
            }
        }

        public void pricePanel_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pans horizontally by the raw wheel delta, commonly 120 per notch, then clamps and
        /// redraws. Here the lower clamp runs last, so with few prices the offset ends at -40
        /// rather than at the upper bound as in MouseMove.
        /// </summary>
        public void pricePanel_MouseScroll(object sender, MouseEventArgs e)
        {
            this.currentChart.pricePanelBaseX += e.Delta;
            if (this.currentChart.pricePanelBaseX > ((this.currentChart.indexScale * this.m_priceData.numPrices) - 80))
            {
                this.currentChart.pricePanelBaseX = (this.currentChart.indexScale * this.m_priceData.numPrices) - 80;
            }
            if (this.currentChart.pricePanelBaseX < -40)
            {
                this.currentChart.pricePanelBaseX = -40;
            }
            this.drawChart();
        }

        /// <summary>
        /// Handles clicks on this panel only. In drawMode it places the chosen tool; otherwise the
        /// first matching case wins: finish a pending trend line, finish a pending Fibonacci,
        /// toggle the hovered trend line, toggle the hovered Fibonacci, else start a pan.
        /// </summary>
        public void pricePanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == this)
            {
                this.Focus();

                if (this.drawMode)
                {
                    //Stop Draw Mode and reset to normal mouse events
                    this.drawMode = false;
                    this.Cursor = Cursors.Cross;
                    this.Parent.Cursor = Cursors.Arrow;

                    // Trend line: the click becomes the start point and the line stays unfinished
                    // until the next click on this panel.
                    if (this.dragCommand == 0)
                    {
                        this.trendLine.X1 = e.X;
                        this.trendLine.Y1 = e.Y;
                        this.trendLine.complete = false;
                    }
                    else if (this.dragCommand == 1)
                    {
                        // Highlight: a 100 by 100 px box anchored at the clicked date and price,
                        // stored and drawn at once.
                        int size = 100; // Pixels
                        DateTime date = TTDraw.convertMouseXToDate(e.X, this.m_priceData, this.currentChart);
                        float price = TTDraw.convertMouseYToPrice(e.Y, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                        Highlight h = new Highlight();
                        h.pointDate = date;
                        h.pointPrice = price;
                        h.Height = size;
                        h.Width = size;
                        this.currentChart.addHighlight(h);
                        this.drawChart();
                    }
                    else if (this.dragCommand == 2)
                    {
                        // Horizontal Fibonacci: the click fixes the from point; MouseMove
                        // rubber-bands the levels and the next click finishes it.
                        this.fibonacci.X1 = e.X;
                        this.fibonacci.Y1 = e.Y;
                        this.fibonacci.fromDate = TTDraw.convertMouseXToDate(fibonacci.X1, this.m_priceData, this.currentChart);
                        this.fibonacci.fromPrice = TTDraw.convertMouseYToPrice(fibonacci.Y1, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                        this.fibonacci.horizontal = true;
                        this.fibonacci.complete = false;

                    }
                    else if (this.dragCommand == 3)
                    {
                        // Fibonacci from the top of the plot: the start is the clicked X with the
                        // price at y = 0. With no trend line pending, the recursive call runs with
                        // drawMode already off and the Fibonacci unfinished, so the branch below
                        // finishes it at once, spanning to the right edge.
                        this.fibonacci.X1 = e.X;
                        this.fibonacci.Y1 = 0;
                        this.fibonacci.fromDate = TTDraw.convertMouseXToDate(fibonacci.X1, this.m_priceData, this.currentChart);
                        this.fibonacci.fromPrice = TTDraw.convertMouseYToPrice(0, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                        this.fibonacci.horizontal = false;
                        this.fibonacci.complete = false;

                        pricePanel_MouseDown(sender, e);
                    }
                    else if (this.dragCommand == 4)
                    {
                        // Marker: placed at the clicked date and price in the current draw colour.
                        DateTime date = TTDraw.convertMouseXToDate(e.X, this.m_priceData, this.currentChart);
                        float price = TTDraw.convertMouseYToPrice(e.Y, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                        Marker m = new Marker();
                        m.pointDate = date;
                        m.pointPrice = price;
                        m.markerColor = this.drawColor.ToArgb();
                        this.currentChart.addMarker(m);
                        this.drawChart();
                    }
                }
                else if (!trendLine.complete)
                {
                    // Finishing a trend line: the rubber band is drawn once more with the colour
                    // it was drawn in, which erases it; the new colour is set only after. The
                    // pixel ends are then stored as dates and prices so the line follows later
                    // pans.
                    ControlPaint.DrawReversibleLine(
                        this.PointToScreen(new Point(trendLine.X1, trendLine.Y1)),
                        this.PointToScreen(new Point(trendLine.X2, trendLine.Y2)),
                        Color.FromArgb(trendLine.lineColor));
                    trendLine.X2 = e.X;
                    trendLine.Y2 = e.Y;
                    trendLine.lineColor = this.drawColor.ToArgb();
                    trendLine.complete = true;

                    trendLine.fromDate = TTDraw.convertMouseXToDate(trendLine.X1, this.m_priceData, this.currentChart);
                    trendLine.toDate = TTDraw.convertMouseXToDate(trendLine.X2, this.m_priceData, this.currentChart);

                    trendLine.fromPrice = TTDraw.convertMouseYToPrice(
                        trendLine.Y1,
                        this.m_priceData,
                        this.Height - this.dateBorder,
                        this.currentChart);
                    trendLine.toPrice = TTDraw.convertMouseYToPrice(
                        trendLine.Y2,
                        this.m_priceData,
                        this.Height - this.dateBorder,
                        this.currentChart);
                    this.currentChart.addTrendLine(trendLine);

                    // Zeroed ends mark that no rubber band is on screen, which MouseMove checks
                    // before erasing.
                    this.trendLine.X1 = 0;
                    this.trendLine.X2 = 0;
                    this.trendLine.Y1 = 0;
                    this.trendLine.Y2 = 0;

                    this.drawChart();
                }
                else if (!this.fibonacci.complete)
                {
                    // Erases the on-screen levels first; for a non-horizontal Fibonacci this draws
                    // nothing, as drawFibonacciReversable only draws horizontal ones.
                    this.drawFibonacciReversable(
                        fibonacci,
                        this.CreateGraphics(),
                        this.Width,
                        this.Height - this.dateBorder,
                        this.currentChart,
                        this.m_priceData);
                    if (this.fibonacci.horizontal)
                    {
                        this.fibonacci.X2 = e.X;
                        this.fibonacci.Y2 = e.Y;
                    }
                    else
                    {
                        // A non-horizontal Fibonacci ends at the right edge, 8 px above the date
                        // strip.
                        this.fibonacci.X2 = this.Width;
                        this.fibonacci.Y2 = (this.Height - this.dateBorder) - 8;
                    }

                    this.fibonacci.lineColor = this.drawColor.ToArgb();
                    this.fibonacci.complete = true;

                    // X ends are swapped so X1 is left of X2, but Y ends are not, so after a swap
                    // the from date is the left end while the from price still comes from the
                    // first click.
                    if (this.fibonacci.X1 > this.fibonacci.X2)
                    {
                        int X = this.fibonacci.X1;
                        fibonacci.X1 = fibonacci.X2;
                        fibonacci.X2 = X;
                    }

                    this.fibonacci.fromDate = TTDraw.convertMouseXToDate(fibonacci.X1, this.m_priceData, this.currentChart);
                    this.fibonacci.toDate = TTDraw.convertMouseXToDate(fibonacci.X2, this.m_priceData, this.currentChart);
                    this.fibonacci.fromPrice = TTDraw.convertMouseYToPrice(
                        fibonacci.Y1,
                        this.m_priceData,
                        this.Height - this.dateBorder,
                        this.currentChart);
                    this.fibonacci.toPrice = TTDraw.convertMouseYToPrice(
                        fibonacci.Y2,
                        this.m_priceData,
                        this.Height - this.dateBorder,
                        this.currentChart);
                    this.currentChart.addFibonacci(fibonacci);

                    // Pixel ends are zeroed for the same reason as for trend lines.
                    this.fibonacci.X1 = 0;
                    this.fibonacci.X2 = 0;
                    this.fibonacci.Y1 = 0;
                    this.fibonacci.Y2 = 0;

                    this.drawChart();
                }
                else if (this.trendHoverIndex != -1)
                {
                    // Clicking a selected item deselects it; clicking another clears every trend
                    // line and Fibonacci selection first, so this path leaves one item selected. A
                    // hovered trend line takes precedence over a hovered Fibonacci.
                    if (this.currentChart.trendLines[this.trendHoverIndex].selected == true)
                    {
                        this.currentChart.trendLines[this.trendHoverIndex].selected = false;
                    }
                    else
                    {
                        for (int i = 0; i < this.currentChart.trendLines.Length; i++)
                        {
                            this.currentChart.trendLines[i].selected = false;
                        }
                        for (int i = 0; i < this.currentChart.fibonaccis.Length; i++)
                        {
                            this.currentChart.fibonaccis[i].selected = false;
                        }

                        this.currentChart.trendLines[this.trendHoverIndex].selected = true;
                    }
                    this.drawChart();
                }
                else if (this.fibonacciHoverIndex != -1)
                {
                    if (this.currentChart.fibonaccis[this.fibonacciHoverIndex].selected == true)
                    {
                        this.currentChart.fibonaccis[this.fibonacciHoverIndex].selected = false;
                    }
                    else
                    {
                        for (int i = 0; i < this.currentChart.trendLines.Length; i++)
                        {
                            this.currentChart.trendLines[i].selected = false;
                        }
                        for (int i = 0; i < this.currentChart.fibonaccis.Length; i++)
                        {
                            this.currentChart.fibonaccis[i].selected = false;
                        }

                        this.currentChart.fibonaccis[this.fibonacciHoverIndex].selected = true;
                    }
                    this.drawChart();
                }
                else
                {
                    // Clicking empty chart starts a pan from this point; MouseUp on any of the
                    // shared panels ends it.
                    this.lastScrollMouseX = e.X;
                    this.lastScrollMouseY = e.Y;
                    this.panelDrag = true;
                }

            }
        }

        /// <summary>
        /// Works out the label step for the horizontal gridlines and draws them, using the visible
        /// range or the whole series as useDynamicPriceRange chooses.
        /// </summary>
        public void paintPriceAxisLines(Graphics g, int maxHeight, int maxWidth, PriceData priceData)
        {
            float seriesRange = priceData.maxHigh - priceData.minLow;
            float visibleRange = priceData.m_lastRangeMax - priceData.m_lastRangeMin;
            int centsInterval;
            if (this.currentChart.useDynamicPriceRange == true)
            {
                // A gridline is placed about every 25 px. The interval is in cents: range *
                // 100 / (height / 25). For example, a 10.00 range over 250 px gives 100 cents. A
                // plot height under 25 px divides by zero, giving an infinite float whose int cast
                // is undefined.
                centsInterval = (int)((visibleRange * 100f) / (maxHeight / 25));
                this.drawPriceAxisLines(g, maxHeight, maxWidth, priceData, centsInterval);
            }
            else
            {
                centsInterval = (int)((seriesRange * 100f) / (maxHeight / 25));
                this.drawPriceAxisLines(g, maxHeight, maxWidth, priceData, centsInterval);
            }
        }

        /// <summary>
        /// Uses the same interval formula and inputs as paintPriceAxisLines, so the labels on the
        /// axis column line up with the gridlines in the plot.
        /// </summary>
        public void paintPriceAxis(Graphics axisg, int maxHeight, int maxWidth, PriceData priceData)
        {
            float seriesRange = priceData.maxHigh - priceData.minLow;
            float visibleRange = priceData.m_lastRangeMax - priceData.m_lastRangeMin;
            int centsInterval;
            if (this.currentChart.useDynamicPriceRange == true)
            {
                // Example: a range of 3.60 over 240 px gives 360 / 9 = 40 cents between labels,
                // the integer division 240 / 25 = 9 rounding the slot count down.
                centsInterval = (int)((visibleRange * 100f) / (maxHeight / 25));
                this.drawPriceAxis(axisg, maxHeight, maxWidth, priceData, centsInterval);
            }
            else
            {
                centsInterval = (int)((seriesRange * 100f) / (maxHeight / 25));
                this.drawPriceAxis(axisg, maxHeight, maxWidth, priceData, centsInterval);
            }
        }

        /// <summary>
        /// Repaints the axis column from the cached image on its own Paint event, using the event's
        /// Graphics.
        /// </summary>
        public void priceAxisPanel_Paint(object sender, PaintEventArgs e)
        {
            if (this.pricePanelAxisImage != null)
                e.Graphics.DrawImage(this.pricePanelAxisImage, 0, 0);
        }

        /// <summary>
        /// Any MouseUp on this panel or an indicator panel ends a pan.
        /// </summary>
        public void pricePanel_MouseUp(object sender, MouseEventArgs e)
        {
            this.panelDrag = false;
        }

        /// <summary>
        /// Places a tool dropped onto the chart, converting the drop point from screen to client
        /// pixels. Codes 0 to 2 act like the first three drawMode placements; other codes do
        /// nothing.
        /// </summary>
        public void pricePanel_DragDrop(object sender, DragEventArgs e)
        {
            if (this.dragCommand == 0)
            {
                this.trendLine.X1 = base.PointToClient(new Point(e.X, e.Y)).X;
                this.trendLine.Y1 = base.PointToClient(new Point(e.X, e.Y)).Y;
                this.trendLine.complete = false;
            }
            else if (this.dragCommand == 1)
            {
                int size = 100; // Pixels
                DateTime date = TTDraw.convertMouseXToDate(base.PointToClient(new Point(e.X, e.Y)).X, this.m_priceData, this.currentChart);
                float price = TTDraw.convertMouseYToPrice(base.PointToClient(new Point(e.X, e.Y)).Y, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                Highlight h = new Highlight();
                h.pointDate = date;
                h.pointPrice = price;
                h.Height = size;
                h.Width = size;
                this.currentChart.addHighlight(h);
                this.drawChart();
            }
            else if (this.dragCommand == 2)
            {
                this.fibonacci.X1 = base.PointToClient(new Point(e.X, e.Y)).X;
                this.fibonacci.Y1 = base.PointToClient(new Point(e.X, e.Y)).Y;
                this.fibonacci.fromDate = TTDraw.convertMouseXToDate(fibonacci.X1, this.m_priceData, this.currentChart);
                this.fibonacci.fromPrice = TTDraw.convertMouseYToPrice(fibonacci.Y1, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
                this.fibonacci.horizontal = true;
                this.fibonacci.complete = false;
            }
        }

        /// <summary>
        /// Accepts any dragged data as a copy so the drop reaches pricePanel_DragDrop.
        /// </summary>
        public void pricePanel_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Erases visible crosshairs when the cursor leaves by drawing them once more, so no lines
        /// remain on screen.
        /// </summary>
        public void pricePanel_MouseLeave(object sender, EventArgs e)
        {
            if (this.crossHairDetails.crossHairsDrawn == true)
            {
                this.drawCrossHairs(this.crossHairDetails);
                this.crossHairDetails.crossHairsDrawn = false;
            }
        }

        /// <summary>
        /// Writes price labels down the axis image every centsInterval cents from the low to the
        /// high of the range, shifted by the vertical pan. Labels get two decimals, with a comma
        /// separator when homeCountry is Italy.
        /// </summary>
        public void drawPriceAxis( Graphics ga, int axisHeight, int axisWidth, PriceData priceData, int centsInterval)
        {
            // A 0 interval, which a range under a few cents can give, is raised to 1 so the loop
            // moves forward.
            if (centsInterval == 0) centsInterval = 1;

            Pen p = new Pen(Color.LightGray);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            p.Width = 1.0f;

            Font ff = new Font("Arial", 10, GraphicsUnit.Pixel);
            StringFormat drawFormat = new StringFormat();
            SolidBrush drawBrush = new SolidBrush(Color.Black);

            float maxHigh, minLow;

            if (currentChart.useDynamicPriceRange)
            {
                maxHigh = priceData.m_lastRangeMax;
                minLow = priceData.m_lastRangeMin;
            }
            else
            {
                maxHigh = priceData.maxHigh;
                minLow = priceData.minLow;
            }

            float range = maxHigh - minLow;
            // Vertical pan turned into price: priceToOffset is pixels per cent, so yOffset pixels
            // become yOffset / priceToOffset cents, then divided by 100. Example: range 10 over
            // 250 px gives 0.25 px per cent; pricePanelBaseY -50 gives yOffset 50, 200 cents, so
            // labels read 2.00 higher.
            int yOffset = this.currentChart.pricePanelBaseY * -1;
            float priceInterval = 0.01f;
            // With a zero range this ratio is infinite and the shift works out to 0.
            float priceToOffset = priceInterval / range * (float)axisHeight;
            float priceDrawOffset = 0;

            if (yOffset != 0)
            {
                priceDrawOffset = (float)yOffset / priceToOffset;
                priceDrawOffset /= (float)100;
            }

            maxHigh += priceDrawOffset;
            minLow += priceDrawOffset;

            // Convert.ToInt32 rounds the bounds to whole cents, halves to even. Example: 10.00 to
            // 20.00 with a 100 cent step gives 11 labels.
            for (int i = Convert.ToInt32((minLow) * 100); i <= Convert.ToInt32((maxHigh) * 100); i += centsInterval)
            {
                // The float is formatted in the current culture; the separator looked for is a
                // comma only when homeCountry is Italy.
                string y = Convert.ToString((float)i / (float)100);

                char decimals = '.';
                if (m_masterConfig.homeCountry == "Italy") decimals = ',';                  

                // Pads to two decimals: 12 becomes 12.00 and 12.5 becomes 12.50; longer fractions
                // are left as they are.
                int dotIndex = y.IndexOf(decimals);
                if (dotIndex == -1)
                {
                    y += decimals + "00";
                }
                else if (dotIndex == y.Length - 2)
                {
                    y += "0";
                }
                // Labels map linearly from minLow at the bottom to maxHigh at the top. Example:
                // minLow 10, range 10, height 250, label 12.50 gives 250 - 62 = 188, as 62.5
                // rounds to even. A zero range puts every label at the bottom.
                int yk = axisHeight;
                if (range != 0)
                    yk = axisHeight - Convert.ToInt32((((float)i / (float)100) - minLow) / range * axisHeight);

                // The text is raised 6 px so the 10 px font sits roughly centred on its level.
                ga.DrawString(y, ff, drawBrush, 0, yk - 5 - 1, drawFormat);
            }
        }

        /// <summary>
        /// Draws a dashed light grey line across the plot at each label level, with the same range,
        /// pan shift and rounding as drawPriceAxis, so each line meets its label.
        /// </summary>
        public void drawPriceAxisLines(Graphics gp, int priceHeight, int priceWidth, PriceData priceData, int centsInterval)
        {
            // Same guard as drawPriceAxis against a zero step.
            if (centsInterval == 0) centsInterval = 1;

            Pen p = new Pen(Color.LightGray);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            p.Width = 1.0f;

            Font ff = new Font("Arial", 10, GraphicsUnit.Pixel);
            StringFormat drawFormat = new StringFormat();
            SolidBrush drawBrush = new SolidBrush(Color.Black);

            float maxHigh, minLow;

            if (currentChart.useDynamicPriceRange == true)
            {
                maxHigh = priceData.m_lastRangeMax;
                minLow = priceData.m_lastRangeMin;
            }
            else
            {
                maxHigh = priceData.maxHigh;
                minLow = priceData.minLow;
            }

            float range = maxHigh - minLow;
            int yOffset = this.currentChart.pricePanelBaseY * -1;
            float priceInterval = 0.01f;
            float priceToOffset = priceInterval / range * (float)priceHeight;
            float priceDrawOffset = 0;

            if (yOffset != 0)
            {
                priceDrawOffset = (float)yOffset / priceToOffset;
                priceDrawOffset /= (float)100;
            }

            maxHigh += priceDrawOffset;
            minLow += priceDrawOffset;

            for (int i = Convert.ToInt32((minLow) * 100); i <= Convert.ToInt32((maxHigh) * 100); i += centsInterval)
            {
                string y = Convert.ToString((float)i / (float)100);

                int dotIndex = y.IndexOf(".");
                if (dotIndex == -1)
                {
                    y += ".00";
                }
                else if (dotIndex == y.Length - 2)
                {
                    y += "0";
                }
                // Same mapping as drawPriceAxis, so line and label positions agree for equal
                // heights.
                int yk = priceHeight;
                if (range != 0)
                {
                    yk = priceHeight - Convert.ToInt32((((float)i / (float)100) - minLow) / range * priceHeight);
                }

                gp.DrawLine(p, 0, yk, priceWidth, yk);
            }
        }

        private void enableCrosshairs_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Labels dates along the bottom strip with vertical gridlines, about 75 px apart, or 110
        /// px in intraday mode, which adds times. Past the last bar it continues with projected
        /// calendar dates when there is room. drawChart calls it only when there are bars.
        /// </summary>
        public void drawDateAxis(Graphics g, int maxHeight, int maxWidth, PriceData priceData)
        {
            Pen p = new Pen(Color.LightGray);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            p.Width = 1.0f;

            Font ff = new Font("Arial", 10, GraphicsUnit.Pixel);
            StringFormat drawFormat = new StringFormat();
            SolidBrush drawBrush = new SolidBrush(Color.Black);

            //Pixel spacing between date labels, wider when times are shown
            int indexIncrement = 75;
            if (this.m_masterConfig.useIntraday) indexIncrement += 35;
            // Label slots that fit the visible pixel span, at least 1; a visible span of 600 px
            // gives 8 slots.
            int dates = (priceData.m_indexPlot[priceData.m_lastVisibleIndex] - priceData.m_indexPlot[priceData.m_firstVisibleIndex]) / indexIncrement;
            if (dates == 0) dates = 1;

            // Bars per label step. Example: 100 visible bars in 8 slots gives 100 / 8 + 1 = 13;
            // with fewer bars than slots, such as 5, the step is 5.
            int numPricesVisible = priceData.m_lastVisibleIndex - priceData.m_firstVisibleIndex;
            int dayIncrement = 0;
            if (numPricesVisible < dates)
            {
                dayIncrement = numPricesVisible;
            }
            else
            {
                dayIncrement = ((numPricesVisible / dates)) + 1;
            }


            // A step of 0, which one visible bar gives, would stall the loop, so it becomes 1.
            if (dayIncrement == 0) dayIncrement = 1;

            int j = 0;
            // Steps through every bar from index 0, not only the visible ones, drawing only those
            // whose label starts inside the panel (x - 20 above 0 and x below maxWidth).
            while (j < priceData.numPrices)
            {
                if (priceData.m_indexPlot[j] - 20 > 0 && priceData.m_indexPlot[j] < maxWidth)
                {
                    string dateToPrint = new DateTime(priceData.m_date[j]).ToShortDateString();
                    if (this.m_masterConfig.useIntraday)
                    {
                        dateToPrint += " " + new DateTime(priceData.m_date[j]).ToShortTimeString();
                    }
                    g.DrawString(dateToPrint, ff, drawBrush, priceData.m_indexPlot[j] - 20, maxHeight, drawFormat);

                    // Draw Vertical Grid Line
                    g.DrawLine(p, priceData.m_indexPlot[j], 0, priceData.m_indexPlot[j], maxHeight);
                }

                j += dayIncrement;
            }

            // xoff undoes the horizontal pan for the room test below.
            int xoff = this.currentChart.pricePanelBaseX * -1;

            // Projected dates: when one more step past the last bar still fits, labels continue
            // every dayIncrement calendar days after the last date. Example: last bar at 500,
            // indexScale 5, step 13, no pan, width 744: offsetPosition 475, room for 53 steps, so
            // lines for j = 13, 26, 39 and 52 fall at x 540, 605, 670 and 735.
            if (priceData.numPrices > 0 && priceData.m_indexPlot[priceData.numPrices - 1] + xoff + (dayIncrement * currentChart.indexScale) < maxWidth)
            {
                int offsetPosition = priceData.m_indexPlot[priceData.numPrices - 1] - (currentChart.indexScale * dayIncrement) + 40;
                int widthOfSpace = maxWidth - offsetPosition;
                int datesOfSpace = widthOfSpace / currentChart.indexScale;

                DateTime lastDate = new DateTime(priceData.m_date[priceData.numPrices - 1]);

                for (j = dayIncrement; j < datesOfSpace; j += dayIncrement)
                {
                    g.DrawString(lastDate.AddDays(j).ToShortDateString(), ff, drawBrush,
                        offsetPosition + (j * currentChart.indexScale) - 20, maxHeight, drawFormat);
                    // These projected gridlines stop dateBorder pixels higher than the ones for
                    // real bars.
                    g.DrawLine(p,
                        offsetPosition + (j * currentChart.indexScale),
                        0,
                        offsetPosition + (j * currentChart.indexScale),
                        maxHeight - this.dateBorder);
                }
            }
        }

        /// <summary>
        /// Marks one purchase at its date and price in the cached price image as a 10 px wide
        /// triangle or square, outlined in black and filled in the chosen colour.
        /// </summary>
        private void drawOperation(float price, DateTime operationDate)
        {
            // Drawn into pricePanelImage, so the marks are copied to the screen with the chart.
            Graphics g = Graphics.FromImage(this.pricePanelImage);
            Pen myGreenPen = new Pen(Color.Green);
            myGreenPen.Width = 1;

            Pen myRedPen = new Pen(Color.Red);
            myRedPen.Width = 1;

            Pen myBluePen = new Pen(Color.Blue);
            myBluePen.Width = 1;

            Pen drawPen;
            Point[] points;
            int size = 5;
            // Converted with the same plot height and pan as the bars, so the mark lands on the
            // chart.
            int yp = TTDraw.convertPriceToMouseY(price, this.m_priceData, this.Height - this.dateBorder, this.currentChart);
            int xp = TTDraw.convertDateTimeToMouseX(operationDate, this.m_priceData, this.currentChart);

            // Purchases are compared with the latest close. Above it gives a red downward
            // triangle, below a green upward triangle, equal a blue square. This needs at least
            // one bar.
            if (price > m_priceData.m_close[m_priceData.numPrices - 1])
            {
                // Points (xp-5, yp), (xp+5, yp), (xp, yp+5): the flat edge sits on the price level
                // with the tip below.
                drawPen = myRedPen;
                points = new Point[3];
                points[0].X = xp - size;
                points[0].Y = yp;
                points[1].X = xp + size;
                points[1].Y = yp;
                points[2].X = xp;
                points[2].Y = yp + size;
            }
            else if (price < m_priceData.m_close[m_priceData.numPrices - 1])
            {
                // Mirror of the red case, with the tip 5 px above the price level.
                drawPen = myGreenPen;
                points = new Point[3];
                points[0].X = xp - size;
                points[0].Y = yp;
                points[1].X = xp + size;
                points[1].Y = yp;
                points[2].X = xp;
                points[2].Y = yp - size;
            }
            else
            {
                // A 10 px square centred on the point.
                drawPen = myBluePen;
                points = new Point[4];
                points[0].X = xp - size;
                points[0].Y = yp - size;
                points[1].X = xp - size;
                points[1].Y = yp + size;
                points[2].X = xp + size;
                points[2].Y = yp + size;
                points[3].X = xp + size;
                points[3].Y = yp - size;
            }

            SolidBrush myBrush = new SolidBrush(drawPen.Color);
            g.DrawPolygon(new Pen(Color.Black), points);
            g.FillPolygon(myBrush, points);
        }

        /// <summary>
        /// Draws the five levels of a horizontal Fibonacci as reversible screen lines from its
        /// stored dates and prices, so calling it twice with the same values leaves the screen as
        /// it was. Non-horizontal ones draw nothing here.
        /// </summary>
        public void drawFibonacciReversable(Fibonacci fibonacciToDraw, Graphics g, int maxWidth, int maxHeight, SavedChart currentChart, PriceData priceData)
        {
            Pen myPen = new Pen(Color.FromArgb(fibonacciToDraw.lineColor));

            int fromX = TTDraw.convertDateTimeToMouseX(fibonacciToDraw.fromDate, priceData, currentChart);
            int fromY = TTDraw.convertPriceToMouseY(fibonacciToDraw.fromPrice, priceData, maxHeight, currentChart);
            int toX = TTDraw.convertDateTimeToMouseX(fibonacciToDraw.toDate, priceData, currentChart);
            int toY = TTDraw.convertPriceToMouseY(fibonacciToDraw.toPrice, priceData, maxHeight, currentChart);

            // Levels as percentages of the vertical span, measured from the from point toward the
            // to point.
            double[] fibRow = { 100, 61.8, 50, 38.2, 0 };

            if (fibonacciToDraw.horizontal)
            {
                // Example: fromY 200 and toY 100 give vRange -100, and the levels land at y 100,
                // 139, 150, 162 and 200, each offset truncated toward zero.
                int vRange = (-1 * (fromY - toY));
                int yStart = fromY;
                for (int i = 0; i < fibRow.Length; i++)
                {
                    int vGuide = (int)(((float)vRange) * fibRow[i] / 100.0f);
                    // A to end within 5 px of the right edge or past it is pulled back to Width -
                    // 5 while the from end is on screen, and a from end left of the panel is
                    // pulled to 0 while the to end is right of it.
                    if ((fromX < this.Width) &&
                        (toX >= (this.Width - 5)))
                    {
                        toX = this.Width - 5;
                    }
                    if ((fromX < 0) && 
                        (toX > 0))
                    {
                        fromX = 0;
                    }
                    // A level is drawn only when the span is non-zero and both ends and its y lie
                    // inside the plot area above the date strip.
                    if ((vRange != 0) &&
                        (toX >= 0) &&
                        (toX <= this.Width) &&
                        ((yStart + vGuide) >= 0) &&
                        ((yStart + vGuide) <= (this.Height - this.dateBorder)) &&
                        (fromX >= 0) &&
                        (fromX <= this.Width))
                    {
                        ControlPaint.DrawReversibleLine(this.PointToScreen(new Point(fromX, (yStart + vGuide))), this.PointToScreen(new Point(toX, (yStart + vGuide))), Color.FromArgb(fibonacciToDraw.lineColor));
                    }
                }
            }
        }

        /// <summary>
        /// Crosshair state shared by the mouse handlers: the last drawn position in primaryPanel's
        /// client pixels and whether those reversible lines are on screen now.
        /// </summary>
        public class CrossHairDetails
        {
            public bool crossHairsDrawn = false;
            public int X;
            public int Y;
            public Panel primaryPanel;
        }
    }
}
