/*
 * Builds and starts the program's main window, and saves its data again when the window is
 * disposed. The constructor builds the designer layout, then loads the saved configuration that
 * almost every later step reads: logging, the internet check, indicator setup, the chart panel's
 * date window, the portfolio and watch list, the optional IQFeed helper and the shared data update
 * centre. It then sets the date range, the default chart template, the theme and the version
 * check. If a later step throws, the error is reported, a shutdown flag is set and the reset event
 * is signalled. Dispose writes the watch list, portfolio and configuration back before releasing
 * components.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using TD.SandBar;
using System.Runtime.InteropServices;
using System.Threading;
using PelveVan;
using System.Diagnostics;

namespace GALVEFEN
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region [ Class Members ]
		/// <summary>
		/// Created in the constructor from the loaded configuration, so nothing can log before
		/// masterConfig has been loaded.
		/// </summary>
		private TTLogger ttLogger;

		private StatusBar statusBar1;
		private int controlSpacing;
		private DateTimePicker dateTo;
		private DateTimePicker dateFrom;
		/// <summary>
		/// Built in the constructor and placed inside technicalGroup; its chart's date filter is
		/// set from the configured number of display days.
		/// </summary>
		private PricePanel pricePanel;
		private System.Windows.Forms.GroupBox configurationGroup;
		private System.Windows.Forms.Button buttonBuy;
		private System.Windows.Forms.Button buttonSell;
		private string m_equity;
		/// <summary>
		/// Loaded once in the constructor and read by most later startup steps; Dispose saves it if
		/// it is not null.
		/// </summary>
		private MasterConfig masterConfig;
		/// <summary>
		/// Loaded in the constructor under the name "Portfolio" and saved in Dispose; it stays null
		/// if construction fails before the load.
		/// </summary>
		private Portfolio portfolio;
		/// <summary>
		/// A second Portfolio, loaded under the name "Watch", which is saved and loaded the same
		/// way as the holdings.
		/// </summary>
		private Portfolio watch;
		/// <summary>
		/// Fetched from DataUpdateCentre only after this form has been registered with it.
		/// </summary>
		private DataUpdateCentre dataUpdateCentre;
		private System.Windows.Forms.CheckBox showPositions;
		private ToolBoxLib.ToolBox toolBox;
		private pieChartData myChartData;
		private bool pieChartDirty;
		private bool pieNavigate;
		private ArrayList m_posts;
		private SavedCharts savedCharts;
		private nticker.ticker m_ticker;
		private System.Windows.Forms.Panel panelx;
		private System.Windows.Forms.Panel configurationPanel;
		private System.Windows.Forms.TabControl configurationTabs;
		private System.Windows.Forms.TabPage purchases;
		private System.Windows.Forms.TabPage dividends;
		private System.Windows.Forms.TabPage structure;
		private System.Windows.Forms.GroupBox portfolioDistribution;
		private System.Windows.Forms.GroupBox equityDet;
		private System.Windows.Forms.DataGrid purchasesGrid;
		private System.Windows.Forms.DataGrid dividendsGrid;
		private System.Windows.Forms.Button addDividend;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lastPrice;
		private System.Windows.Forms.Label lastPriceDate;
		private System.Windows.Forms.Label currentHoldings;
		private System.Windows.Forms.GroupBox technicalGroup;
		private FlatComboBox periodComboBox;
		private System.Windows.Forms.TabPage risk;
		private System.Windows.Forms.Button evaluateRisk;
		private System.Windows.Forms.Label label3;
		private FlatComboBox sectorComboBox;
		private System.Windows.Forms.Button split;
		private System.Windows.Forms.Button join;
		private System.Windows.Forms.DataGrid structureGrid;
		private System.Windows.Forms.CheckBox enableFilter;
		private System.Windows.Forms.TabPage value;
		private System.Windows.Forms.Panel valuePanel;
		private System.Windows.Forms.Panel valueDataPriceAxis;
		private System.Windows.Forms.GroupBox postsGroup;
		private System.Windows.Forms.ColumnHeader equityColumn;
		private System.Windows.Forms.ColumnHeader dateColumn;
		private System.Windows.Forms.ColumnHeader titleColumn;
		private System.Windows.Forms.ListView postsListView;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tabPage1;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer1;
		private System.Windows.Forms.Button executeReport;
		private FlatComboBox reportToExecute;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox currentCapital;
		private System.Windows.Forms.Button updateButton;
		private System.Windows.Forms.GroupBox capitalGroupBox;
		private System.Windows.Forms.Label equityLabel;
		private System.Windows.Forms.GroupBox notAvailableGroup;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.TextBox quickChartEquity;
		private System.Windows.Forms.Button quickButton;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Windows.Forms.GroupBox alertGroup;
		private FlatComboBox leftAttribute;
		private FlatComboBox alertOperator;
		private System.Windows.Forms.TextBox leftValue;
		private System.Windows.Forms.TextBox rightValue;
		private FlatComboBox rightAttribute;
		private SavedChart m_defaultTemplate;
		private System.Windows.Forms.TabControl portfolioTabs;
		private System.Windows.Forms.TabPage holdingsTab;
		private System.Windows.Forms.TabPage reportsTab;
		private System.Windows.Forms.DataGrid holdingsGrid;
		/// <summary>
		/// Set to false at startup, and the three collaboration menu items are disabled to match.
		/// </summary>
		private bool collaborationEnabled;
		private bool firstLoad;
		private Thread startupThread;
		/// <summary>
		/// Set to true when initialisation throws, together with signalling myResetEvent.
		/// </summary>
		private bool shutdownStartupThread;
		private System.Windows.Forms.CheckBox dynamicScalesCheckBox;
		private FlatComboBox chartStyleCombo;
		private FlatComboBox templateCombo;
		private System.Windows.Forms.Label currentTemplateLabel;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.GroupBox watchGroup;
		private System.Windows.Forms.DataGrid watchGrid;
		private CrystalDecisions.Windows.Forms.CrystalReportViewer crystalReportViewer2;
		private System.Windows.Forms.Button executeReport2;
		private FlatComboBox reportToExecute2;
		private System.Windows.Forms.Label equityHeading;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.Label drawingColor;
		private System.Windows.Forms.DataGrid alertGrid;
		private System.Windows.Forms.Button addAlertButton;
		private System.Windows.Forms.Button deleteAlertButton;
		private System.Windows.Forms.TextBox alertEquity;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Button refreshAlertsButton;
		private System.Windows.Forms.ContextMenu old_treeViewMenu;
		private ContextMenu old_panelMenu;
		private SandBarManager sandBarManager1;
		private ToolBarContainer leftSandBarDock;
		private ToolBarContainer bottomSandBarDock;
		private ToolBarContainer topSandBarDock;
		private MenuBar menuBar1;
		private MenuBarItem fileMenu;
		private MenuButtonItem printMenu;
		private MenuButtonItem printPreview;
		private MenuButtonItem exit;
		private MenuBarItem configMenu;
		private MenuButtonItem internetAvailable;
		private MenuButtonItem proxyConfiguration;
		private MenuButtonItem autoUpdate;
		private MenuButtonItem riskProfileMenuItem;
		private MenuButtonItem dataProfileMenu;
		private MenuButtonItem manageSectorsMenu;
		private MenuButtonItem manageIndicesMenu;
		private MenuButtonItem userDetailsMenu;
		private MenuButtonItem wizardMenu;
		private MenuBarItem menuItem1;
		private MenuButtonItem collaborationNewPost;
		private MenuButtonItem collaborationGetPosts;
		private MenuButtonItem collaborationOptions;
		private MenuBarItem menuItem4;
		private MenuButtonItem importMarkersMenu;
		private MenuBarItem menuItem2;
		private MenuButtonItem aboutCyneNor;
		private MenuButtonItem menuItem3;
		private MenuButtonItem agreementMenu;
		private ContextMenu treeViewMenu;
		private ContextMenu panelMenu;
		private TD.SandBar.ToolBar toolBar1;
		private ButtonItem printChart;
		private ButtonItem printPreviewChart;
		private ButtonItem zoomXIn;
		private ButtonItem zoomXOut;
		private ButtonItem removeXZoom;
		private ButtonItem findHome;
		private ButtonItem addPanel;
		private ButtonItem removePanel;
		private ButtonItem saveTemplate;
		private ButtonItem loadTemplate;
		private ButtonItem trendLineButton;
		private ButtonItem highlightButton;
		private ButtonItem fibonacciButton;
		private ButtonItem fibonacciVertical;
		private ButtonItem markerButton;
		private ButtonItem resetButton;
		private ButtonItem portfolioButton;
		private ButtonItem technicalButton;
		private ButtonItem candidatesButton;
		private ButtonItem alertsButton;
		private TD.SandBar.ToolBar mainToolBar;
		private ContainerBar rightContainer;
		private ButtonItem linksButton;
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
		private FlatComboBox watchLists;
		private FlatComboBox watchMembers;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button addWatch;
		private System.Windows.Forms.Button removeWatch;
		private System.Windows.Forms.Button removeMember;
		private System.Windows.Forms.Button addMember;
		private ContainerBarClientPanel portfolioAndWatch;
		private ContainerBarClientPanel technicalAnalysis;
		private ContainerBar containerBar1;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button pickColour;
		private System.Windows.Forms.Button scrollLeft;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button scrollDown;
		private System.Windows.Forms.Button scrollRight;
		private System.Windows.Forms.Button scrollUp;
		private MenuBarItem viewMenu;
		private MenuButtonItem portfolioMenu;
		private MenuButtonItem technicalMenu;
		private MenuButtonItem candidatesMenu;
		private MenuButtonItem alertsMenu;
		private MenuButtonItem linksMenu;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private FlatComboBox savedChartEquities;
		private FlatComboBox savedChartsCombo;
		private System.Windows.Forms.Button loadSavedChart;
		private System.Windows.Forms.Button saveChart;
		private ContainerBar candidatesContainerBar;
		private ToolBarContainer rightSandBarDock;
		private ContainerBarClientPanel candidatesPanel;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Button searchButton;
		private FlatComboBox indexSet;
		private System.Windows.Forms.CheckedListBox searchCheckedListBox;
		private System.Windows.Forms.TextBox searchPeriod;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.ListBox searchMatchList;
		private System.Windows.Forms.Button manageIndices;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private FlatComboBox scrollSpeed;
		private FlatComboBox scrollSensitivity;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.TextBox currentCapitalUpdate;
		private System.Windows.Forms.Button updateCapitalButton;
		private System.Windows.Forms.Button pageLeft;
		private System.Windows.Forms.Button pageRight;
		private System.Windows.Forms.Button helpScroll;
		private System.Windows.Forms.Button indexHelp;
		private System.Windows.Forms.Button membersHelp;
		private System.Windows.Forms.Button portfolioHelp;
		private System.Windows.Forms.Button capitalHelp;
		private System.Windows.Forms.Button loadChart;
		private System.Windows.Forms.Timer scrollTimer;
		private int autoScrollSpeed;
		private string autoScrollDirection;
		private MenuButtonItem evaluateRiskMenu;
		private MenuBarItem indicatorMenuBar;
		private MenuButtonItem themeMenu;
		private MenuButtonItem office2003LunaBlue;
		private MenuButtonItem office2003LunaGreen;
		private MenuButtonItem office2003LunaSilver;
		private MenuButtonItem office2003Standard;
		private MenuButtonItem office2002;
		private MenuButtonItem whidbey;
		private MenuButtonItem viewJournal;
		private MenuBarItem portfolioMenuBarItem;
		private MenuButtonItem mediaPlayer;
		private MenuButtonItem tickerMenuButtonItem;
		private MenuButtonItem dailyProfile;

		private System.Windows.Forms.Button valueScrollLeft;
		private System.Windows.Forms.Button valueScrollRight;
		private System.Windows.Forms.Button valueScrollUp;
		private System.Windows.Forms.Button valueScrollDown;
		/// <summary>
		/// Signalled in the constructor's error path only when it is not null; Set on an
		/// AutoResetEvent releases one waiting thread.
		/// </summary>
		private System.Threading.AutoResetEvent myResetEvent;
		private System.Windows.Forms.Button RemoveDividend;
		private System.Windows.Forms.Button EditDividendButton;
		private System.Windows.Forms.ComboBox ReportPeriod;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.ComboBox financialYears;
		private System.Windows.Forms.DateTimePicker reportFromDate;
		private System.Windows.Forms.DateTimePicker reportToDate;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.ComboBox ReportPeriodPort;
		private System.Windows.Forms.ComboBox financialYearsPort;
		private System.Windows.Forms.DateTimePicker reportToDatePort;
		private System.Windows.Forms.DateTimePicker reportFromDatePort;
		/// <summary>
		/// Stays null unless the configuration turns IQFeed on.
		/// </summary>
		private IQFeedHelper m_feedHelper = null;

		#endregion

		#region [ Native Methods ]
		/// <summary>
		/// Win32 import that returns the handle of the desktop window.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
		private static extern IntPtr GetDesktopWindow();

		/// <summary>
		/// Win32 import that returns a device context for a whole window, including its non-client
		/// area, which can serve as a BitBlt source.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetWindowDC")]
		private static extern IntPtr GetWindowDC(IntPtr hwnd);

		/// <summary>
		/// Win32 import that copies a block of pixels from one device context to another; dwRop
		/// selects the raster operation.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "BitBlt")]
		private static extern ulong BitBlt(IntPtr hDestDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);
		#endregion

		#region [ Initialisation and Shutdown ]
		/// <summary>
		/// Runs in two stages: the designer layout in its own try block, then the application
		/// setup, whose failure is reported but leaves the form undisposed.
		/// </summary>
		public Form1()
		{
			try
			{
				InitializeComponent();
				// With AllPaintingInWmPaint and Opaque set, the form skips background erasing and
				// does all its drawing in WM_PAINT, so the background is not cleared before each
				// repaint.
				this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque, true);
			}
			catch
			{
				// If the designer code throws, the form is disposed and construction ends here;
				// Main then starts nothing.
				MessageBox.Show("Your installation is not correct, please reinstall or contact " + TTBuildInfo.CYNENOR_SUPPORT_EMAIL);
				Dispose();
				return;
			}
			try
			{
				// In the NetQuote build the icon is taken from Netquote.ico, found relative to the
				// current working directory, and only if that file exists; otherwise the designer
				// icon remains.
				if (TTBuildInfo.TTNetQuoteVersion)
				{
					if (System.IO.File.Exists("Netquote.ico"))
					{
						this.Icon = new System.Drawing.Icon("Netquote.ico");
					}
				}
				firstLoad = true;
				collaborationEnabled = false;
				collaborationNewPost.Enabled = collaborationEnabled;
				collaborationGetPosts.Enabled = collaborationEnabled;
				collaborationOptions.Enabled = collaborationEnabled;
				// load returns the object to use, so the result replaces the empty instance that
				// was created only to call it.
				masterConfig = new MasterConfig();
				masterConfig = masterConfig.load();

				ttLogger = new TTLogger(masterConfig);
				ttLogger.logDebug("Logger Initialised");

				// The check runs on the constructor's thread, so the status text shows while it
				// blocks and then goes back to Ready.
				statusBar1.Text = "Checking for an internet connection";
				masterConfig.testInternetConnection("");
				statusBar1.Text = "Ready";

				// Indicators are set up from the configured home folder before the price panel
				// that displays them is created.
				Indicators.InitialiseIndicators(masterConfig.masterHome);

				pricePanel = new PricePanel();
				ttLogger.logDebug("Price Panel Created");
				pricePanel.Parent = this.technicalGroup;

				// Caps the display window at 5000 days; for example, a saved value of 7300 becomes
				// 5000, so the chart starts about 13.7 years back.
				if (masterConfig.defaultDisplayDays > 5000)
				{
					masterConfig.defaultDisplayDays = 5000;
				}
				// Converting the date to a short date string and back removes the time of day; at
				// 14:35 with 30 display days, the filter runs from midnight 30 days ago to
				// midnight today. Both conversions use the current culture.
				pricePanel.currentChart.filterFromDate = Convert.ToDateTime(DateTime.Now.AddDays(-1 * masterConfig.defaultDisplayDays).ToShortDateString());
				pricePanel.currentChart.filterToDate = Convert.ToDateTime(DateTime.Now.ToShortDateString());
				// The crosshair, internet and auto-update settings are copied from the
				// configuration onto their controls.
				pricePanel.enableCrosshairs.Checked = masterConfig.enableCrosshairs;
				internetAvailable.Checked = masterConfig.internetAvailable;
				autoUpdate.Checked = masterConfig.autoUpdate;

				this.portfolio = new Portfolio("Portfolio");
				// As with the configuration, the loaded Portfolio replaces the placeholder, and
				// both loads read from the same configuration.
				portfolio = portfolio.load(masterConfig);
				ttLogger.logDebug("Portfolio Loaded");

				this.watch = new Portfolio("Watch");
				watch = watch.load(masterConfig);
				ttLogger.logDebug("Watch List Loaded");

				// Without IQFeed, m_feedHelper keeps its null initial value.
				if (masterConfig.useIQFeed == true)
				{
					m_feedHelper = IQFeedHelper.getIQFeedHelper(this);
				}
				// The form is registered before the update centre is fetched, so the centre is
				// obtained with this form already known to it.
				DataUpdateCentre.RegisterMainForm(this);
				
				dataUpdateCentre = DataUpdateCentre.getDataUpdateCentre();
				
				ttLogger.logDebug("Data Update Centre Created");

				if (masterConfig.defaultDisplayDays > 5000)
				{
					masterConfig.defaultDisplayDays = 5000;
				}
				// The To date is now and the From date comes from the configuration, based on the
				// period combo's current text.
				this.dateTo.Value = DateTime.Now;
				this.dateFrom.Value = masterConfig.getFromDate(this.dateTo.Value, periodComboBox.Text);

				enableFilter.Checked = masterConfig.enableFilter;

				// Runs after pricePanel has been created and its date filter set.
				loadDefaultTemplate();
				ttLogger.logDebug("Default Template Loaded");
				
				loadTheme();
				CheckVersion();
			}
			catch (Exception ex)
			{
				// Reports the failure through a fresh configuration load, because masterConfig may
				// not have been assigned yet; any error here is swallowed so the message box below
				// still appears.
				try
				{
					MasterConfig x = new MasterConfig();
					x = x.load();
					x.testInternetConnection(ex.ToString());
				}
				catch(Exception)
				{
				}

				// The message gives the exception's message and stack trace so the user can pass
				// them to support.
				MessageBox.Show(
					"A critical error occured while initialising " + 
					TTBuildInfo.CYNENOR_NAME +
					".\r\n" +
					"Contact " +
					TTBuildInfo.CYNENOR_SUPPORT_EMAIL +
					" with the following message:\r\n" +
					ex.Message + "\r\n" + ex.StackTrace);
				// The shutdown flag is set before the event is signalled, so a thread woken by the
				// event can already see the flag.
				shutdownStartupThread=true;
				if (myResetEvent != null)
				{
					myResetEvent.Set();
				}
			}
		}

		/// <summary>
		/// Also runs when the constructor disposes the form after a designer failure; the fields
		/// are still null then, so nothing is saved.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The watch list is saved first, then the portfolio, then the configuration they were
			// saved through; each is skipped if it is null.
			if (watch != null)
			{
				watch.save(masterConfig);
			}
			if (portfolio != null)
			{
				portfolio.save(masterConfig);
			}
			if(masterConfig != null)
			{
				masterConfig.save();
			}
			// The designer components are released only on an explicit Dispose, but the saves
			// above run on both paths.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// The base Form dispose runs last, after the data has been saved.
			base.Dispose( disposing );
		}
		#endregion
	}
}
