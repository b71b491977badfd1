/*
 * Lets the user edit the ticker's preferences and stock list through a tabbed dialog that works on
 * the ticker passed to the constructor. The constructor has the ticker's preferences object fill
 * the private fields, then copies those fields into the controls and loads the list box. Text box,
 * check box and track bar handlers write back into the same fields. OK copies the fields to the
 * ticker and reloads it, while Save copies them and writes the XML file. Font, speed and stock
 * list edits reach the ticker's display at once, each bracketed by SuspendDisplay and
 * ResumeDisplay.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace nsettingsdlg
{
	/// <summary>
	/// Settings Dlg Box
	/// </summary>
	public class settingsdlg : System.Windows.Forms.Form
	{
		//private globals
		private double mOpacity;
		/// <summary>
		/// Holds the last integer parsed from QRefreshTimeTB, while mOpacity above holds a
		/// fraction, the box's percentage divided by 100.
		/// </summary>
		private int mRefreshTime;
		private System.Drawing.Font mFont;
		/// <summary>
		/// Set from mFont.Style whenever a font is applied.
		/// </summary>
		private System.Drawing.FontStyle mFontStyle;
		private bool mTopMost;
		/// <summary>
		/// Track bar value from 0 to 40, which is also pushed to the running display on each
		/// scroll.
		/// </summary>
		private int mDisplaySpeed;

		/// <summary>
		/// These fields are private, so any class outside this one, such as the preferences object
		/// handed this form, can reach them only through these public properties.
		/// </summary>
		public int SettingRefreshTime
		{
			get {return mRefreshTime;}
			set {mRefreshTime = value;}
		}

		public double SettingOpacity
		{
			get {return mOpacity;}
			set {mOpacity = value;}
		}

		public System.Drawing.Font SettingFont
		{
			get {return mFont;}
			set {mFont = value;}
		}

		public System.Drawing.FontStyle SettingFontStyle
		{
			get {return mFontStyle;}
			set {mFontStyle = value;}
		}

		public bool SettingsTopMost
		{
			get {return mTopMost;}
			set {mTopMost = value;}
		}

		public int DisplaySpeed
		{
			get {return mDisplaySpeed;}
			set {mDisplaySpeed = value;}
		}

		//connect back to stockticker
		private nticker.ticker t;
		/// <summary>
		/// All controls below are created, placed and wired to their handlers in
		/// InitializeComponent.
		/// </summary>
		private System.Windows.Forms.TabControl setingstab;
		private System.Windows.Forms.Button OKbutton;
		private System.Windows.Forms.Button Cancelbutton;
		private System.Windows.Forms.TabPage OptionsTab;
		private System.Windows.Forms.TabPage StockTab;
		private System.Windows.Forms.TextBox OpacityTextBox;
		private System.Windows.Forms.Label OpacityLabel;
		private System.Windows.Forms.Label Stock;
		private System.Windows.Forms.TextBox AddStock;
		private System.Windows.Forms.Button AddStockButton;
		private System.Windows.Forms.Label QuoteRefreshTimeLabel;
		private System.Windows.Forms.TextBox QRefreshTimeTB;
		private System.Windows.Forms.FontDialog DisplayFontDialog;
		private System.Windows.Forms.Button FontButton;
		private System.Windows.Forms.TabPage StockDetailTab;
		private System.Windows.Forms.Label DisplayFontLabel;
		private System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.Label TopMostLabel;
		private System.Windows.Forms.CheckBox TopMostCBox;
		private System.Windows.Forms.Label MiliSecLabel;
		private System.Windows.Forms.Label DsiplaySpeedlabel;
		private System.Windows.Forms.TrackBar DisplaySpeedTBar;
		private System.Windows.Forms.TextBox DisplaySpeedValTBox;
		private System.Windows.Forms.TextBox sdSym;
		private System.Windows.Forms.TextBox sdName;
		private System.Windows.Forms.TextBox sdPrice;
		private System.Windows.Forms.Label sdlPrice;
		private System.Windows.Forms.TextBox sdChange;
		private System.Windows.Forms.Label sdlChange;
		private System.Windows.Forms.TextBox sdOpen;
		private System.Windows.Forms.Label sdlOpen;
		private System.Windows.Forms.TextBox sdHigh;
		private System.Windows.Forms.Label sdlHigh;
		private System.Windows.Forms.TextBox sdLow;
		private System.Windows.Forms.Label sdlLow;
		private System.Windows.Forms.TextBox sdVol;
		private System.Windows.Forms.Label sdlVol;
		private System.Windows.Forms.TextBox sdPE;
		private System.Windows.Forms.Label sdlPE;
		private System.Windows.Forms.TextBox sdEarns;
		private System.Windows.Forms.Label sdlEarns;
		private System.Windows.Forms.TextBox sdAnnRange;
		private System.Windows.Forms.Label sdlAnnRange;
		private System.Windows.Forms.TextBox sdPctChange;
		private System.Windows.Forms.Label sdlPctChange;
		private System.Windows.Forms.TextBox sdPrevClose;
		private System.Windows.Forms.Label sdlPrevClose;
		private System.Windows.Forms.TextBox sdMktCap;
		private System.Windows.Forms.Label sdlMktCap;
		/// <summary>
		/// Holds symbol strings only, and each item's check state mirrors that stock's display
		/// flag.
		/// </summary>
		private System.Windows.Forms.CheckedListBox StockCLBox;
		private System.Windows.Forms.TextBox sdTime;
		private System.Windows.Forms.TextBox sdDate;
		private System.Windows.Forms.Button DeleteSymbol;

		/// <summary>
		/// Stays false until the constructor has filled the list box, so ItemCheck events raised
		/// while loading are ignored.
		/// </summary>
		private bool bSettingDlgReadyForUpdate;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Setting the text boxes here raises their TextChanged handlers, which parse the text back
		/// into the fields. For example, an mOpacity of 0.754 shows as 75 because Convert.ToInt32
		/// rounds, and OnOpacityChanged then stores 0.75.
		/// </summary>
		public settingsdlg(nticker.ticker _t)
		{
			//
			// Required for Windows Form Designer support
			//
			bSettingDlgReadyForUpdate = false;
			// Controls must exist before preferences are copied into them below.
			InitializeComponent();

			//get ticker class passed in
			t = _t;

			//get preferences and insert into fields
			t.GetPreferences.GetPreferences(this);

			//update controls
			OpacityTextBox.Text = Convert.ToInt32(mOpacity * 100).ToString();
			// Raises OnGetQuoteIntervalChanged, which parses the same number back into
			// mRefreshTime.
			QRefreshTimeTB.Text = mRefreshTime.ToString();
			if (mTopMost)
			{
				TopMostCBox.CheckState = CheckState.Checked;
			}
			else
				TopMostCBox.CheckState = CheckState.Unchecked;

			// The track bar runs from 0 to 40, so a stored speed outside that range makes this
			// assignment throw.
			DisplaySpeedTBar.Value = t.GetPreferences.DisplaySpeed;
			// The box shows the preference value, not mDisplaySpeed, and setting Value in code
			// does not raise Scroll, so OnTrackBarScroll does not run here.
			DisplaySpeedValTBox.Text = t.GetPreferences.DisplaySpeed.ToString();

			GetStockListData();
			//now the form loaded
			bSettingDlgReadyForUpdate = true;
		}

		/// <summary>
		/// Walks the full stock list by index, hidden stocks included, and adds each symbol with a
		/// check that matches its display flag; the sorted list box may show them in a different
		/// order.
		/// </summary>
		private void GetStockListData()
		{
			for (int i = 0; i < t.GetStockList.Count; i++)
			{
				nticker.stock Lstock = (nticker.stock) t.GetStockList.GetByIndex(i);
				if (Lstock.display == true)
				{
					StockCLBox.Items.Add(Lstock.symbol,CheckState.Checked);
				}
				else
				{
					StockCLBox.Items.Add(Lstock.symbol, CheckState.Unchecked);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are disposed here; the ticker passed in is left alone.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.setingstab = new System.Windows.Forms.TabControl();
			this.OptionsTab = new System.Windows.Forms.TabPage();
			this.DisplaySpeedValTBox = new System.Windows.Forms.TextBox();
			this.DisplaySpeedTBar = new System.Windows.Forms.TrackBar();
			this.DsiplaySpeedlabel = new System.Windows.Forms.Label();
			this.MiliSecLabel = new System.Windows.Forms.Label();
			this.TopMostCBox = new System.Windows.Forms.CheckBox();
			this.TopMostLabel = new System.Windows.Forms.Label();
			this.FontButton = new System.Windows.Forms.Button();
			this.DisplayFontLabel = new System.Windows.Forms.Label();
			this.QRefreshTimeTB = new System.Windows.Forms.TextBox();
			this.QuoteRefreshTimeLabel = new System.Windows.Forms.Label();
			this.OpacityTextBox = new System.Windows.Forms.TextBox();
			this.OpacityLabel = new System.Windows.Forms.Label();
			this.StockTab = new System.Windows.Forms.TabPage();
			this.DeleteSymbol = new System.Windows.Forms.Button();
			this.StockCLBox = new System.Windows.Forms.CheckedListBox();
			this.AddStockButton = new System.Windows.Forms.Button();
			this.AddStock = new System.Windows.Forms.TextBox();
			this.Stock = new System.Windows.Forms.Label();
			this.StockDetailTab = new System.Windows.Forms.TabPage();
			this.sdTime = new System.Windows.Forms.TextBox();
			this.sdDate = new System.Windows.Forms.TextBox();
			this.sdPE = new System.Windows.Forms.TextBox();
			this.sdlPE = new System.Windows.Forms.Label();
			this.sdEarns = new System.Windows.Forms.TextBox();
			this.sdlEarns = new System.Windows.Forms.Label();
			this.sdAnnRange = new System.Windows.Forms.TextBox();
			this.sdlAnnRange = new System.Windows.Forms.Label();
			this.sdPctChange = new System.Windows.Forms.TextBox();
			this.sdlPctChange = new System.Windows.Forms.Label();
			this.sdPrevClose = new System.Windows.Forms.TextBox();
			this.sdlPrevClose = new System.Windows.Forms.Label();
			this.sdMktCap = new System.Windows.Forms.TextBox();
			this.sdlMktCap = new System.Windows.Forms.Label();
			this.sdVol = new System.Windows.Forms.TextBox();
			this.sdlVol = new System.Windows.Forms.Label();
			this.sdLow = new System.Windows.Forms.TextBox();
			this.sdlLow = new System.Windows.Forms.Label();
			this.sdHigh = new System.Windows.Forms.TextBox();
			this.sdlHigh = new System.Windows.Forms.Label();
			this.sdOpen = new System.Windows.Forms.TextBox();
			this.sdlOpen = new System.Windows.Forms.Label();
			this.sdChange = new System.Windows.Forms.TextBox();
			this.sdlChange = new System.Windows.Forms.Label();
			this.sdPrice = new System.Windows.Forms.TextBox();
			this.sdlPrice = new System.Windows.Forms.Label();
			this.sdName = new System.Windows.Forms.TextBox();
			this.sdSym = new System.Windows.Forms.TextBox();
			this.OKbutton = new System.Windows.Forms.Button();
			this.Cancelbutton = new System.Windows.Forms.Button();
			this.DisplayFontDialog = new System.Windows.Forms.FontDialog();
			this.SaveButton = new System.Windows.Forms.Button();
			this.setingstab.SuspendLayout();
			this.OptionsTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DisplaySpeedTBar)).BeginInit();
			this.StockTab.SuspendLayout();
			this.StockDetailTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// setingstab
			// 
			this.setingstab.Controls.Add(this.OptionsTab);
			this.setingstab.Controls.Add(this.StockTab);
			this.setingstab.Controls.Add(this.StockDetailTab);
			this.setingstab.Dock = System.Windows.Forms.DockStyle.Top;
			this.setingstab.Name = "setingstab";
			this.setingstab.SelectedIndex = 0;
			this.setingstab.Size = new System.Drawing.Size(292, 240);
			this.setingstab.TabIndex = 0;
			// 
			// OptionsTab
			// 
			this.OptionsTab.Controls.Add(this.DisplaySpeedValTBox);
			this.OptionsTab.Controls.Add(this.DisplaySpeedTBar);
			this.OptionsTab.Controls.Add(this.DsiplaySpeedlabel);
			this.OptionsTab.Controls.Add(this.MiliSecLabel);
			this.OptionsTab.Controls.Add(this.TopMostCBox);
			this.OptionsTab.Controls.Add(this.TopMostLabel);
			this.OptionsTab.Controls.Add(this.FontButton);
			this.OptionsTab.Controls.Add(this.DisplayFontLabel);
			this.OptionsTab.Controls.Add(this.QRefreshTimeTB);
			this.OptionsTab.Controls.Add(this.QuoteRefreshTimeLabel);
			this.OptionsTab.Controls.Add(this.OpacityTextBox);
			this.OptionsTab.Controls.Add(this.OpacityLabel);
			this.OptionsTab.Location = new System.Drawing.Point(4, 22);
			this.OptionsTab.Name = "OptionsTab";
			this.OptionsTab.Size = new System.Drawing.Size(284, 214);
			this.OptionsTab.TabIndex = 0;
			this.OptionsTab.Text = "Options";
			// 
			// DisplaySpeedValTBox
			// 
			this.DisplaySpeedValTBox.Location = new System.Drawing.Point(248, 168);
			this.DisplaySpeedValTBox.Name = "DisplaySpeedValTBox";
			this.DisplaySpeedValTBox.ReadOnly = true;
			this.DisplaySpeedValTBox.Size = new System.Drawing.Size(24, 20);
			this.DisplaySpeedValTBox.TabIndex = 11;
			this.DisplaySpeedValTBox.Text = "";
			this.DisplaySpeedValTBox.WordWrap = false;
			// 
			// DisplaySpeedTBar
			// 
			this.DisplaySpeedTBar.Location = new System.Drawing.Point(120, 160);
			this.DisplaySpeedTBar.Maximum = 40;
			this.DisplaySpeedTBar.Name = "DisplaySpeedTBar";
			this.DisplaySpeedTBar.Size = new System.Drawing.Size(100, 45);
			this.DisplaySpeedTBar.SmallChange = 5;
			this.DisplaySpeedTBar.TabIndex = 10;
			this.DisplaySpeedTBar.Scroll += new System.EventHandler(this.OnTrackBarScroll);
			// 
			// DsiplaySpeedlabel
			// 
			this.DsiplaySpeedlabel.Location = new System.Drawing.Point(16, 168);
			this.DsiplaySpeedlabel.Name = "DsiplaySpeedlabel";
			this.DsiplaySpeedlabel.Size = new System.Drawing.Size(88, 16);
			this.DsiplaySpeedlabel.TabIndex = 9;
			this.DsiplaySpeedlabel.Text = "Display Speed";
			// 
			// MiliSecLabel
			// 
			this.MiliSecLabel.Location = new System.Drawing.Point(128, 48);
			this.MiliSecLabel.Name = "MiliSecLabel";
			this.MiliSecLabel.Size = new System.Drawing.Size(48, 16);
			this.MiliSecLabel.TabIndex = 8;
			this.MiliSecLabel.Text = "Mili Sec";
			// 
			// TopMostCBox
			// 
			this.TopMostCBox.Location = new System.Drawing.Point(128, 128);
			this.TopMostCBox.Name = "TopMostCBox";
			this.TopMostCBox.Size = new System.Drawing.Size(16, 16);
			this.TopMostCBox.TabIndex = 7;
			this.TopMostCBox.CheckedChanged += new System.EventHandler(this.OnTopMostCheckChanged);
			// 
			// TopMostLabel
			// 
			this.TopMostLabel.Location = new System.Drawing.Point(16, 128);
			this.TopMostLabel.Name = "TopMostLabel";
			this.TopMostLabel.Size = new System.Drawing.Size(88, 16);
			this.TopMostLabel.TabIndex = 6;
			this.TopMostLabel.Text = "Always On Top";
			// 
			// FontButton
			// 
			this.FontButton.Location = new System.Drawing.Point(128, 72);
			this.FontButton.Name = "FontButton";
			this.FontButton.Size = new System.Drawing.Size(40, 24);
			this.FontButton.TabIndex = 5;
			this.FontButton.Text = "Font";
			this.FontButton.Click += new System.EventHandler(this.OnClickFontButton);
			// 
			// DisplayFontLabel
			// 
			this.DisplayFontLabel.Location = new System.Drawing.Point(16, 80);
			this.DisplayFontLabel.Name = "DisplayFontLabel";
			this.DisplayFontLabel.Size = new System.Drawing.Size(104, 16);
			this.DisplayFontLabel.TabIndex = 4;
			this.DisplayFontLabel.Text = "Display Font";
			// 
			// QRefreshTimeTB
			// 
			this.QRefreshTimeTB.Location = new System.Drawing.Point(128, 22);
			this.QRefreshTimeTB.Name = "QRefreshTimeTB";
			this.QRefreshTimeTB.Size = new System.Drawing.Size(40, 20);
			this.QRefreshTimeTB.TabIndex = 3;
			this.QRefreshTimeTB.Text = "";
			this.QRefreshTimeTB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.QRefreshTimeTB.TextChanged += new System.EventHandler(this.OnGetQuoteIntervalChanged);
			// 
			// QuoteRefreshTimeLabel
			// 
			this.QuoteRefreshTimeLabel.Location = new System.Drawing.Point(16, 24);
			this.QuoteRefreshTimeLabel.Name = "QuoteRefreshTimeLabel";
			this.QuoteRefreshTimeLabel.Size = new System.Drawing.Size(112, 16);
			this.QuoteRefreshTimeLabel.TabIndex = 2;
			this.QuoteRefreshTimeLabel.Text = "Quote Refresh Time";
			// 
			// OpacityTextBox
			// 
			this.OpacityTextBox.Location = new System.Drawing.Point(240, 22);
			this.OpacityTextBox.Name = "OpacityTextBox";
			this.OpacityTextBox.Size = new System.Drawing.Size(32, 20);
			this.OpacityTextBox.TabIndex = 1;
			this.OpacityTextBox.Text = "";
			this.OpacityTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.OpacityTextBox.TextChanged += new System.EventHandler(this.OnOpacityChanged);
			// 
			// OpacityLabel
			// 
			this.OpacityLabel.Location = new System.Drawing.Point(184, 24);
			this.OpacityLabel.Name = "OpacityLabel";
			this.OpacityLabel.Size = new System.Drawing.Size(48, 16);
			this.OpacityLabel.TabIndex = 0;
			this.OpacityLabel.Text = "Opacity";
			this.OpacityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// StockTab
			// 
			this.StockTab.Controls.Add(this.DeleteSymbol);
			this.StockTab.Controls.Add(this.StockCLBox);
			this.StockTab.Controls.Add(this.AddStockButton);
			this.StockTab.Controls.Add(this.AddStock);
			this.StockTab.Controls.Add(this.Stock);
			this.StockTab.Location = new System.Drawing.Point(4, 22);
			this.StockTab.Name = "StockTab";
			this.StockTab.Size = new System.Drawing.Size(284, 214);
			this.StockTab.TabIndex = 1;
			this.StockTab.Text = "Stock Selection";
			// 
			// DeleteSymbol
			// 
			this.DeleteSymbol.Location = new System.Drawing.Point(32, 168);
			this.DeleteSymbol.Name = "DeleteSymbol";
			this.DeleteSymbol.Size = new System.Drawing.Size(72, 32);
			this.DeleteSymbol.TabIndex = 9;
			this.DeleteSymbol.Text = "Delete Symbol";
			this.DeleteSymbol.Click += new System.EventHandler(this.OnClickDeleteStock);
			// 
			// StockCLBox
			// 
			this.StockCLBox.Location = new System.Drawing.Point(144, 24);
			this.StockCLBox.Name = "StockCLBox";
			this.StockCLBox.Size = new System.Drawing.Size(120, 184);
			this.StockCLBox.Sorted = true;
			this.StockCLBox.TabIndex = 8;
			this.StockCLBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.OnItemCheckState);
			// 
			// AddStockButton
			// 
			this.AddStockButton.Location = new System.Drawing.Point(32, 64);
			this.AddStockButton.Name = "AddStockButton";
			this.AddStockButton.Size = new System.Drawing.Size(72, 32);
			this.AddStockButton.TabIndex = 7;
			this.AddStockButton.Text = "Add Symbol";
			this.AddStockButton.Click += new System.EventHandler(this.OnClickAddStock);
			// 
			// AddStock
			// 
			this.AddStock.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.AddStock.Location = new System.Drawing.Point(32, 24);
			this.AddStock.Name = "AddStock";
			this.AddStock.Size = new System.Drawing.Size(72, 20);
			this.AddStock.TabIndex = 6;
			this.AddStock.Text = "";
			// 
			// Stock
			// 
			this.Stock.Location = new System.Drawing.Point(160, 8);
			this.Stock.Name = "Stock";
			this.Stock.Size = new System.Drawing.Size(72, 16);
			this.Stock.TabIndex = 1;
			this.Stock.Text = "Stock List";
			// 
			// StockDetailTab
			// 
			this.StockDetailTab.Controls.Add(this.sdTime);
			this.StockDetailTab.Controls.Add(this.sdDate);
			this.StockDetailTab.Controls.Add(this.sdPE);
			this.StockDetailTab.Controls.Add(this.sdlPE);
			this.StockDetailTab.Controls.Add(this.sdEarns);
			this.StockDetailTab.Controls.Add(this.sdlEarns);
			this.StockDetailTab.Controls.Add(this.sdAnnRange);
			this.StockDetailTab.Controls.Add(this.sdlAnnRange);
			this.StockDetailTab.Controls.Add(this.sdPctChange);
			this.StockDetailTab.Controls.Add(this.sdlPctChange);
			this.StockDetailTab.Controls.Add(this.sdPrevClose);
			this.StockDetailTab.Controls.Add(this.sdlPrevClose);
			this.StockDetailTab.Controls.Add(this.sdMktCap);
			this.StockDetailTab.Controls.Add(this.sdlMktCap);
			this.StockDetailTab.Controls.Add(this.sdVol);
			this.StockDetailTab.Controls.Add(this.sdlVol);
			this.StockDetailTab.Controls.Add(this.sdLow);
			this.StockDetailTab.Controls.Add(this.sdlLow);
			this.StockDetailTab.Controls.Add(this.sdHigh);
			this.StockDetailTab.Controls.Add(this.sdlHigh);
			this.StockDetailTab.Controls.Add(this.sdOpen);
			this.StockDetailTab.Controls.Add(this.sdlOpen);
			this.StockDetailTab.Controls.Add(this.sdChange);
			this.StockDetailTab.Controls.Add(this.sdlChange);
			this.StockDetailTab.Controls.Add(this.sdPrice);
			this.StockDetailTab.Controls.Add(this.sdlPrice);
			this.StockDetailTab.Controls.Add(this.sdName);
			this.StockDetailTab.Controls.Add(this.sdSym);
			this.StockDetailTab.Location = new System.Drawing.Point(4, 22);
			this.StockDetailTab.Name = "StockDetailTab";
			this.StockDetailTab.Size = new System.Drawing.Size(284, 214);
			this.StockDetailTab.TabIndex = 2;
			this.StockDetailTab.Text = "Stock Details";
			// 
			// sdTime
			// 
			this.sdTime.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.sdTime.Location = new System.Drawing.Point(200, 160);
			this.sdTime.Name = "sdTime";
			this.sdTime.ReadOnly = true;
			this.sdTime.Size = new System.Drawing.Size(72, 21);
			this.sdTime.TabIndex = 2;
			this.sdTime.TabStop = false;
			this.sdTime.Text = "";
			this.sdTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdDate
			// 
			this.sdDate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.sdDate.Location = new System.Drawing.Point(200, 184);
			this.sdDate.Name = "sdDate";
			this.sdDate.ReadOnly = true;
			this.sdDate.Size = new System.Drawing.Size(72, 21);
			this.sdDate.TabIndex = 29;
			this.sdDate.TabStop = false;
			this.sdDate.Text = "";
			this.sdDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdPE
			// 
			this.sdPE.Location = new System.Drawing.Point(216, 136);
			this.sdPE.Name = "sdPE";
			this.sdPE.ReadOnly = true;
			this.sdPE.Size = new System.Drawing.Size(56, 20);
			this.sdPE.TabIndex = 27;
			this.sdPE.TabStop = false;
			this.sdPE.Text = "";
			this.sdPE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlPE
			// 
			this.sdlPE.Location = new System.Drawing.Point(152, 136);
			this.sdlPE.Name = "sdlPE";
			this.sdlPE.Size = new System.Drawing.Size(48, 16);
			this.sdlPE.TabIndex = 26;
			this.sdlPE.Text = "P - E";
			this.sdlPE.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdEarns
			// 
			this.sdEarns.Location = new System.Drawing.Point(216, 112);
			this.sdEarns.Name = "sdEarns";
			this.sdEarns.ReadOnly = true;
			this.sdEarns.Size = new System.Drawing.Size(56, 20);
			this.sdEarns.TabIndex = 25;
			this.sdEarns.TabStop = false;
			this.sdEarns.Text = "";
			this.sdEarns.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlEarns
			// 
			this.sdlEarns.Location = new System.Drawing.Point(152, 112);
			this.sdlEarns.Name = "sdlEarns";
			this.sdlEarns.Size = new System.Drawing.Size(48, 16);
			this.sdlEarns.TabIndex = 24;
			this.sdlEarns.Text = "Earns";
			this.sdlEarns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdAnnRange
			// 
			this.sdAnnRange.Location = new System.Drawing.Point(72, 184);
			this.sdAnnRange.Name = "sdAnnRange";
			this.sdAnnRange.ReadOnly = true;
			this.sdAnnRange.Size = new System.Drawing.Size(80, 20);
			this.sdAnnRange.TabIndex = 23;
			this.sdAnnRange.TabStop = false;
			this.sdAnnRange.Text = "";
			this.sdAnnRange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlAnnRange
			// 
			this.sdlAnnRange.Location = new System.Drawing.Point(8, 184);
			this.sdlAnnRange.Name = "sdlAnnRange";
			this.sdlAnnRange.Size = new System.Drawing.Size(64, 16);
			this.sdlAnnRange.TabIndex = 22;
			this.sdlAnnRange.Text = "Ann. Range";
			this.sdlAnnRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdPctChange
			// 
			this.sdPctChange.Location = new System.Drawing.Point(216, 88);
			this.sdPctChange.Name = "sdPctChange";
			this.sdPctChange.ReadOnly = true;
			this.sdPctChange.Size = new System.Drawing.Size(56, 20);
			this.sdPctChange.TabIndex = 21;
			this.sdPctChange.TabStop = false;
			this.sdPctChange.Text = "";
			this.sdPctChange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlPctChange
			// 
			this.sdlPctChange.Location = new System.Drawing.Point(152, 88);
			this.sdlPctChange.Name = "sdlPctChange";
			this.sdlPctChange.Size = new System.Drawing.Size(64, 16);
			this.sdlPctChange.TabIndex = 20;
			this.sdlPctChange.Text = "% Change";
			this.sdlPctChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdPrevClose
			// 
			this.sdPrevClose.Location = new System.Drawing.Point(216, 40);
			this.sdPrevClose.Name = "sdPrevClose";
			this.sdPrevClose.ReadOnly = true;
			this.sdPrevClose.Size = new System.Drawing.Size(56, 20);
			this.sdPrevClose.TabIndex = 19;
			this.sdPrevClose.TabStop = false;
			this.sdPrevClose.Text = "";
			this.sdPrevClose.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlPrevClose
			// 
			this.sdlPrevClose.Location = new System.Drawing.Point(152, 40);
			this.sdlPrevClose.Name = "sdlPrevClose";
			this.sdlPrevClose.Size = new System.Drawing.Size(56, 16);
			this.sdlPrevClose.TabIndex = 18;
			this.sdlPrevClose.Text = "Prv Close";
			this.sdlPrevClose.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdMktCap
			// 
			this.sdMktCap.Location = new System.Drawing.Point(216, 64);
			this.sdMktCap.Name = "sdMktCap";
			this.sdMktCap.ReadOnly = true;
			this.sdMktCap.Size = new System.Drawing.Size(56, 20);
			this.sdMktCap.TabIndex = 17;
			this.sdMktCap.TabStop = false;
			this.sdMktCap.Text = "";
			this.sdMktCap.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlMktCap
			// 
			this.sdlMktCap.Location = new System.Drawing.Point(152, 64);
			this.sdlMktCap.Name = "sdlMktCap";
			this.sdlMktCap.Size = new System.Drawing.Size(48, 16);
			this.sdlMktCap.TabIndex = 16;
			this.sdlMktCap.Text = "Mkt Cap";
			this.sdlMktCap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdVol
			// 
			this.sdVol.Location = new System.Drawing.Point(72, 160);
			this.sdVol.Name = "sdVol";
			this.sdVol.ReadOnly = true;
			this.sdVol.Size = new System.Drawing.Size(80, 20);
			this.sdVol.TabIndex = 14;
			this.sdVol.TabStop = false;
			this.sdVol.Text = "";
			this.sdVol.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlVol
			// 
			this.sdlVol.Location = new System.Drawing.Point(8, 160);
			this.sdlVol.Name = "sdlVol";
			this.sdlVol.Size = new System.Drawing.Size(48, 16);
			this.sdlVol.TabIndex = 13;
			this.sdlVol.Text = "Volume";
			this.sdlVol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdLow
			// 
			this.sdLow.Location = new System.Drawing.Point(72, 136);
			this.sdLow.Name = "sdLow";
			this.sdLow.ReadOnly = true;
			this.sdLow.Size = new System.Drawing.Size(56, 20);
			this.sdLow.TabIndex = 12;
			this.sdLow.TabStop = false;
			this.sdLow.Text = "";
			this.sdLow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlLow
			// 
			this.sdlLow.Location = new System.Drawing.Point(8, 136);
			this.sdlLow.Name = "sdlLow";
			this.sdlLow.Size = new System.Drawing.Size(48, 16);
			this.sdlLow.TabIndex = 11;
			this.sdlLow.Text = "Low";
			this.sdlLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdHigh
			// 
			this.sdHigh.Location = new System.Drawing.Point(72, 112);
			this.sdHigh.Name = "sdHigh";
			this.sdHigh.ReadOnly = true;
			this.sdHigh.Size = new System.Drawing.Size(56, 20);
			this.sdHigh.TabIndex = 10;
			this.sdHigh.TabStop = false;
			this.sdHigh.Text = "";
			this.sdHigh.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlHigh
			// 
			this.sdlHigh.Location = new System.Drawing.Point(8, 112);
			this.sdlHigh.Name = "sdlHigh";
			this.sdlHigh.Size = new System.Drawing.Size(48, 16);
			this.sdlHigh.TabIndex = 9;
			this.sdlHigh.Text = "High";
			this.sdlHigh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdOpen
			// 
			this.sdOpen.Location = new System.Drawing.Point(72, 88);
			this.sdOpen.Name = "sdOpen";
			this.sdOpen.ReadOnly = true;
			this.sdOpen.Size = new System.Drawing.Size(56, 20);
			this.sdOpen.TabIndex = 8;
			this.sdOpen.TabStop = false;
			this.sdOpen.Text = "";
			this.sdOpen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlOpen
			// 
			this.sdlOpen.Location = new System.Drawing.Point(8, 88);
			this.sdlOpen.Name = "sdlOpen";
			this.sdlOpen.Size = new System.Drawing.Size(48, 16);
			this.sdlOpen.TabIndex = 7;
			this.sdlOpen.Text = "Open";
			this.sdlOpen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdChange
			// 
			this.sdChange.Location = new System.Drawing.Point(72, 64);
			this.sdChange.Name = "sdChange";
			this.sdChange.ReadOnly = true;
			this.sdChange.Size = new System.Drawing.Size(56, 20);
			this.sdChange.TabIndex = 6;
			this.sdChange.TabStop = false;
			this.sdChange.Text = "";
			this.sdChange.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlChange
			// 
			this.sdlChange.Location = new System.Drawing.Point(8, 64);
			this.sdlChange.Name = "sdlChange";
			this.sdlChange.Size = new System.Drawing.Size(48, 16);
			this.sdlChange.TabIndex = 5;
			this.sdlChange.Text = "Change";
			this.sdlChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdPrice
			// 
			this.sdPrice.Location = new System.Drawing.Point(72, 40);
			this.sdPrice.Name = "sdPrice";
			this.sdPrice.ReadOnly = true;
			this.sdPrice.Size = new System.Drawing.Size(56, 20);
			this.sdPrice.TabIndex = 4;
			this.sdPrice.TabStop = false;
			this.sdPrice.Text = "";
			this.sdPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// sdlPrice
			// 
			this.sdlPrice.Location = new System.Drawing.Point(8, 40);
			this.sdlPrice.Name = "sdlPrice";
			this.sdlPrice.Size = new System.Drawing.Size(48, 16);
			this.sdlPrice.TabIndex = 3;
			this.sdlPrice.Text = "Price";
			this.sdlPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sdName
			// 
			this.sdName.Location = new System.Drawing.Point(72, 8);
			this.sdName.Name = "sdName";
			this.sdName.ReadOnly = true;
			this.sdName.Size = new System.Drawing.Size(200, 20);
			this.sdName.TabIndex = 1;
			this.sdName.TabStop = false;
			this.sdName.Text = "";
			// 
			// sdSym
			// 
			this.sdSym.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.sdSym.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.sdSym.Location = new System.Drawing.Point(8, 8);
			this.sdSym.Name = "sdSym";
			this.sdSym.Size = new System.Drawing.Size(56, 22);
			this.sdSym.TabIndex = 0;
			this.sdSym.Text = "";
			this.sdSym.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.sdSym.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnSymDetailKeyPress);
			// 
			// OKbutton
			// 
			this.OKbutton.Location = new System.Drawing.Point(24, 248);
			this.OKbutton.Name = "OKbutton";
			this.OKbutton.Size = new System.Drawing.Size(48, 32);
			this.OKbutton.TabIndex = 1;
			this.OKbutton.Text = "OK";
			this.OKbutton.Click += new System.EventHandler(this.OnClickSettingsOK);
			// 
			// Cancelbutton
			// 
			this.Cancelbutton.Location = new System.Drawing.Point(200, 248);
			this.Cancelbutton.Name = "Cancelbutton";
			this.Cancelbutton.Size = new System.Drawing.Size(75, 32);
			this.Cancelbutton.TabIndex = 2;
			this.Cancelbutton.Text = "Cancel";
			this.Cancelbutton.Click += new System.EventHandler(this.OnClickSettingsCancel);
			// 
			// DisplayFontDialog
			// 
			this.DisplayFontDialog.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.DisplayFontDialog.ShowApply = true;
			this.DisplayFontDialog.Apply += new System.EventHandler(this.OnClickFontApply);
			// 
			// SaveButton
			// 
			this.SaveButton.Location = new System.Drawing.Point(96, 248);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(80, 32);
			this.SaveButton.TabIndex = 3;
			this.SaveButton.Text = "Save Settings";
			this.SaveButton.Click += new System.EventHandler(this.OnClickSaveSettings);
			// 
			// settingsdlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 304);
			this.ControlBox = false;
			this.Controls.Add(this.SaveButton);
			this.Controls.Add(this.Cancelbutton);
			this.Controls.Add(this.OKbutton);
			this.Controls.Add(this.setingstab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "settingsdlg";
			this.Text = "Stock Ticker Options";
			this.TopMost = true;
			this.setingstab.ResumeLayout(false);
			this.OptionsTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DisplaySpeedTBar)).EndInit();
			this.StockTab.ResumeLayout(false);
			this.StockDetailTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes without copying preferences back, but font, speed and stock list changes already
		/// went live when they were made.
		/// </summary>
		private void OnClickSettingsCancel(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Unlike Save, OK does not write the XML file.
		/// </summary>
		private void OnClickSettingsOK(object sender, System.EventArgs e)
		{
			//copy all the settings to ticker class
			t.GetPreferences.SetPreferences(this);
			// Preferences are copied into the ticker before it reloads settings, so the reload
			// sees the new values.
			t.LoadSettings();

			// Uses the same suspend, new context, clear and resume sequence as OnClickFontApply.
			t.GetDisplay.SuspendDisplay();
			// A fresh graphics context is taken while the display is suspended, since the font or
			// window may have changed.
			t.GetDisplay.dc = t.CreateGraphics(); 
			//refresh control area
			t.GetDisplay.DelClientArea();
			t.GetDisplay.ResumeDisplay();


			this.Close();
		}

		/// <summary>
		/// Fires on every keystroke, so typing 75 briefly stores 0.07 after the 7 before settling
		/// on 0.75.
		/// </summary>
		private void OnOpacityChanged(object sender, System.EventArgs e)
		{	
			int opacity;
			// Text that does not parse keeps the last good value. The box holds a percentage; 75
			// becomes an opacity of 0.75.
			if (Int32.TryParse(OpacityTextBox.Text, out opacity))
				mOpacity = opacity / 100.0;
		}

		/// <summary>
		/// Also fires per keystroke; clearing the box keeps the previous interval because empty
		/// text fails to parse.
		/// </summary>
		private void OnGetQuoteIntervalChanged(object sender, System.EventArgs e)
		{
			int refreshTime;
			// Text that does not parse keeps the last good interval.
			if (Int32.TryParse(QRefreshTimeTB.Text, out refreshTime))
				mRefreshTime = refreshTime;
		}

		/// <summary>
		/// The dialog opens on the current font; Cancel leaves mFont and the display unchanged.
		/// </summary>
		private void OnClickFontButton(object sender, System.EventArgs e)
		{
			DisplayFontDialog.Font = mFont;
			// OK takes the chosen font as Apply does.
			if (DisplayFontDialog.ShowDialog() == DialogResult.OK)
				OnClickFontApply(sender, e);
		}

		private void OnClickFontApply(object sender, System.EventArgs e)
		{
			// Runs on the font dialog's Apply, so the ticker changes font at once without closing
			// the dialog, and after its OK.
			mFont = DisplayFontDialog.Font;
			mFontStyle = mFont.Style;
			// The label previews the chosen font in the dialog.
			DisplayFontLabel.Font = mFont;
			t.GetDisplay.SuspendDisplay();
			t.GetDisplay.DisplayFont = mFont;
			// Display positions depend on the font, so they are recomputed before redrawing.
			t.SetDisplayLocations();
			t.GetDisplay.dc = t.CreateGraphics(); 
			//refresh control area
			t.GetDisplay.DelClientArea();
			t.GetDisplay.ResumeDisplay();
		}

		/// <summary>
		/// Save neither closes the dialog nor reloads the ticker's settings; OK does those.
		/// </summary>
		private void OnClickSaveSettings(object sender, System.EventArgs e)
		{
			t.GetPreferences.SetPreferences(this);
			// Writes the preferences and the full stock list, including hidden stocks.
			t.GetPreferences.WriteXMLDoc(t.GetStockList);
		}

		/// <summary>
		/// Only records the choice in mTopMost and changes nothing on the ticker's window here.
		/// </summary>
		private void OnTopMostCheckChanged(object sender, System.EventArgs e)
		{
			if (TopMostCBox.CheckState == CheckState.Checked)
			{
				mTopMost = true;
			}
			else
				mTopMost = false;
		}

		/// <summary>
		/// Scroll comes from user moves, and arrow keys step by SmallChange, which is 5. The value
		/// goes to the field, the live display and the read-only box, in that order.
		/// </summary>
		private void OnTrackBarScroll(object sender, System.EventArgs e)
		{
			mDisplaySpeed = DisplaySpeedTBar.Value;
			// Speed takes effect on the running display at once, before OK or Save.
			t.GetDisplay.DisplaySpeed = mDisplaySpeed;
			DisplaySpeedValTBox.Text = mDisplaySpeed.ToString();
		}

		/// <summary>
		/// Runs the lookup only when Enter is pressed. An unknown or hidden symbol updates no
		/// field, so the details of the previous lookup stay on screen.
		/// </summary>
		private void OnSymDetailKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// Runs on Enter only. Only symbols in the display list are found,
				// so hidden stocks show no details.
				int index = t.GetStockDisplayList.IndexOfKey(sdSym.Text.ToUpper());
				if (index >= 0)
				{
					// Each field is copied as the stored string, with no formatting applied.
					nticker.stock stocko = (nticker.stock) t.GetStockDisplayList.GetByIndex(index);
					sdName.Text = stocko.name;
					sdDate.Text = stocko.date;
					sdTime.Text = stocko.time;
					sdPrice.Text = stocko.price;
					sdChange.Text = stocko.change;
					sdOpen.Text = stocko.open;
					sdHigh.Text = stocko.high;
					sdLow.Text = stocko.low;
					sdVol.Text = stocko.volume;
					sdPE.Text = stocko.PE;
					sdEarns.Text = stocko.earns;
					sdAnnRange.Text = stocko.AnnRange;
					sdPctChange.Text = stocko.PctChange;
					sdPrevClose.Text = stocko.PrevClose;
					sdMktCap.Text = stocko.MktCap;

				}
			}
		}

		/// <summary>
		/// ItemCheck fires before the state changes, which is why CurrentValue and NewValue are
		/// compared. A change to or from Indeterminate matches neither branch but still refetches
		/// quotes and resets locations.
		/// </summary>
		private void OnItemCheckState(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			//wait for the form to come up first, else can get missing items
			if (bSettingDlgReadyForUpdate == true)
			{
				//stop the display
				t.GetDisplay.SuspendDisplay();
				
				//1st - from checked to unchecked
				if ((e.CurrentValue == CheckState.Checked) && (e.NewValue == CheckState.Unchecked))
				{
					// The list box holds symbol strings and is sorted, so its index differs from
					// the stock list index; the symbol is looked up as the key instead.
					int index = t.GetStockList.IndexOfKey(StockCLBox.Items[e.Index]);
					//get stock and set to not display
					nticker.stock stocko = (nticker.stock) t.GetStockList.GetByIndex(index);
					stocko.display = false;
					//remove from display list
					t.GetStockDisplayList.Remove(stocko.symbol);
				}
				//2nd - from uncheck to checked
				if ((e.CurrentValue == CheckState.Unchecked) && (e.NewValue == CheckState.Checked))
				{
					// A stock being re-checked is added back to the display list under its symbol;
					// it was removed from that list when unchecked.
					int index = t.GetStockList.IndexOfKey(StockCLBox.Items[e.Index]);
					//get stock and set to display
					nticker.stock stocko = (nticker.stock) t.GetStockList.GetByIndex(index);
					stocko.display = true;
					t.GetStockDisplayList.Add(stocko.symbol, stocko);

				}
				//load the quote data
				t.quotes.GetQuoteFromServer();
				//reset display locations
				t.SetDisplayLocations();
				//start display
				t.GetDisplay.ResumeDisplay();
			}
		}

		private void OnClickAddStock(object sender, System.EventArgs e)
		{
			// Ignores an empty box and a symbol already in the stock list, so the sorted key list
			// never gets a duplicate key. The box forces upper case, so symbols match the stored
			// keys.
			if ((AddStock.Text != "") && (t.GetStockList.IndexOfKey(AddStock.Text) < 0))
			{
				nticker.stock mystock = new nticker.stock(AddStock.Text,true);
				//stop display
				t.GetDisplay.SuspendDisplay();
				// New stocks start with display set to true and go only into the full stock list
				// here.
				t.GetStockList.Add(mystock.symbol, mystock);
				//load the quote data
				t.quotes.GetQuoteFromServer();
				//reset display locations
				t.SetDisplayLocations();
				//start display
				t.GetDisplay.ResumeDisplay();
				//update the StockCLBox
				StockCLBox.Items.Add(AddStock.Text,CheckState.Checked);
			}
		}

		/// <summary>
		/// Acts on the highlighted items, not the checked ones. With nothing selected, it still
		/// refetches quotes and resets display locations.
		/// </summary>
		private void OnClickDeleteStock(object sender, System.EventArgs e)
		{
			// Selected items are copied first because removing them from the list box inside the
			// loop over SelectedItems would change that collection while it is enumerated.
			ArrayList DelList = new ArrayList();
			System.Collections.IEnumerable myEnumerator = StockCLBox.SelectedItems;
			foreach (string item in myEnumerator)
			{
				DelList.Add(item);
			}

			//stop display
			t.GetDisplay.SuspendDisplay();
			//remove from the stock ticker array
			for (int i=0;i<DelList.Count;i++)
			{
				// Each symbol is removed from the display list, the full stock list and the list
				// box, keeping all three in step.
				t.GetStockDisplayList.Remove(DelList[i]);
				t.GetStockList.Remove(DelList[i]);
				StockCLBox.Items.Remove(DelList[i]);
			}
			//get stock quotes again
			t.quotes.GetQuoteFromServer();
			//reset display locations
			t.SetDisplayLocations();
			//start display
			t.GetDisplay.ResumeDisplay();
		}
	}
}
