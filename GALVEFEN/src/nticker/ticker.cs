/*
 * Shows a scrolling stock ticker in a small window. Each stock object keeps one symbol's quote
 * fields as text and builds the label and brush used to draw it. The ticker form keeps two sorted
 * lists: every stock the preference object loads, and the ones marked for display. The form passes
 * itself to the quote, display and settings objects and exposes its lists, preferences and display
 * through properties. A timer asks the quote object for fresh data while the display is paused,
 * and while WinMoving is set, mouse moves drag the window.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace nticker
{	
	/// <summary>
	/// Holds one symbol's latest quote fields as strings, plus the text, brush and points used to
	/// draw it.
	/// </summary>
	internal class stock
	{
		private bool	mbDisplay;
		public Point 	loc1;
		public Point	loc2;
		public SolidBrush	mBrush;
		/// <summary>
		/// Length in characters of displayString1, refreshed each time that string is rebuilt.
		/// </summary>
		public int		mLen;

		private	string	mSym;

		private string	mPrice;
		private	string	mDate;
		private string	mTime;
		private	string	mChange;
		private	string	mOpen;
		private	string	mHigh;
		private	string	mLow;
		private	string	mVolume;
		private	string	mMktCap;
		private	string	mPrevClose;
		private	string	mPctChg;
		private	string	mAnnRange;
		private	string	mEarns;
		private	string	mPE;
		private	string	mName;

		public string	displayString1;
		public string	displayString2;

		/// <summary>
		/// Makes a placeholder for a symbol with every quote field empty; displayString1,
		/// displayString2 and mBrush stay null until UpdateStock runs.
		/// </summary>
		public stock(string sym, bool pDisplay)
		{
			mbDisplay = pDisplay;
			mSym = sym;

			mPrice	= "" ;
			mDate	= "" ;
			mTime	= "" ;
			mChange = "" ;
			mOpen	= "" ;
			mHigh	= "" ;
			mLow	= "" ;
			mVolume	= "" ;
			mMktCap	= "" ;
			mPrevClose	= "" ;
			mPctChg	= "" ;
			mAnnRange	= "" ;
			mEarns	= "" ;
			mPE		= "" ;
			mName	= "" ;
		}

		/// <summary>
		/// Builds a stock from a full quote. mbDisplay is not set here, so display starts false.
		/// Double quotes are stripped only from date, time, percent change, annual range and name,
		/// and a null in any of these throws NullReferenceException. Example: ABC, 12.50 and change
		/// -0.25 give displayString1 "ABC 12.50 (-0.25)", mLen 17 and a red brush.
		/// </summary>
		public stock (	string sym,
					string price,	string date,	string time,	string change,
					string open,	string high,	string low,		string vol,
					string mktcap, string prevclose,string pctchange, string annrange,
					string earns,	string pe, string name)
		{
			mSym = sym;
			mPrice		= price;
			mDate		= date.Replace("\"","");
			mTime		= time.Replace("\"","");
			mChange		= change;
			mOpen		= open;
			mHigh		= high;
			mLow		= low;
			mVolume		= vol;
			mMktCap		= mktcap;
			mPrevClose	= prevclose;
			mPctChg		= pctchange.Replace("\"","");
			mAnnRange	= annrange.Replace("\"","");
			mEarns		= earns;
			mPE			= pe;
			mName		= name.Replace("\"","");

			displayString1 = mSym + " " + mPrice + " (" + mChange + ")";
			displayString2 = mVolume;

			mLen = displayString1.Length;

			// The change is read as a number in the current culture; an empty, quoted or N/A
			// value shows as no change.
			double changeValue;
			Double.TryParse(mChange, out changeValue);
			if(changeValue<0)
			{
				mBrush	= new SolidBrush(Color.Red);
			}
			if(changeValue==0)
			{
				mBrush	= new SolidBrush(Color.Black);
			}
			if(changeValue>0)
			{
				mBrush	= new SolidBrush(Color.Green);
			}
		}

		/// <summary>
		/// Refreshes every field except the symbol and the display flag, then rebuilds the label,
		/// length and brush the same way the full constructor does.
		/// </summary>
		public void UpdateStock(string price, 	string date,	string time,	string change,
			string open,	string high,	string low,		string vol,
			string mktcap, string prevclose,string pctchange, string annrange,
			string earns,	string pe, string name)
		{
			mPrice		= price;
			mDate		= date.Replace("\"","");
			mTime		= time.Replace("\"","");
			mChange		= change;
			mOpen		= open;
			mHigh		= high;
			mLow		= low;
			mVolume		= vol;
			mMktCap		= mktcap;
			mPrevClose	= prevclose;
			mPctChg		= pctchange.Replace("\"","");
			mAnnRange	= annrange.Replace("\"","");
			mEarns		= earns;
			mPE			= pe;
			mName		= name.Replace("\"","");

			displayString1 = mSym + " " + mPrice + " (" + mChange + ")";
			displayString2 = mVolume;

			mLen = displayString1.Length;

			// Exactly one of these three tests holds for any parsed number, so a brush is always
			// assigned: red for a fall, black for no change (or a change that is no number), green
			// for a rise.
			double changeValue;
			Double.TryParse(mChange, out changeValue);
			if(changeValue<0)
			{
				mBrush	= new SolidBrush(Color.Red);
			}
			if(changeValue==0)
			{
				mBrush	= new SolidBrush(Color.Black);
			}
			if(changeValue>0)
			{
				mBrush	= new SolidBrush(Color.Green);
			}
		}

		#region Properties

		public bool		display
		{
			get
			{
				return mbDisplay;
			}
			set
			{
				mbDisplay = value;
			}
		}

		public string	symbol
		{
			get
			{
				return mSym;
			}
			set
			{
				mSym = value;
			}
		}

		/// <summary>
		/// These setters only store the value; displayString1, mLen and mBrush change only through
		/// the constructor or UpdateStock.
		/// </summary>
		public string	price
		{
			get
			{
				return mPrice;
			}
			set
			{
				mPrice = value;
			}
		}

		public string	date
		{
			get
			{
				return mDate;
			}
			set
			{
				mDate = value;
			}
		}

		public string	time
		{
			get
			{
				return mTime;
			}
			set
			{
				mTime = value;
			}
		}

		public string	change
		{
			get
			{
				return mChange;
			}
			set
			{
				mChange = value;
			}
		}

		public string 	open
		{
			get
			{
				return mOpen;
			}
			set
			{
				mOpen = value;
			}
		}

		public string 	high
		{
			get
			{
				return mHigh;
			}
			set
			{
				mHigh = value;
			}
		}

		public string 	low
		{
			get
			{
				return mLow;
			}
			set
			{
				mLow = value;
			}
		}

		public string 	volume
		{
			get
			{
				return mVolume;
			}
			set
			{
				mVolume = value;
			}
		}

		public string	MktCap
		{
			get
			{
				return mMktCap;
			}
			set
			{
				mMktCap = value;
			}
		}

		public string 	PrevClose
		{
			get
			{
				return mPrevClose;
			}
			set
			{
				mPrevClose = value;
			}
		}

		public string 	PctChange
		{
			get
			{
				return mPctChg;
			}
			set
			{
				mPctChg = value;
			}
		}

		public string 	AnnRange
		{
			get
			{
				return mAnnRange;
			}
			set
			{
				mAnnRange = value;
			}
		}

		public string	earns
		{
			get
			{
				return mEarns;
			}
			set
			{
				mEarns = value;
			}
		}

		public string 	PE
		{
			get
			{
				return mPE;
			}
			set
			{
				mPE = value;
			}
		}

		public string	name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}
		#endregion
	}

	public partial class ticker : System.Windows.Forms.Form
	{
		nsettingsdlg.settingsdlg	options;
		npreference.preference		pref;

		/// <summary>
		/// OnMouseMove subtracts this point from the cursor's screen position to place the window.
		/// </summary>
		Point	MsDownPt;
		bool	mWinMoving;
		bool	mWinResize;
		Color	mParentBackColor;
		ContextMenu	rmenu;
		
		public nquote.quote					quotes;
		
		ndisplaydata.displaydata			disp;
		string				squote;

		/// <summary>
		/// Gate for the timer and resize handlers, which use disp and quotes. It stays false until
		/// the constructor has built both, and becomes false again after Exit.
		/// </summary>
		public bool bReadyForUpdates;

		private System.Windows.Forms.Timer GetStockTimer;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Rounded-up font size in points; for example, 8.5 gives 9.
		/// </summary>
		public int FontWidth;

		/// <summary>
		/// mQList is keyed by symbol and holds only stocks whose display flag is set; mQAllStkList
		/// is filled by the preference object.
		/// </summary>
		SortedList	mQList;		//Scrolling List
		SortedList	mQAllStkList;	//All stocks retrieved

		#region Form Settings

		/// <summary>
		/// The order matters: the preference object fills mQAllStkList before LoadDisplayList
		/// filters it, and the quote and display objects are built only after the lists exist. Any
		/// exception goes on to the caller.
		/// </summary>
		public ticker()
		{
			try
			{
				InitializeComponent();
				mQList		= new SortedList();
				mQAllStkList	= new SortedList();

				bReadyForUpdates	= false;
				WinMoving		= false;

				pref = new npreference.preference(mQAllStkList);
				
				LoadSettings();
				LoadDisplayList();

				quotes = new nquote.quote(this);
				SetDisplayLocations();
				disp = new ndisplaydata.displaydata(this);
				disp.BeginDisplay();
				BuildRightMouseMenu();
				Show();
				bReadyForUpdates = true;
			}
			catch(System.Exception)
			{
				// The caller tells the user that the ticker could not be shown.
				throw;
			}
		}

		public void LoadSettings()
		{
			// The preference object holds the options; its starting values are an 8-point
			// Verdana, opaque, top-most ticker asking for quotes every 360000 ms (6 minutes).
			// FontWidth follows the font's size, as in SetDisplayLocations.
			FontWidth = (int)Math.Ceiling(pref.FontDisplay.SizeInPoints);
			Font = pref.FontDisplay;
			Opacity = pref.Opacity;
			// This replaces the 10000 ms interval set in InitializeComponent.
			GetStockTimer.Interval = pref.RefreshTime;
			TopMost = pref.TopMost;
		}		

		public void LoadDisplayList()
		{
			stock s;
			// SortedList.Add throws ArgumentException for a symbol already in mQList, so mQList
			// must not already hold these symbols when this runs.
			for(int i=0;i<mQAllStkList.Count;i++)
			{
				s = (stock)mQAllStkList.GetByIndex(i);
				if(true == s.display)
				{
					mQList.Add(s.symbol,s);
				}
			}
		}


		/// <summary>
		/// components owns GetStockTimer, so disposing it also stops and releases the timer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up the timer, enabled from the start with a 10-second interval that LoadSettings
		/// later replaces. Also sets the 888 by 26 white client area with no control box, and wires
		/// the resize and mouse handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			GetStockTimer = new System.Windows.Forms.Timer(this.components);
			
			this.GetStockTimer.Enabled = true;
			this.GetStockTimer.Interval = 10000;
			this.GetStockTimer.Tick += new System.EventHandler(this.OnStockTimerTick);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

			this.BackColor = System.Drawing.Color.White;
			
			this.ClientSize = new System.Drawing.Size(888, 26);
			this.ControlBox = false;
			this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Name = "ticker";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Resize += new System.EventHandler(this.ticker_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
		}
		#endregion

		#region Properties
		public Point MouseDownPt
		{
			get
			{
				return MsDownPt;
			}
			set
			{
				MsDownPt = value;
			}
		}

		public bool WinMoving
		{
			get
			{
				return mWinMoving;
			}
			set
			{
				mWinMoving = value;
			}
		}

		public bool WinResize
		{
			get
			{
				return mWinResize;
			}
			set
			{
				mWinResize = value;
			}
		}

		public Color ParentBackColor
		{
			get
			{
				return mParentBackColor;
			}
			set
			{
				mParentBackColor = value;
			}
		}


		/// <summary>
		/// The interval is in milliseconds and is read from and written to the timer directly;
		/// Timer rejects values of zero or less with ArgumentOutOfRangeException.
		/// </summary>
		public int QuoteInterval
		{
			get
			{
				return GetStockTimer.Interval;
			}
			set
			{
				GetStockTimer.Interval = value;
			}
		}

		public SortedList GetStockDisplayList
		{
			get
			{
				return mQList;
			}
		}

		public SortedList GetStockList
		{
			get
			{
				return mQAllStkList;
			}
		}

		public npreference.preference GetPreferences
		{
			get
			{
				return pref;
			}
		}

		public ndisplaydata.displaydata GetDisplay
		{
			get
			{
				return disp;
			}
		}

		public bool ReadyForUpdate
		{
			get
			{
				return bReadyForUpdates;
			}
			set
			{
				bReadyForUpdates = value;
			}
		}

		#endregion
		#region Event Handling
		/// <summary>
		/// Builds the Exit and Settings... items; Exit, at index 0, is marked as the default item.
		/// </summary>
		private void BuildRightMouseMenu()
		{
			MenuItem[] menuitems =
				new MenuItem[] { new MenuItem("Exit",new EventHandler(OnExit)), new MenuItem("Settings...",new EventHandler(OnSettings)) };

			rmenu = new ContextMenu(menuitems);
			menuitems[0].DefaultItem = true;
		}

		private void OnExit(object o, EventArgs e)
		{
			// Cleared before hiding so that later timer ticks skip the quote fetch. The window is
			// hidden, not closed, and the timer keeps running.
			bReadyForUpdates = false;
			Hide();
		}
			
		private void OnSettings(object o, EventArgs e)
		{
			// Each click makes a new dialog, given this form, and the previous reference is
			// dropped.
			options = new nsettingsdlg.settingsdlg(this);
			options.Show();
		}

		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(WinMoving)
			{
				// Example: a cursor at (500, 300) and MsDownPt at (40, 10) put the window's
				// top-left corner at (460, 290).
				Point newpos = new Point((Cursor.Position.X ) - MsDownPt.X , Cursor.Position.Y - MsDownPt.Y);
				DesktopLocation = newpos;
			}
		}

		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Ends any drag, so further mouse moves leave the window where it is.
			WinMoving = false;
		}
		
		//Get new stock data
		private void OnStockTimerTick(object sender, System.EventArgs e)
		{
			// This Windows Forms timer ticks on the UI thread, so the form waits while
			// GetQuoteFromServer runs between the suspend and resume calls.
			if(bReadyForUpdates)
			{
				disp.SuspendDisplay();
				quotes.GetQuoteFromServer();
				disp.ResumeDisplay();
			}
		}
		
		private void ticker_Resize(object sender, System.EventArgs e)
		{
			if(bReadyForUpdates)
			{
				GetDisplay.SuspendDisplay();
				// A fresh Graphics object is made for the new client size, and the previous one is
				// released.
				GetDisplay.dc.Dispose();
				GetDisplay.dc	= this.CreateGraphics();
				GetDisplay.ResumeDisplay();
			}
		}
		#endregion
	}
}
