namespace GALVEFEN
{
	using System;
	using System.IO;
	using System.Xml.Serialization;
	using System.Data;
	using System.Windows;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using TD.SandBar;
	

	public partial class Form1 : System.Windows.Forms.Form
	{

		private void portfolioMenuBarItem_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{

			// The menu is rebuilt on every popup. Clearing it first stops items from piling up
			// each time it opens.
			portfolioMenuBarItem.MenuItems.Clear();
			// When watchMembers reads "Detail", only Add Holding is offered. Any other text is
			// used as the holding's name in the Buy, Sell, Edit and Delete labels.
			if(watchMembers.Text=="Detail")
			{
				TD.SandBar.MenuButtonItem addMemberButtonItem = new TD.SandBar.MenuButtonItem("Add Holding", new System.EventHandler(this.addMember_Click));
				portfolioMenuBarItem.MenuItems.Add(addMemberButtonItem);
  			}else{
				TD.SandBar.MenuButtonItem buyButton = new TD.SandBar.MenuButtonItem("Buy "+ this.watchMembers.Text, new EventHandler(this.buttonBuy_Click));
				portfolioMenuBarItem.MenuItems.Add(buyButton);

				TD.SandBar.MenuButtonItem sellButton = new TD.SandBar.MenuButtonItem("Sell "+ this.watchMembers.Text, new EventHandler(this.buttonSell_Click));
				portfolioMenuBarItem.MenuItems.Add(sellButton);					

				TD.SandBar.MenuButtonItem editButton = new TD.SandBar.MenuButtonItem("Edit "+ this.watchMembers.Text, new EventHandler(this.editButton_Click));
				portfolioMenuBarItem.MenuItems.Add(editButton);

				TD.SandBar.MenuButtonItem deleteButton = new TD.SandBar.MenuButtonItem("Delete "+ watchMembers.Text, new EventHandler(this.deleteButton_Click));
				portfolioMenuBarItem.MenuItems.Add(deleteButton);

				TD.SandBar.MenuButtonItem dividendButton = new TD.SandBar.MenuButtonItem("Add Dividend", new EventHandler(this.addDividend_Click));
				portfolioMenuBarItem.MenuItems.Add(dividendButton);
				
			}

		}

		private void mediaPlayer_Activate(object sender, System.EventArgs e)
		{
			masterConfig.theme = "Office2003MediaPlayer";
			loadTheme();
		}

		private void tickerMenuButtonItem_Activate(object sender, System.EventArgs e)
		{
			try{
				// The ticker window is created once and reused on later activations.
				if(m_ticker == null){
					m_ticker =new nticker.ticker();
				}
				// Updates are switched on before the window is shown. Any failure while creating
				// or showing it ends in a message box rather than an exception.
				m_ticker.bReadyForUpdates = true;
				m_ticker.Show();
			}
			catch(Exception){
				MessageBox.Show("An error occured while displaying ticker");
			}
		}

		/// <summary>
		/// Will produce a daily profile
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dailyProfile_Activate(object sender, System.EventArgs e)
		{
			DailyProfile dailyProfile;
			ArrayList segmentArray = new ArrayList();
			DateTime lastDate = new DateTime(1970,01,01);

			for(int i=0; i < pricePanel.m_priceData.numPrices; i++){
				// m_date holds ticks. A new profile starts only when a bar's date is later than
				// the last one seen, so bars are expected in ascending time order. Bars dated on
				// or before the 1970 seed are ignored.
				if(new DateTime(pricePanel.m_priceData.m_date[i]).Date > lastDate.Date){
					lastDate = new DateTime(pricePanel.m_priceData.m_date[i]).Date;
					dailyProfile = new DailyProfile(lastDate.Date);
					// Each profile is handed the full price series, not only the bars of its own
					// day.
					dailyProfile.analyseSegments(pricePanel.m_priceData);
					segmentArray.Add(dailyProfile);
				}
			}
			// FileMode.Create overwrites any earlier export at this fixed path. FileShare.None
			// makes the open fail while another program holds the file.
			FileStream logoutStream = File.Open("C:\\DailyProfile.txt", FileMode.Create, FileAccess.Write, FileShare.None);
			StreamWriter fileWriter = new StreamWriter(logoutStream);

			// Put the headings in first
			fileWriter.Write("Date,Name, Start Time, Open, Close, High, Low, Range, Number of Lows, Number of Highs\r\n");
			for(int i=0; i < segmentArray.Count; i++){

				// Write out the segments
				for(int j=0; j < ((DailyProfile)segmentArray[i]).profileSegments.Count; j++){
					fileWriter.Write(((DailyProfile)segmentArray[i]).segmentDate.ToShortDateString());	
					
					DailyProfile.DailySegment daySeg =(DailyProfile.DailySegment)((DailyProfile)segmentArray[i]).profileSegments[j];
					fileWriter.Write(","+daySeg.segmentName+
						","+daySeg.startTime.ToString()+
						","+Convert.ToString(daySeg.segmentOpen)+
						","+Convert.ToString(daySeg.segmentClose)+
						","+Convert.ToString(daySeg.segmentHigh)+
						","+Convert.ToString(daySeg.segmentLow)+
						","+Convert.ToString(daySeg.segmentRange)+
						","+Convert.ToString(daySeg.segmentLows)+
						","+Convert.ToString(daySeg.segmentHighs)+"\r\n");
				}
				
			}
			// The writer buffers its output. Flushing it before closing the FileStream is what
			// puts the last lines on disk, because closing the stream alone never empties the
			// writer's buffer.
			fileWriter.Flush();
			logoutStream.Close();
		}

		private void valueScrollLeft_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Both value scroll buttons forward to the shared scroll handlers.
			scrollLeft_MouseDown(sender, e);
		}

		private void valueScrollLeft_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			scrollLeft_MouseUp(sender, e);
		}

		private void valueScrollRight_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			scrollRight_MouseDown(sender, e);
		}

		private void valueScrollRight_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			scrollRight_MouseUp(sender, e);
		}

		/// <summary>
		/// Edit the selected dividend
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EditDividendButton_Click(object sender, System.EventArgs e)
		{
			// The grid must be bound to a DataSet that has a Dividends table. The row check keeps
			// the dialog from opening on an empty table.
			if(this.dividendsGrid.CurrentCell.RowNumber>=0 && ((DataSet)dividendsGrid.DataSource).Tables["Dividends"].Rows.Count > 0)
			{
				DividendForm editDividendForm = new DividendForm();
				// The dialog takes the index in the table of the row the grid shows, sorted or not.
				DataRow editRow = selectedDividend();
				editDividendForm.setDataGrid(dividendsGrid,editRow.Table.Rows.IndexOf(editRow));
				// Saving and refreshing run once the dialog closes, whatever it returned.
				editDividendForm.ShowDialog();

				// save changes to portfolio
				savePriceData(m_equity);

				// refresh the panel
				configurationPanel.Refresh();
			}
			else
			{
				MessageBox.Show("Please select an entry to edit");
			}
		}



		/// <summary>
		/// The dividend of the grid's current row. The row number counts the rows in the order the
		/// grid shows them, sorted or not, so the row is taken from the grid's own list.
		/// </summary>
		private DataRow selectedDividend()
		{
			return ((DataRowView)((CurrencyManager)dividendsGrid.BindingContext[dividendsGrid.DataSource, dividendsGrid.DataMember]).List[dividendsGrid.CurrentCell.RowNumber]).Row;
		}

		/// <summary>
		/// Will remove the selected dividend. Date must be viewed to identify which one it is to remove.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RemoveDividend_Click(object sender, System.EventArgs e)
		{

			DialogResult dr;

			if(this.dividendsGrid.CurrentCell.RowNumber>=0 && ((DataSet)dividendsGrid.DataSource).Tables["Dividends"].Rows.Count > 0)
			{
				// Ask did they really want to delete this?
				dr = MessageBox.Show("Are you sure you want to delete this entry?", "Delete Entry?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
				if (dr == DialogResult.Yes)
				{
					DataRow deleteRow = selectedDividend();
					((DataSet)dividendsGrid.DataSource).Tables["Dividends"].Rows.Remove(deleteRow);

					// save changes to portfolio
					savePriceData(m_equity);

					// reload adjustments
					this.loadEquityConfiguration(true);

					// refresh the panel
					configurationPanel.Refresh();
				}
			}
			else
			{
				MessageBox.Show("Please select an entry to delete");
			}

		}

		/// <summary>
		/// Fill the financial years and enable the controls for the selected report period
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ReportPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The year list and the dates start disabled on every change. Only Financial Year and
			// Calendar Year turn the list back on, and Date Range the dates.
			financialYears.Enabled = false;
			reportFromDate.Enabled = reportToDate.Enabled = false;
			financialYears.Items.Clear();
			// Ten entries, newest first: the current year, then the nine before it. Index 0
			// selects the current year.
			for(int i=0; i < 10; i++){
				financialYears.Items.Add(DateTime.Now.AddYears(-1*i).Year);
			}
			financialYears.SelectedIndex = 0;

			switch(ReportPeriod.Text){
				case "All Years":
					break;
				case "Financial Year":
					financialYears.Enabled = true;
					break;
				case "Calendar Year":
					financialYears.Enabled = true;
					break;
				case "Date Range":
					reportFromDate.Enabled = true;
					reportToDate.Enabled = true;
					break;
			}
		}

		/// <summary>
		/// Fill the portfolio financial years and enable the controls for the selected report period
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ReportPeriodPort_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same steps as ReportPeriod_SelectedIndexChanged, applied to the portfolio report
			// controls.
			financialYearsPort.Enabled = false;
			reportFromDatePort.Enabled = reportToDatePort.Enabled = false;
			financialYearsPort.Items.Clear();
			for(int i=0; i < 10; i++){
				financialYearsPort.Items.Add(DateTime.Now.AddYears(-1*i).Year);
			}
			financialYearsPort.SelectedIndex = 0;

			switch(ReportPeriodPort.Text){
				case "All Years":
					break;
				case "Financial Year":
					financialYearsPort.Enabled = true;
					break;
				case "Calendar Year":
					financialYearsPort.Enabled = true;
					break;
				case "Date Range":
					reportFromDatePort.Enabled = true;
					reportToDatePort.Enabled = true;
					break;
			}
		}
	}

	// This form is used to create the app's Help contents screen.
	public class HelpContents : System.Windows.Forms.Form {
		
		//Required designer variable.
		private System.ComponentModel.Container components = null;

		public HelpContents() {
			// Required for Windows Form Designer support.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Name = "HelpContents";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "HelpContents";
		}
	}

	/// <summary>
	/// A named holding
	/// </summary>
	public class Holding
	{
		public string name;

		public Holding(string holdingName)
		{
			name = holdingName;
		}
	}
	
	/// <summary>
	/// Text column whose cells can get their own brushes or font through SetCellFormat, which is
	/// raised on every paint while it has subscribers.
	/// </summary>
	public class FormattableTextBoxColumn : DataGridTextBoxColumn
	{
        private FormatCellEventHandler eventHandler;

        // The event that will fire whenever the column's value is
        // about to be drawn.
        public event FormatCellEventHandler SetCellFormat
        {
            add
            {
                // Adding and removing handlers happens under a lock on the column, so concurrent
                // subscriptions cannot overwrite each other's delegate.
                lock(this)
                {
                    eventHandler += value;
                }
            }
            remove
            {
                lock(this)
                {
                    eventHandler -= value;
                }
            }
        }

        // The constructor, which simply invokes the base class constructor.
        public FormattableTextBoxColumn() : base()
        {
		}

        // The overriden Paint method.
        protected override void Paint(Graphics g, Rectangle bounds,
            CurrencyManager source, int rowNum, Brush backBrush,
            Brush foreBrush, bool alignToRight)
        {
            // Declare, but don't instantiate, the event arguments.
            DataGridFormatCellEventArgs formatEventArgs = null;

            // Start off by assuming we will use the base class's Paint
            // method to render the cell.
            bool paintUsingBaseMethod = true;

            // If the event has been subscribed to, instantiate the event
            // arguments. For this simple example, all we are using the
            // arguments for is to store the cell's value. However, you can
            // also use these event arguments to access values of other cells.
            if (eventHandler != null)
            {
                // Retrieve the column's index relative to the other columns.
                int columnNum = this.DataGridTableStyle.GridColumnStyles.IndexOf(this);
                
                // Instantiate the event arguments.
                formatEventArgs = new DataGridFormatCellEventArgs(rowNum,
                    columnNum, GetColumnValueAtRow(source, rowNum));
                
                // Raise the event handlers
                eventHandler(this, formatEventArgs);

                // If the event was handled, process it.
                if (formatEventArgs.BackBrush != null)
                    backBrush = formatEventArgs.BackBrush;
                // Custom drawing happens only when a handler supplied a fore brush or a font. A
                // back brush alone is passed on to the base paint. Any piece left unset falls back
                // to the cell's brush or the grid's font.
                if (formatEventArgs.ForeBrush != null || formatEventArgs.TextFont != null)
                {
                    if (formatEventArgs.ForeBrush == null)
                        formatEventArgs.ForeBrush = foreBrush;
                    if (formatEventArgs.TextFont == null)
                        formatEventArgs.TextFont = this.DataGridTableStyle.DataGrid.Font;


                    // Paint the background.
                    g.FillRectangle(backBrush, bounds);

                    // Store the current clipping region.
                    Region clipRegion = g.Clip;

                    // Create a new clipping region for the text, so it
                    // doesn't draw outside the boundaries of its cell.
                    Rectangle r = new Rectangle(
                        bounds.X,
                        bounds.Y,
                        bounds.Width,
                        bounds.Height);
                    using (Region clip = new Region(r))
                    {
                        g.Clip = clip;

                        // Figure out how many characters will fit in the cell at
                        // a time; then get the corresponding substring from the
                        // full string.
                        int cellWidth = (int)Math.Ceiling(g.MeasureString(
                            "c", formatEventArgs.TextFont, 20,                        StringFormat.GenericTypographic).Width);
                        string fullString = GetColumnValueAtRow(source,
                            rowNum).ToString();
                        // Text is cut by character count, using the width of "c" as the width of
                        // every character. A 100-pixel cell with a 7-pixel "c" shows at most 14
                        // characters, whatever the real glyph widths are.
                        int viewableStringLength = Math.Min(fullString.Length,
                            bounds.Width / cellWidth);
                        try
                        {
                            // Paint the text inside the cell.
                            g.DrawString(
                                fullString.Substring(0, viewableStringLength),
                                formatEventArgs.TextFont, formatEventArgs.ForeBrush,
                                bounds.X, bounds.Y + 2);
                        }
                        catch(Exception exc)
                        {
                            // A drawing failure is only written to the console. The cell keeps the
                            // background that was already filled.
                            System.Console.WriteLine(exc.Message.ToString());
                        }
                        finally
                        {
                            // Restore the clipping region.
                            g.Clip = clipRegion;
                        }
                    }

                    // The event handled the situation, so it doesn't need to
                    // be painted using the base class's method.
                    paintUsingBaseMethod = false;

                }

                // The event was subscribed to, but did not handle the
                // situation; therefore, it should be painted using the
                // default base class method.
                if (!formatEventArgs.UseBaseClassDrawing)
                    paintUsingBaseMethod = false;

            }

            // If based on the result of the above tests the base class's
            // drawing method should be used, call the base class's
            // "paint" method.
            if (paintUsingBaseMethod)
            {
                // This also runs when a handler set only a back brush and left UseBaseClassDrawing
                // true. In that case the replaced back brush is the one passed in.
                base.Paint(g, bounds, source, rowNum,
                    backBrush, foreBrush, alignToRight);
            }

            // Dispose of the event arguments.
            if (formatEventArgs != null)
            {
                // Brushes and fonts are disposed only when the handler set the matching flag.
                // Unflagged objects stay with whoever owns them.
                if (formatEventArgs.BackBrushDispose)
                    formatEventArgs.BackBrush.Dispose();
                if (formatEventArgs.ForeBrushDispose)
                    formatEventArgs.ForeBrush.Dispose();
                if (formatEventArgs.TextFontDispose)
                    formatEventArgs.TextFont.Dispose();
            }

        }
        
    }

}
