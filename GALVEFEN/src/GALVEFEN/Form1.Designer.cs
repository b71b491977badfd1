using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// The main window's controls: the menu bar and tool bars at the top, one side panel (container
	/// bar) per view on the right, and the view groups filling the rest, of which the view handlers
	/// show one at a time. Form1_Resize docks the groups; technicalGroup_Resize and
	/// configurationGroup_Resize place the controls inside them.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.sandBarManager1 = new TD.SandBar.SandBarManager(this.components);
			this.topSandBarDock = new TD.SandBar.ToolBarContainer();
			this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
			this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
			this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
			this.menuBar1 = new TD.SandBar.MenuBar();
			this.fileMenu = new TD.SandBar.MenuBarItem();
			this.printMenu = new TD.SandBar.MenuButtonItem();
			this.printPreview = new TD.SandBar.MenuButtonItem();
			this.exit = new TD.SandBar.MenuButtonItem();
			this.configMenu = new TD.SandBar.MenuBarItem();
			this.internetAvailable = new TD.SandBar.MenuButtonItem();
			this.proxyConfiguration = new TD.SandBar.MenuButtonItem();
			this.autoUpdate = new TD.SandBar.MenuButtonItem();
			this.riskProfileMenuItem = new TD.SandBar.MenuButtonItem();
			this.dataProfileMenu = new TD.SandBar.MenuButtonItem();
			this.manageSectorsMenu = new TD.SandBar.MenuButtonItem();
			this.manageIndicesMenu = new TD.SandBar.MenuButtonItem();
			this.userDetailsMenu = new TD.SandBar.MenuButtonItem();
			this.wizardMenu = new TD.SandBar.MenuButtonItem();
			this.themeMenu = new TD.SandBar.MenuButtonItem();
			this.office2003LunaBlue = new TD.SandBar.MenuButtonItem();
			this.office2003LunaGreen = new TD.SandBar.MenuButtonItem();
			this.office2003LunaSilver = new TD.SandBar.MenuButtonItem();
			this.office2003Standard = new TD.SandBar.MenuButtonItem();
			this.office2002 = new TD.SandBar.MenuButtonItem();
			this.whidbey = new TD.SandBar.MenuButtonItem();
			this.mediaPlayer = new TD.SandBar.MenuButtonItem();
			this.menuItem1 = new TD.SandBar.MenuBarItem();
			this.collaborationNewPost = new TD.SandBar.MenuButtonItem();
			this.collaborationGetPosts = new TD.SandBar.MenuButtonItem();
			this.collaborationOptions = new TD.SandBar.MenuButtonItem();
			this.menuItem4 = new TD.SandBar.MenuBarItem();
			this.importMarkersMenu = new TD.SandBar.MenuButtonItem();
			this.evaluateRiskMenu = new TD.SandBar.MenuButtonItem();
			this.viewJournal = new TD.SandBar.MenuButtonItem();
			this.tickerMenuButtonItem = new TD.SandBar.MenuButtonItem();
			this.dailyProfile = new TD.SandBar.MenuButtonItem();
			this.viewMenu = new TD.SandBar.MenuBarItem();
			this.portfolioMenu = new TD.SandBar.MenuButtonItem();
			this.technicalMenu = new TD.SandBar.MenuButtonItem();
			this.candidatesMenu = new TD.SandBar.MenuButtonItem();
			this.alertsMenu = new TD.SandBar.MenuButtonItem();
			this.linksMenu = new TD.SandBar.MenuButtonItem();
			this.portfolioMenuBarItem = new TD.SandBar.MenuBarItem();
			this.indicatorMenuBar = new TD.SandBar.MenuBarItem();
			this.menuItem2 = new TD.SandBar.MenuBarItem();
			this.menuItem3 = new TD.SandBar.MenuButtonItem();
			this.aboutCyneNor = new TD.SandBar.MenuButtonItem();
			this.agreementMenu = new TD.SandBar.MenuButtonItem();
			this.mainToolBar = new TD.SandBar.ToolBar();
			this.portfolioButton = new TD.SandBar.ButtonItem();
			this.technicalButton = new TD.SandBar.ButtonItem();
			this.candidatesButton = new TD.SandBar.ButtonItem();
			this.alertsButton = new TD.SandBar.ButtonItem();
			this.linksButton = new TD.SandBar.ButtonItem();
			this.toolBar1 = new TD.SandBar.ToolBar();
			this.printChart = new TD.SandBar.ButtonItem();
			this.printPreviewChart = new TD.SandBar.ButtonItem();
			this.zoomXIn = new TD.SandBar.ButtonItem();
			this.zoomXOut = new TD.SandBar.ButtonItem();
			this.removeXZoom = new TD.SandBar.ButtonItem();
			this.findHome = new TD.SandBar.ButtonItem();
			this.addPanel = new TD.SandBar.ButtonItem();
			this.removePanel = new TD.SandBar.ButtonItem();
			this.saveTemplate = new TD.SandBar.ButtonItem();
			this.loadTemplate = new TD.SandBar.ButtonItem();
			this.trendLineButton = new TD.SandBar.ButtonItem();
			this.highlightButton = new TD.SandBar.ButtonItem();
			this.fibonacciButton = new TD.SandBar.ButtonItem();
			this.fibonacciVertical = new TD.SandBar.ButtonItem();
			this.markerButton = new TD.SandBar.ButtonItem();
			this.resetButton = new TD.SandBar.ButtonItem();
			this.rightContainer = new TD.SandBar.ContainerBar();
			this.portfolioAndWatch = new TD.SandBar.ContainerBarClientPanel();
			this.label9 = new System.Windows.Forms.Label();
			this.watchLists = new GALVEFEN.FlatComboBox();
			this.portfolioHelp = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.watchMembers = new GALVEFEN.FlatComboBox();
			this.membersHelp = new System.Windows.Forms.Button();
			this.addMember = new System.Windows.Forms.Button();
			this.removeMember = new System.Windows.Forms.Button();
			this.loadChart = new System.Windows.Forms.Button();
			this.label23 = new System.Windows.Forms.Label();
			this.currentCapitalUpdate = new System.Windows.Forms.TextBox();
			this.updateCapitalButton = new System.Windows.Forms.Button();
			this.capitalHelp = new System.Windows.Forms.Button();
			this.containerBar1 = new TD.SandBar.ContainerBar();
			this.technicalAnalysis = new TD.SandBar.ContainerBarClientPanel();
			this.label11 = new System.Windows.Forms.Label();
			this.drawingColor = new System.Windows.Forms.Label();
			this.pickColour = new System.Windows.Forms.Button();
			this.label12 = new System.Windows.Forms.Label();
			this.scrollUp = new System.Windows.Forms.Button();
			this.scrollLeft = new System.Windows.Forms.Button();
			this.scrollRight = new System.Windows.Forms.Button();
			this.scrollDown = new System.Windows.Forms.Button();
			this.pageLeft = new System.Windows.Forms.Button();
			this.pageRight = new System.Windows.Forms.Button();
			this.helpScroll = new System.Windows.Forms.Button();
			this.label20 = new System.Windows.Forms.Label();
			this.scrollSpeed = new GALVEFEN.FlatComboBox();
			this.label21 = new System.Windows.Forms.Label();
			this.scrollSensitivity = new GALVEFEN.FlatComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.savedChartEquities = new GALVEFEN.FlatComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.savedChartsCombo = new GALVEFEN.FlatComboBox();
			this.loadSavedChart = new System.Windows.Forms.Button();
			this.saveChart = new System.Windows.Forms.Button();
			this.candidatesContainerBar = new TD.SandBar.ContainerBar();
			this.candidatesPanel = new TD.SandBar.ContainerBarClientPanel();
			this.label16 = new System.Windows.Forms.Label();
			this.indexSet = new GALVEFEN.FlatComboBox();
			this.indexHelp = new System.Windows.Forms.Button();
			this.manageIndices = new System.Windows.Forms.Button();
			this.label17 = new System.Windows.Forms.Label();
			this.searchCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.label18 = new System.Windows.Forms.Label();
			this.searchPeriod = new System.Windows.Forms.TextBox();
			this.searchButton = new System.Windows.Forms.Button();
			this.label19 = new System.Windows.Forms.Label();
			this.searchMatchList = new System.Windows.Forms.ListBox();
			this.technicalGroup = new System.Windows.Forms.GroupBox();
			this.quickChartEquity = new System.Windows.Forms.TextBox();
			this.quickButton = new System.Windows.Forms.Button();
			this.equityHeading = new System.Windows.Forms.Label();
			this.equityLabel = new System.Windows.Forms.Label();
			this.currentTemplateLabel = new System.Windows.Forms.Label();
			this.templateCombo = new GALVEFEN.FlatComboBox();
			this.chartStyleCombo = new GALVEFEN.FlatComboBox();
			this.periodComboBox = new GALVEFEN.FlatComboBox();
			this.enableFilter = new System.Windows.Forms.CheckBox();
			this.showPositions = new System.Windows.Forms.CheckBox();
			this.dynamicScalesCheckBox = new System.Windows.Forms.CheckBox();
			this.dateFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTo = new System.Windows.Forms.DateTimePicker();
			this.configurationGroup = new System.Windows.Forms.GroupBox();
			this.portfolioDistribution = new System.Windows.Forms.GroupBox();
			this.panelx = new System.Windows.Forms.Panel();
			this.equityDet = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lastPrice = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lastPriceDate = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.currentHoldings = new System.Windows.Forms.Label();
			this.configurationTabs = new System.Windows.Forms.TabControl();
			this.purchases = new System.Windows.Forms.TabPage();
			this.configurationPanel = new System.Windows.Forms.Panel();
			this.buttonBuy = new System.Windows.Forms.Button();
			this.buttonSell = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.purchasesGrid = new System.Windows.Forms.DataGrid();
			this.dividends = new System.Windows.Forms.TabPage();
			this.addDividend = new System.Windows.Forms.Button();
			this.EditDividendButton = new System.Windows.Forms.Button();
			this.RemoveDividend = new System.Windows.Forms.Button();
			this.dividendsGrid = new System.Windows.Forms.DataGrid();
			this.structure = new System.Windows.Forms.TabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.sectorComboBox = new GALVEFEN.FlatComboBox();
			this.structureGrid = new System.Windows.Forms.DataGrid();
			this.risk = new System.Windows.Forms.TabPage();
			this.evaluateRisk = new System.Windows.Forms.Button();
			this.value = new System.Windows.Forms.TabPage();
			this.valueScrollLeft = new System.Windows.Forms.Button();
			this.valueScrollRight = new System.Windows.Forms.Button();
			this.valuePanel = new System.Windows.Forms.Panel();
			this.valueDataPriceAxis = new System.Windows.Forms.Panel();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.label5 = new System.Windows.Forms.Label();
			this.reportToExecute = new GALVEFEN.FlatComboBox();
			this.label24 = new System.Windows.Forms.Label();
			this.ReportPeriod = new System.Windows.Forms.ComboBox();
			this.label25 = new System.Windows.Forms.Label();
			this.financialYears = new System.Windows.Forms.ComboBox();
			this.label26 = new System.Windows.Forms.Label();
			this.reportFromDate = new System.Windows.Forms.DateTimePicker();
			this.reportToDate = new System.Windows.Forms.DateTimePicker();
			this.executeReport = new System.Windows.Forms.Button();
			this.crystalReportViewer1 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.portfolioTabs = new System.Windows.Forms.TabControl();
			this.holdingsTab = new System.Windows.Forms.TabPage();
			this.holdingsGrid = new System.Windows.Forms.DataGrid();
			this.reportsTab = new System.Windows.Forms.TabPage();
			this.label27 = new System.Windows.Forms.Label();
			this.reportToExecute2 = new GALVEFEN.FlatComboBox();
			this.label28 = new System.Windows.Forms.Label();
			this.ReportPeriodPort = new System.Windows.Forms.ComboBox();
			this.label29 = new System.Windows.Forms.Label();
			this.financialYearsPort = new System.Windows.Forms.ComboBox();
			this.reportFromDatePort = new System.Windows.Forms.DateTimePicker();
			this.reportToDatePort = new System.Windows.Forms.DateTimePicker();
			this.executeReport2 = new System.Windows.Forms.Button();
			this.crystalReportViewer2 = new CrystalDecisions.Windows.Forms.CrystalReportViewer();
			this.capitalGroupBox = new System.Windows.Forms.GroupBox();
			this.currentCapital = new System.Windows.Forms.TextBox();
			this.updateButton = new System.Windows.Forms.Button();
			this.watchGroup = new System.Windows.Forms.GroupBox();
			this.watchGrid = new System.Windows.Forms.DataGrid();
			this.postsGroup = new System.Windows.Forms.GroupBox();
			this.postsListView = new System.Windows.Forms.ListView();
			this.equityColumn = new System.Windows.Forms.ColumnHeader();
			this.dateColumn = new System.Windows.Forms.ColumnHeader();
			this.titleColumn = new System.Windows.Forms.ColumnHeader();
			this.notAvailableGroup = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.alertGroup = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.alertEquity = new System.Windows.Forms.TextBox();
			this.leftAttribute = new GALVEFEN.FlatComboBox();
			this.leftValue = new System.Windows.Forms.TextBox();
			this.alertOperator = new GALVEFEN.FlatComboBox();
			this.rightAttribute = new GALVEFEN.FlatComboBox();
			this.rightValue = new System.Windows.Forms.TextBox();
			this.addAlertButton = new System.Windows.Forms.Button();
			this.deleteAlertButton = new System.Windows.Forms.Button();
			this.refreshAlertsButton = new System.Windows.Forms.Button();
			this.alertGrid = new System.Windows.Forms.DataGrid();
			this.axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.panelMenu = new System.Windows.Forms.ContextMenu();
			this.treeViewMenu = new System.Windows.Forms.ContextMenu();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.scrollTimer = new System.Windows.Forms.Timer(this.components);
			this.topSandBarDock.SuspendLayout();
			this.rightSandBarDock.SuspendLayout();
			this.rightContainer.SuspendLayout();
			this.portfolioAndWatch.SuspendLayout();
			this.containerBar1.SuspendLayout();
			this.technicalAnalysis.SuspendLayout();
			this.candidatesContainerBar.SuspendLayout();
			this.candidatesPanel.SuspendLayout();
			this.technicalGroup.SuspendLayout();
			this.configurationGroup.SuspendLayout();
			this.portfolioDistribution.SuspendLayout();
			this.equityDet.SuspendLayout();
			this.configurationTabs.SuspendLayout();
			this.purchases.SuspendLayout();
			this.configurationPanel.SuspendLayout();
			this.dividends.SuspendLayout();
			this.structure.SuspendLayout();
			this.risk.SuspendLayout();
			this.value.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.portfolioTabs.SuspendLayout();
			this.holdingsTab.SuspendLayout();
			this.reportsTab.SuspendLayout();
			this.capitalGroupBox.SuspendLayout();
			this.watchGroup.SuspendLayout();
			this.postsGroup.SuspendLayout();
			this.notAvailableGroup.SuspendLayout();
			this.alertGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// sandBarManager1
			// 
			this.sandBarManager1.OwnerForm = this;
			// 
			// topSandBarDock
			// 
			this.topSandBarDock.Controls.Add(this.menuBar1);
			this.topSandBarDock.Controls.Add(this.mainToolBar);
			this.topSandBarDock.Controls.Add(this.toolBar1);
			this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
			this.topSandBarDock.Manager = this.sandBarManager1;
			this.topSandBarDock.Name = "topSandBarDock";
			// 
			// bottomSandBarDock
			// 
			this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSandBarDock.Manager = this.sandBarManager1;
			this.bottomSandBarDock.Name = "bottomSandBarDock";
			// 
			// leftSandBarDock
			// 
			this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftSandBarDock.Manager = this.sandBarManager1;
			this.leftSandBarDock.Name = "leftSandBarDock";
			// 
			// rightSandBarDock
			// 
			this.rightSandBarDock.Controls.Add(this.rightContainer);
			this.rightSandBarDock.Controls.Add(this.containerBar1);
			this.rightSandBarDock.Controls.Add(this.candidatesContainerBar);
			this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightSandBarDock.Manager = this.sandBarManager1;
			this.rightSandBarDock.Name = "rightSandBarDock";
			// 
			// menuBar1
			// 
			this.menuBar1.DockLine = 0;
			this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.fileMenu, this.configMenu, this.menuItem1, this.menuItem4, this.viewMenu,
				this.portfolioMenuBarItem, this.indicatorMenuBar, this.menuItem2});
			this.menuBar1.Name = "menuBar1";
			this.menuBar1.OwnerForm = this;
			this.menuBar1.ButtonClick += new TD.SandBar.ToolBarItemEventHandler(this.menuBar1_ButtonClick);
			// 
			// fileMenu
			// 
			this.fileMenu.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.printMenu, this.printPreview, this.exit});
			this.fileMenu.Text = "&File";
			this.printMenu.Text = "&Print...";
			this.printMenu.Activate += new System.EventHandler(this.printMenu_Click);
			this.printPreview.Text = "Print Pre&view...";
			this.printPreview.Activate += new System.EventHandler(this.printPreview_Click);
			this.exit.BeginGroup = true;
			this.exit.Text = "E&xit";
			this.exit.Activate += new System.EventHandler(this.exit_Click);
			// 
			// configMenu
			// 
			this.configMenu.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.internetAvailable, this.proxyConfiguration, this.autoUpdate, this.riskProfileMenuItem,
				this.dataProfileMenu, this.manageSectorsMenu, this.manageIndicesMenu, this.userDetailsMenu,
				this.wizardMenu, this.themeMenu});
			this.configMenu.Text = "&Configuration";
			this.configMenu.Activate += new System.EventHandler(this.configMenu_Click);
			this.internetAvailable.Text = "&Internet Available";
			this.internetAvailable.Activate += new System.EventHandler(this.internetAvailable_Click);
			this.proxyConfiguration.Text = "&Proxy...";
			this.proxyConfiguration.Activate += new System.EventHandler(this.proxyConfiguration_Click);
			this.autoUpdate.Text = "&Auto Update Portfolio";
			this.autoUpdate.Activate += new System.EventHandler(this.autoUpdate_Click);
			this.riskProfileMenuItem.BeginGroup = true;
			this.riskProfileMenuItem.Text = "&Risk Profile...";
			this.riskProfileMenuItem.Activate += new System.EventHandler(this.riskProfileMenuItem_Click);
			this.dataProfileMenu.Text = "&Data Profile...";
			this.dataProfileMenu.Activate += new System.EventHandler(this.dataProfileMenu_Click);
			this.manageSectorsMenu.Text = "Manage &Sectors...";
			this.manageSectorsMenu.Activate += new System.EventHandler(this.manageSectorsMenu_Click);
			this.manageIndicesMenu.Text = "Manage I&ndex Sets...";
			this.manageIndicesMenu.Activate += new System.EventHandler(this.manageIndicesMenu_Click);
			this.userDetailsMenu.BeginGroup = true;
			this.userDetailsMenu.Text = "&User Details...";
			this.userDetailsMenu.Activate += new System.EventHandler(this.userDetailsMenu_Click);
			this.wizardMenu.Text = "Set-up &Wizard...";
			this.wizardMenu.Activate += new System.EventHandler(this.wizardMenu_Click);
			this.themeMenu.BeginGroup = true;
			this.themeMenu.MenuItems.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.office2003LunaBlue, this.office2003LunaGreen, this.office2003LunaSilver,
				this.office2003Standard, this.office2002, this.whidbey, this.mediaPlayer});
			this.themeMenu.Text = "&Theme";
			this.office2003LunaBlue.Text = "Office 2003 &Blue";
			this.office2003LunaBlue.Activate += new System.EventHandler(this.office2003LunaBlue_Activate);
			this.office2003LunaGreen.Text = "Office 2003 &Green";
			this.office2003LunaGreen.Activate += new System.EventHandler(this.office2003LunaGreen_Activate);
			this.office2003LunaSilver.Text = "Office 2003 &Silver";
			this.office2003LunaSilver.Activate += new System.EventHandler(this.office2003LunaSilver_Activate);
			this.office2003Standard.Text = "Office 2003 S&tandard";
			this.office2003Standard.Activate += new System.EventHandler(this.office2003Standard_Activate);
			this.office2002.Text = "Office 200&2";
			this.office2002.Activate += new System.EventHandler(this.office2002_Activate);
			this.whidbey.Text = "&Whidbey";
			this.whidbey.Activate += new System.EventHandler(this.whidbey_Activate);
			this.mediaPlayer.Text = "&Media Player";
			this.mediaPlayer.Activate += new System.EventHandler(this.mediaPlayer_Activate);
			// 
			// menuItem1 (collaboration)
			// 
			this.menuItem1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.collaborationNewPost, this.collaborationGetPosts, this.collaborationOptions});
			this.menuItem1.Text = "C&ollaboration";
			this.collaborationNewPost.Text = "&New Post...";
			this.collaborationNewPost.Activate += new System.EventHandler(this.collaborationNewPost_Click);
			this.collaborationGetPosts.Text = "&Get Posts";
			this.collaborationGetPosts.Activate += new System.EventHandler(this.collaborationGetPosts_Click);
			this.collaborationOptions.Text = "&Options...";
			this.collaborationOptions.Activate += new System.EventHandler(this.collaborationOptions_Click);
			// 
			// menuItem4 (tools)
			// 
			this.menuItem4.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.importMarkersMenu, this.evaluateRiskMenu, this.viewJournal, this.tickerMenuButtonItem,
				this.dailyProfile});
			this.menuItem4.Text = "&Tools";
			this.importMarkersMenu.Text = "&Import Markers...";
			this.importMarkersMenu.Activate += new System.EventHandler(this.importMarkersMenu_Click);
			this.evaluateRiskMenu.Text = "&Evaluate Risk...";
			this.evaluateRiskMenu.Activate += new System.EventHandler(this.evaluateRiskMenu_Activate);
			this.viewJournal.Text = "&Journal...";
			this.viewJournal.Activate += new System.EventHandler(this.viewJournal_Activate);
			this.tickerMenuButtonItem.Text = "&Ticker";
			this.tickerMenuButtonItem.Activate += new System.EventHandler(this.tickerMenuButtonItem_Activate);
			this.dailyProfile.Text = "&Daily Profile";
			this.dailyProfile.Activate += new System.EventHandler(this.dailyProfile_Activate);
			// 
			// viewMenu
			// 
			this.viewMenu.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.portfolioMenu, this.technicalMenu, this.candidatesMenu, this.alertsMenu, this.linksMenu});
			this.viewMenu.Text = "&View";
			this.portfolioMenu.Text = "&Portfolio";
			this.portfolioMenu.Activate += new System.EventHandler(this.portfolioMenu_Activate);
			this.technicalMenu.Text = "&Chart";
			this.technicalMenu.Activate += new System.EventHandler(this.technicalMenu_Activate);
			this.candidatesMenu.Text = "C&andidates";
			this.candidatesMenu.Activate += new System.EventHandler(this.candidatesMenu_Activate);
			this.alertsMenu.Text = "A&lerts";
			this.alertsMenu.Activate += new System.EventHandler(this.alertsMenu_Activate);
			this.linksMenu.Text = "L&inks";
			this.linksMenu.Activate += new System.EventHandler(this.linksMenu_Activate);
			// 
			// portfolioMenuBarItem, indicatorMenuBar: filled by their BeforePopup handlers
			// 
			this.portfolioMenuBarItem.Text = "P&ortfolio";
			this.portfolioMenuBarItem.BeforePopup += new TD.SandBar.MenuPopupEventHandler(this.portfolioMenuBarItem_BeforePopup);
			this.indicatorMenuBar.Text = "&Indicators";
			this.indicatorMenuBar.BeforePopup += new TD.SandBar.MenuPopupEventHandler(this.indicatorMenuBar_BeforePopup);
			// 
			// menuItem2 (help)
			// 
			this.menuItem2.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.menuItem3, this.aboutCyneNor, this.agreementMenu});
			this.menuItem2.Text = "&Help";
			this.menuItem2.BeforePopup += new TD.SandBar.MenuPopupEventHandler(this.menuItem2_BeforePopup);
			this.menuItem3.Text = "&Contents";
			this.menuItem3.Activate += new System.EventHandler(this.menuItem3_Click);
			this.aboutCyneNor.Text = "&About " + TTBuildInfo.CYNENOR_NAME + "...";
			this.aboutCyneNor.Activate += new System.EventHandler(this.aboutCyneNor_Click);
			this.agreementMenu.Text = "A&greement...";
			this.agreementMenu.Activate += new System.EventHandler(this.agreementMenu_Click);
			// 
			// mainToolBar (view buttons)
			// 
			this.mainToolBar.DockLine = 1;
			this.mainToolBar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.portfolioButton, this.technicalButton, this.candidatesButton, this.alertsButton, this.linksButton});
			this.mainToolBar.Name = "mainToolBar";
			this.portfolioButton.Text = "Portfolio";
			this.portfolioButton.Activate += new System.EventHandler(this.portfolioButton_Activate);
			this.technicalButton.Text = "Chart";
			this.technicalButton.Activate += new System.EventHandler(this.technicalButton_Activate);
			this.candidatesButton.Text = "Candidates";
			this.candidatesButton.Activate += new System.EventHandler(this.candidatesButton_Activate);
			this.alertsButton.Text = "Alerts";
			this.alertsButton.Activate += new System.EventHandler(this.alertsButton_Activate);
			this.linksButton.Text = "Links";
			this.linksButton.Activate += new System.EventHandler(this.linksButton_Activate);
			// 
			// toolBar1 (chart tool bar, enabled in the chart view only)
			// 
			this.toolBar1.DockLine = 2;
			this.toolBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
				this.printChart, this.printPreviewChart, this.zoomXIn, this.zoomXOut, this.removeXZoom,
				this.findHome, this.addPanel, this.removePanel, this.saveTemplate, this.loadTemplate,
				this.trendLineButton, this.highlightButton, this.fibonacciButton, this.fibonacciVertical,
				this.markerButton, this.resetButton});
			this.toolBar1.Name = "toolBar1";
			this.printChart.Text = "Print";
			this.printChart.Activate += new System.EventHandler(this.printChart_Activate);
			this.printPreviewChart.Text = "Preview";
			this.printPreviewChart.Activate += new System.EventHandler(this.printPreviewChart_Activate);
			this.zoomXIn.BeginGroup = true;
			this.zoomXIn.Text = "Zoom +";
			this.zoomXIn.Activate += new System.EventHandler(this.zoomXIn_Activate);
			this.zoomXOut.Text = "Zoom -";
			this.zoomXOut.Activate += new System.EventHandler(this.zoomXOut_Activate);
			this.removeXZoom.Text = "1:1";
			this.removeXZoom.ToolTipText = "Remove zoom";
			this.removeXZoom.Activate += new System.EventHandler(this.removeXZoom_Activate);
			this.findHome.Text = "Latest";
			this.findHome.Activate += new System.EventHandler(this.findHome_Activate);
			this.addPanel.BeginGroup = true;
			this.addPanel.Text = "+Panel";
			this.addPanel.Activate += new System.EventHandler(this.addPanel_Activate);
			this.removePanel.Text = "-Panel";
			this.removePanel.Activate += new System.EventHandler(this.removePanel_Activate);
			this.saveTemplate.BeginGroup = true;
			this.saveTemplate.Text = "Save Tpl";
			this.saveTemplate.ToolTipText = "Save as template";
			this.saveTemplate.Activate += new System.EventHandler(this.saveTemplate_Activate);
			this.loadTemplate.Text = "Load Tpl";
			this.loadTemplate.ToolTipText = "Load template";
			this.loadTemplate.Activate += new System.EventHandler(this.loadTemplate_Activate);
			this.trendLineButton.BeginGroup = true;
			this.trendLineButton.Text = "Trend";
			this.trendLineButton.Activate += new System.EventHandler(this.trendLineButton_Activate);
			this.highlightButton.Text = "Highlight";
			this.highlightButton.Activate += new System.EventHandler(this.highlightButton_Activate);
			this.fibonacciButton.Text = "Fib";
			this.fibonacciButton.ToolTipText = "Fibonacci retracement";
			this.fibonacciButton.Activate += new System.EventHandler(this.fibonacciButton_Activate);
			this.fibonacciVertical.Text = "V-Fib";
			this.fibonacciVertical.ToolTipText = "Vertical Fibonacci";
			this.fibonacciVertical.Activate += new System.EventHandler(this.fibonacciVertical_Activate);
			this.markerButton.Text = "Marker";
			this.markerButton.Activate += new System.EventHandler(this.markerButton_Activate);
			this.resetButton.Text = "Pointer";
			this.resetButton.Activate += new System.EventHandler(this.resetButton_Activate);
			// 
			// rightContainer: the portfolio and watch list panel
			// 
			this.rightContainer.Controls.Add(this.portfolioAndWatch);
			this.rightContainer.Name = "rightContainer";
			this.rightContainer.Size = new System.Drawing.Size(210, 600);
			this.rightContainer.Text = "Portfolio";
			this.portfolioAndWatch.Controls.Add(this.label9);
			this.portfolioAndWatch.Controls.Add(this.watchLists);
			this.portfolioAndWatch.Controls.Add(this.portfolioHelp);
			this.portfolioAndWatch.Controls.Add(this.label10);
			this.portfolioAndWatch.Controls.Add(this.watchMembers);
			this.portfolioAndWatch.Controls.Add(this.membersHelp);
			this.portfolioAndWatch.Controls.Add(this.addMember);
			this.portfolioAndWatch.Controls.Add(this.removeMember);
			this.portfolioAndWatch.Controls.Add(this.loadChart);
			this.portfolioAndWatch.Controls.Add(this.label23);
			this.portfolioAndWatch.Controls.Add(this.currentCapitalUpdate);
			this.portfolioAndWatch.Controls.Add(this.updateCapitalButton);
			this.portfolioAndWatch.Controls.Add(this.capitalHelp);
			this.portfolioAndWatch.Name = "portfolioAndWatch";
			this.label9.Location = new System.Drawing.Point(8, 8);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(150, 16);
			this.label9.Text = "List";
			this.watchLists.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.watchLists.Location = new System.Drawing.Point(8, 24);
			this.watchLists.Name = "watchLists";
			this.watchLists.Size = new System.Drawing.Size(150, 21);
			this.watchLists.SelectedIndexChanged += new System.EventHandler(this.watchLists_SelectedIndexChanged);
			this.portfolioHelp.Location = new System.Drawing.Point(164, 23);
			this.portfolioHelp.Name = "portfolioHelp";
			this.portfolioHelp.Size = new System.Drawing.Size(24, 23);
			this.portfolioHelp.Text = "?";
			this.portfolioHelp.Click += new System.EventHandler(this.portfolioHelp_Click);
			this.label10.Location = new System.Drawing.Point(8, 52);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(150, 16);
			this.label10.Text = "Members";
			this.watchMembers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.watchMembers.Location = new System.Drawing.Point(8, 68);
			this.watchMembers.Name = "watchMembers";
			this.watchMembers.Size = new System.Drawing.Size(150, 21);
			this.watchMembers.SelectedIndexChanged += new System.EventHandler(this.watchMembers_SelectedIndexChanged);
			this.membersHelp.Location = new System.Drawing.Point(164, 67);
			this.membersHelp.Name = "membersHelp";
			this.membersHelp.Size = new System.Drawing.Size(24, 23);
			this.membersHelp.Text = "?";
			this.membersHelp.Click += new System.EventHandler(this.membersHelp_Click);
			this.addMember.Location = new System.Drawing.Point(8, 96);
			this.addMember.Name = "addMember";
			this.addMember.Size = new System.Drawing.Size(56, 23);
			this.addMember.Text = "Add";
			this.addMember.Click += new System.EventHandler(this.addMember_Click);
			this.removeMember.Location = new System.Drawing.Point(68, 96);
			this.removeMember.Name = "removeMember";
			this.removeMember.Size = new System.Drawing.Size(60, 23);
			this.removeMember.Text = "Remove";
			this.removeMember.Click += new System.EventHandler(this.removeMember_Click);
			this.loadChart.Location = new System.Drawing.Point(132, 96);
			this.loadChart.Name = "loadChart";
			this.loadChart.Size = new System.Drawing.Size(56, 23);
			this.loadChart.Text = "Chart";
			this.loadChart.Click += new System.EventHandler(this.loadChart_Click);
			this.label23.Location = new System.Drawing.Point(8, 136);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(150, 16);
			this.label23.Text = "Trading Capital";
			this.currentCapitalUpdate.Location = new System.Drawing.Point(8, 153);
			this.currentCapitalUpdate.Name = "currentCapitalUpdate";
			this.currentCapitalUpdate.Size = new System.Drawing.Size(90, 20);
			this.updateCapitalButton.Location = new System.Drawing.Point(104, 151);
			this.updateCapitalButton.Name = "updateCapitalButton";
			this.updateCapitalButton.Size = new System.Drawing.Size(56, 23);
			this.updateCapitalButton.Text = "Update";
			this.updateCapitalButton.Click += new System.EventHandler(this.updateCapitalButton_Click);
			this.capitalHelp.Location = new System.Drawing.Point(164, 151);
			this.capitalHelp.Name = "capitalHelp";
			this.capitalHelp.Size = new System.Drawing.Size(24, 23);
			this.capitalHelp.Text = "?";
			this.capitalHelp.Click += new System.EventHandler(this.capitalHelp_Click);
			// 
			// containerBar1: the chart panel
			// 
			this.containerBar1.Controls.Add(this.technicalAnalysis);
			this.containerBar1.Name = "containerBar1";
			this.containerBar1.Size = new System.Drawing.Size(210, 600);
			this.containerBar1.Text = "Chart";
			this.technicalAnalysis.Controls.Add(this.label11);
			this.technicalAnalysis.Controls.Add(this.drawingColor);
			this.technicalAnalysis.Controls.Add(this.pickColour);
			this.technicalAnalysis.Controls.Add(this.label12);
			this.technicalAnalysis.Controls.Add(this.scrollUp);
			this.technicalAnalysis.Controls.Add(this.scrollLeft);
			this.technicalAnalysis.Controls.Add(this.scrollRight);
			this.technicalAnalysis.Controls.Add(this.scrollDown);
			this.technicalAnalysis.Controls.Add(this.pageLeft);
			this.technicalAnalysis.Controls.Add(this.pageRight);
			this.technicalAnalysis.Controls.Add(this.helpScroll);
			this.technicalAnalysis.Controls.Add(this.label20);
			this.technicalAnalysis.Controls.Add(this.scrollSpeed);
			this.technicalAnalysis.Controls.Add(this.label21);
			this.technicalAnalysis.Controls.Add(this.scrollSensitivity);
			this.technicalAnalysis.Controls.Add(this.label13);
			this.technicalAnalysis.Controls.Add(this.label14);
			this.technicalAnalysis.Controls.Add(this.savedChartEquities);
			this.technicalAnalysis.Controls.Add(this.label15);
			this.technicalAnalysis.Controls.Add(this.savedChartsCombo);
			this.technicalAnalysis.Controls.Add(this.loadSavedChart);
			this.technicalAnalysis.Controls.Add(this.saveChart);
			this.technicalAnalysis.Name = "technicalAnalysis";
			this.label11.Location = new System.Drawing.Point(8, 8);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(150, 16);
			this.label11.Text = "Drawing Colour";
			this.drawingColor.BackColor = System.Drawing.Color.Red;
			this.drawingColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.drawingColor.Location = new System.Drawing.Point(8, 26);
			this.drawingColor.Name = "drawingColor";
			this.drawingColor.Size = new System.Drawing.Size(40, 20);
			this.drawingColor.Click += new System.EventHandler(this.drawingColor_Click);
			this.pickColour.Location = new System.Drawing.Point(56, 24);
			this.pickColour.Name = "pickColour";
			this.pickColour.Size = new System.Drawing.Size(60, 23);
			this.pickColour.Text = "Pick...";
			this.pickColour.Click += new System.EventHandler(this.pickColour_Click);
			this.label12.Location = new System.Drawing.Point(8, 56);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(150, 16);
			this.label12.Text = "Scroll (hold to scroll)";
			this.scrollUp.Location = new System.Drawing.Point(44, 74);
			this.scrollUp.Name = "scrollUp";
			this.scrollUp.Size = new System.Drawing.Size(32, 23);
			this.scrollUp.Text = "^";
			this.scrollUp.Click += new System.EventHandler(this.scrollUp_Click);
			this.scrollUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollUp_MouseDown);
			this.scrollUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollUp_MouseUp);
			this.scrollLeft.Location = new System.Drawing.Point(8, 98);
			this.scrollLeft.Name = "scrollLeft";
			this.scrollLeft.Size = new System.Drawing.Size(32, 23);
			this.scrollLeft.Text = "<";
			this.scrollLeft.Click += new System.EventHandler(this.scrollLeft_Click);
			this.scrollLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollLeft_MouseDown);
			this.scrollLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollLeft_MouseUp);
			this.scrollRight.Location = new System.Drawing.Point(80, 98);
			this.scrollRight.Name = "scrollRight";
			this.scrollRight.Size = new System.Drawing.Size(32, 23);
			this.scrollRight.Text = ">";
			this.scrollRight.Click += new System.EventHandler(this.scrollRight_Click);
			this.scrollRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollRight_MouseDown);
			this.scrollRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollRight_MouseUp);
			this.scrollDown.Location = new System.Drawing.Point(44, 122);
			this.scrollDown.Name = "scrollDown";
			this.scrollDown.Size = new System.Drawing.Size(32, 23);
			this.scrollDown.Text = "v";
			this.scrollDown.Click += new System.EventHandler(this.scrollDown_Click);
			this.scrollDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollDown_MouseDown);
			this.scrollDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollDown_MouseUp);
			this.pageLeft.Location = new System.Drawing.Point(8, 154);
			this.pageLeft.Name = "pageLeft";
			this.pageLeft.Size = new System.Drawing.Size(50, 23);
			this.pageLeft.Text = "<<";
			this.pageLeft.Click += new System.EventHandler(this.pageLeft_Click);
			this.pageRight.Location = new System.Drawing.Point(62, 154);
			this.pageRight.Name = "pageRight";
			this.pageRight.Size = new System.Drawing.Size(50, 23);
			this.pageRight.Text = ">>";
			this.pageRight.Click += new System.EventHandler(this.pageRight_Click);
			this.helpScroll.Location = new System.Drawing.Point(164, 154);
			this.helpScroll.Name = "helpScroll";
			this.helpScroll.Size = new System.Drawing.Size(24, 23);
			this.helpScroll.Text = "?";
			this.helpScroll.Click += new System.EventHandler(this.helpScroll_Click);
			this.label20.Location = new System.Drawing.Point(8, 186);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(150, 16);
			this.label20.Text = "Scroll Speed";
			this.scrollSpeed.Items.AddRange(new object[] {
				"Extra Slow", "Slow", "Medium", "Fast", "Extra Fast"});
			this.scrollSpeed.Location = new System.Drawing.Point(8, 202);
			this.scrollSpeed.Name = "scrollSpeed";
			this.scrollSpeed.Size = new System.Drawing.Size(150, 21);
			this.scrollSpeed.SelectedIndexChanged += new System.EventHandler(this.scrollSpeed_SelectedIndexChanged);
			this.label21.Location = new System.Drawing.Point(8, 230);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(150, 16);
			this.label21.Text = "Drag Sensitivity";
			this.scrollSensitivity.Items.AddRange(new object[] {
				"Extra Low", "Low", "Medium", "High", "Extra High"});
			this.scrollSensitivity.Location = new System.Drawing.Point(8, 246);
			this.scrollSensitivity.Name = "scrollSensitivity";
			this.scrollSensitivity.Size = new System.Drawing.Size(150, 21);
			this.scrollSensitivity.SelectedIndexChanged += new System.EventHandler(this.scrollSensitivity_SelectedIndexChanged);
			this.label13.Location = new System.Drawing.Point(8, 282);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(150, 16);
			this.label13.Text = "Saved Charts";
			this.label14.Location = new System.Drawing.Point(8, 300);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(150, 16);
			this.label14.Text = "Equity";
			this.savedChartEquities.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.savedChartEquities.Location = new System.Drawing.Point(8, 316);
			this.savedChartEquities.Name = "savedChartEquities";
			this.savedChartEquities.Size = new System.Drawing.Size(150, 21);
			this.savedChartEquities.SelectedIndexChanged += new System.EventHandler(this.savedChartEquities_SelectedIndexChanged);
			this.label15.Location = new System.Drawing.Point(8, 344);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(150, 16);
			this.label15.Text = "Chart";
			this.savedChartsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.savedChartsCombo.Location = new System.Drawing.Point(8, 360);
			this.savedChartsCombo.Name = "savedChartsCombo";
			this.savedChartsCombo.Size = new System.Drawing.Size(150, 21);
			this.loadSavedChart.Location = new System.Drawing.Point(8, 388);
			this.loadSavedChart.Name = "loadSavedChart";
			this.loadSavedChart.Size = new System.Drawing.Size(60, 23);
			this.loadSavedChart.Text = "Load";
			this.loadSavedChart.Click += new System.EventHandler(this.loadSavedChart_Click);
			this.saveChart.Location = new System.Drawing.Point(72, 388);
			this.saveChart.Name = "saveChart";
			this.saveChart.Size = new System.Drawing.Size(60, 23);
			this.saveChart.Text = "Save...";
			this.saveChart.Click += new System.EventHandler(this.saveChart_Click);
			// 
			// candidatesContainerBar: the candidate search panel
			// 
			this.candidatesContainerBar.Controls.Add(this.candidatesPanel);
			this.candidatesContainerBar.Name = "candidatesContainerBar";
			this.candidatesContainerBar.Size = new System.Drawing.Size(210, 600);
			this.candidatesContainerBar.Text = "Candidates";
			this.candidatesPanel.Controls.Add(this.label16);
			this.candidatesPanel.Controls.Add(this.indexSet);
			this.candidatesPanel.Controls.Add(this.indexHelp);
			this.candidatesPanel.Controls.Add(this.manageIndices);
			this.candidatesPanel.Controls.Add(this.label17);
			this.candidatesPanel.Controls.Add(this.searchCheckedListBox);
			this.candidatesPanel.Controls.Add(this.label18);
			this.candidatesPanel.Controls.Add(this.searchPeriod);
			this.candidatesPanel.Controls.Add(this.searchButton);
			this.candidatesPanel.Controls.Add(this.label19);
			this.candidatesPanel.Controls.Add(this.searchMatchList);
			this.candidatesPanel.Name = "candidatesPanel";
			this.label16.Location = new System.Drawing.Point(8, 8);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(150, 16);
			this.label16.Text = "Index Set";
			this.indexSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.indexSet.Location = new System.Drawing.Point(8, 24);
			this.indexSet.Name = "indexSet";
			this.indexSet.Size = new System.Drawing.Size(150, 21);
			this.indexHelp.Location = new System.Drawing.Point(164, 23);
			this.indexHelp.Name = "indexHelp";
			this.indexHelp.Size = new System.Drawing.Size(24, 23);
			this.indexHelp.Text = "?";
			this.indexHelp.Click += new System.EventHandler(this.indexHelp_Click);
			this.manageIndices.Location = new System.Drawing.Point(8, 50);
			this.manageIndices.Name = "manageIndices";
			this.manageIndices.Size = new System.Drawing.Size(80, 23);
			this.manageIndices.Text = "Manage...";
			this.manageIndices.Click += new System.EventHandler(this.manageIndices_Click);
			this.label17.Location = new System.Drawing.Point(8, 84);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(150, 16);
			this.label17.Text = "Search Criteria";
			// The order of these items is the order CandidateSet.executeSearch reads them in.
			this.searchCheckedListBox.CheckOnClick = true;
			this.searchCheckedListBox.Items.AddRange(new object[] {
				"EMA9 above EMA21", "EMA9-EMA21 gap widening", "Turnover above 1,000,000",
				"Golden cross (EMA9 over EMA21)", "EMA9-EMA21 gap narrowing below 0"});
			this.searchCheckedListBox.Location = new System.Drawing.Point(8, 100);
			this.searchCheckedListBox.Name = "searchCheckedListBox";
			this.searchCheckedListBox.Size = new System.Drawing.Size(190, 94);
			this.label18.Location = new System.Drawing.Point(8, 204);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(50, 16);
			this.label18.Text = "Periods";
			this.searchPeriod.Location = new System.Drawing.Point(60, 202);
			this.searchPeriod.Name = "searchPeriod";
			this.searchPeriod.Size = new System.Drawing.Size(40, 20);
			this.searchPeriod.Text = "5";
			this.searchButton.Location = new System.Drawing.Point(108, 200);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(80, 23);
			this.searchButton.Text = "Search";
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			this.label19.Location = new System.Drawing.Point(8, 232);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(150, 16);
			this.label19.Text = "Matches";
			this.searchMatchList.Location = new System.Drawing.Point(8, 248);
			this.searchMatchList.Name = "searchMatchList";
			this.searchMatchList.Size = new System.Drawing.Size(190, 238);
			this.searchMatchList.SelectedIndexChanged += new System.EventHandler(this.searchMatchList_SelectedIndexChanged);
			// 
			// technicalGroup: the chart view; technicalGroup_Resize places the controls on the right
			// and the price panel (added by the constructor) under them
			// 
			this.technicalGroup.Controls.Add(this.quickChartEquity);
			this.technicalGroup.Controls.Add(this.quickButton);
			this.technicalGroup.Controls.Add(this.equityHeading);
			this.technicalGroup.Controls.Add(this.equityLabel);
			this.technicalGroup.Controls.Add(this.currentTemplateLabel);
			this.technicalGroup.Controls.Add(this.templateCombo);
			this.technicalGroup.Controls.Add(this.chartStyleCombo);
			this.technicalGroup.Controls.Add(this.periodComboBox);
			this.technicalGroup.Controls.Add(this.enableFilter);
			this.technicalGroup.Controls.Add(this.showPositions);
			this.technicalGroup.Controls.Add(this.dynamicScalesCheckBox);
			this.technicalGroup.Controls.Add(this.dateFrom);
			this.technicalGroup.Controls.Add(this.dateTo);
			this.technicalGroup.Name = "technicalGroup";
			this.technicalGroup.Size = new System.Drawing.Size(800, 600);
			this.technicalGroup.Visible = false;
			this.technicalGroup.Enter += new System.EventHandler(this.technicalGroup_Enter);
			this.technicalGroup.Layout += new System.Windows.Forms.LayoutEventHandler(this.technicalGroup_Layout);
			this.technicalGroup.Resize += new System.EventHandler(this.technicalGroup_Resize);
			this.quickChartEquity.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.quickChartEquity.Location = new System.Drawing.Point(10, 12);
			this.quickChartEquity.Name = "quickChartEquity";
			this.quickChartEquity.Size = new System.Drawing.Size(70, 20);
			this.quickChartEquity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.quickChartEquity_KeyPress);
			this.quickButton.Location = new System.Drawing.Point(84, 10);
			this.quickButton.Name = "quickButton";
			this.quickButton.Size = new System.Drawing.Size(50, 23);
			this.quickButton.Text = "Chart";
			this.quickButton.Click += new System.EventHandler(this.quickButton_Click);
			this.equityHeading.Location = new System.Drawing.Point(10, 42);
			this.equityHeading.Name = "equityHeading";
			this.equityHeading.Size = new System.Drawing.Size(44, 16);
			this.equityHeading.Text = "Equity:";
			this.equityLabel.Location = new System.Drawing.Point(56, 42);
			this.equityLabel.Name = "equityLabel";
			this.equityLabel.Size = new System.Drawing.Size(180, 16);
			this.equityLabel.Click += new System.EventHandler(this.equityLabel_Click);
			this.currentTemplateLabel.Name = "currentTemplateLabel";
			this.currentTemplateLabel.Size = new System.Drawing.Size(120, 16);
			this.currentTemplateLabel.Text = "Template";
			this.templateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.templateCombo.Name = "templateCombo";
			this.templateCombo.Size = new System.Drawing.Size(120, 21);
			this.templateCombo.SelectedIndexChanged += new System.EventHandler(this.templateCombo_SelectedIndexChanged);
			// Chart styles 1..5 in this order (SelectedIndex = chartStyle - 1).
			this.chartStyleCombo.Items.AddRange(new object[] {
				"OHLC", "Line", "Candle", "Equivolume", "Candlevolume"});
			this.chartStyleCombo.Name = "chartStyleCombo";
			this.chartStyleCombo.Size = new System.Drawing.Size(100, 21);
			this.chartStyleCombo.SelectedIndexChanged += new System.EventHandler(this.chartStyleCombo_SelectedIndexChanged);
			this.periodComboBox.Items.AddRange(new object[] {"Monthly", "Weekly", "Daily"});
			this.periodComboBox.Name = "periodComboBox";
			this.periodComboBox.Size = new System.Drawing.Size(100, 21);
			this.periodComboBox.Text = "Daily";
			this.periodComboBox.SelectedIndexChanged += new System.EventHandler(this.periodComboBox_SelectedIndexChanged);
			this.enableFilter.Name = "enableFilter";
			this.enableFilter.Size = new System.Drawing.Size(110, 16);
			this.enableFilter.Text = "Filter Dates";
			this.enableFilter.CheckedChanged += new System.EventHandler(this.enableFilter_CheckedChanged);
			this.showPositions.Name = "showPositions";
			this.showPositions.Size = new System.Drawing.Size(110, 16);
			this.showPositions.Text = "Show Positions";
			this.showPositions.CheckedChanged += new System.EventHandler(this.showPositions_CheckedChanged);
			this.dynamicScalesCheckBox.Name = "dynamicScalesCheckBox";
			this.dynamicScalesCheckBox.Size = new System.Drawing.Size(110, 16);
			this.dynamicScalesCheckBox.Text = "Dynamic Scale";
			this.dynamicScalesCheckBox.CheckedChanged += new System.EventHandler(this.dynamicScalesCheckBox_CheckedChanged);
			this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateFrom.Name = "dateFrom";
			this.dateFrom.Size = new System.Drawing.Size(100, 20);
			this.dateFrom.CloseUp += new System.EventHandler(this.dateFrom_CloseUp);
			this.dateFrom.Leave += new System.EventHandler(this.dateFrom_Leave);
			this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTo.Name = "dateTo";
			this.dateTo.Size = new System.Drawing.Size(100, 20);
			this.dateTo.CloseUp += new System.EventHandler(this.dateTo_CloseUp);
			this.dateTo.Leave += new System.EventHandler(this.dateTo_Leave);
			// 
			// configurationGroup: the portfolio and holding view; configurationGroup_Resize places
			// the pie, the holding detail and, under them, one of the tab sets or the capital box
			// 
			this.configurationGroup.Controls.Add(this.portfolioDistribution);
			this.configurationGroup.Controls.Add(this.equityDet);
			this.configurationGroup.Controls.Add(this.configurationTabs);
			this.configurationGroup.Controls.Add(this.portfolioTabs);
			this.configurationGroup.Controls.Add(this.capitalGroupBox);
			this.configurationGroup.Name = "configurationGroup";
			this.configurationGroup.Size = new System.Drawing.Size(800, 600);
			this.configurationGroup.Layout += new System.Windows.Forms.LayoutEventHandler(this.configurationGroup_Layout);
			this.configurationGroup.Paint += new System.Windows.Forms.PaintEventHandler(this.configurationGroup_Paint);
			this.configurationGroup.Resize += new System.EventHandler(this.configurationGroup_Resize);
			this.portfolioDistribution.Controls.Add(this.panelx);
			this.portfolioDistribution.Name = "portfolioDistribution";
			this.portfolioDistribution.Size = new System.Drawing.Size(520, 250);
			this.portfolioDistribution.Text = "Portfolio Distribution";
			this.panelx.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panelx.Location = new System.Drawing.Point(8, 16);
			this.panelx.Name = "panelx";
			this.panelx.Size = new System.Drawing.Size(400, 226);
			this.panelx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelx_MouseMove);
			this.panelx.Paint += new System.Windows.Forms.PaintEventHandler(this.panelx_Paint);
			this.equityDet.Controls.Add(this.label1);
			this.equityDet.Controls.Add(this.lastPrice);
			this.equityDet.Controls.Add(this.label2);
			this.equityDet.Controls.Add(this.lastPriceDate);
			this.equityDet.Controls.Add(this.label4);
			this.equityDet.Controls.Add(this.currentHoldings);
			this.equityDet.Name = "equityDet";
			this.equityDet.Size = new System.Drawing.Size(250, 250);
			this.equityDet.Text = "Holding";
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.Text = "Last Price";
			this.lastPrice.Location = new System.Drawing.Point(92, 24);
			this.lastPrice.Name = "lastPrice";
			this.lastPrice.Size = new System.Drawing.Size(100, 16);
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.Text = "Price Date";
			this.lastPriceDate.Location = new System.Drawing.Point(92, 44);
			this.lastPriceDate.Name = "lastPriceDate";
			this.lastPriceDate.Size = new System.Drawing.Size(100, 16);
			this.label4.Location = new System.Drawing.Point(8, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.Text = "Units Held";
			this.currentHoldings.Location = new System.Drawing.Point(92, 64);
			this.currentHoldings.Name = "currentHoldings";
			this.currentHoldings.Size = new System.Drawing.Size(100, 16);
			// 
			// configurationTabs: one holding's ledger, dividends, structure, risk, value and reports
			// 
			this.configurationTabs.Controls.Add(this.purchases);
			this.configurationTabs.Controls.Add(this.dividends);
			this.configurationTabs.Controls.Add(this.structure);
			this.configurationTabs.Controls.Add(this.risk);
			this.configurationTabs.Controls.Add(this.value);
			this.configurationTabs.Controls.Add(this.tabPage1);
			this.configurationTabs.Name = "configurationTabs";
			this.configurationTabs.Size = new System.Drawing.Size(780, 320);
			this.configurationTabs.Visible = false;
			this.purchases.Controls.Add(this.configurationPanel);
			this.purchases.Name = "purchases";
			this.purchases.Text = "Purchases";
			this.purchases.Click += new System.EventHandler(this.purchases_Click);
			this.configurationPanel.Controls.Add(this.purchasesGrid);
			this.configurationPanel.Controls.Add(this.buttonBuy);
			this.configurationPanel.Controls.Add(this.buttonSell);
			this.configurationPanel.Controls.Add(this.editButton);
			this.configurationPanel.Controls.Add(this.deleteButton);
			this.configurationPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.configurationPanel.Name = "configurationPanel";
			this.configurationPanel.Padding = new System.Windows.Forms.Padding(0, 34, 0, 0);
			this.buttonBuy.Location = new System.Drawing.Point(6, 6);
			this.buttonBuy.Name = "buttonBuy";
			this.buttonBuy.Size = new System.Drawing.Size(75, 23);
			this.buttonBuy.Text = "Buy...";
			this.buttonBuy.Click += new System.EventHandler(this.buttonBuy_Click);
			this.buttonSell.Location = new System.Drawing.Point(86, 6);
			this.buttonSell.Name = "buttonSell";
			this.buttonSell.Size = new System.Drawing.Size(75, 23);
			this.buttonSell.Text = "Sell...";
			this.buttonSell.Click += new System.EventHandler(this.buttonSell_Click);
			this.editButton.Location = new System.Drawing.Point(166, 6);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(75, 23);
			this.editButton.Text = "Edit...";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			this.deleteButton.Location = new System.Drawing.Point(246, 6);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(75, 23);
			this.deleteButton.Text = "Delete";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			this.purchasesGrid.DataMember = "";
			this.purchasesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.purchasesGrid.Name = "purchasesGrid";
			this.purchasesGrid.ReadOnly = true;
			this.dividends.Controls.Add(this.dividendsGrid);
			this.dividends.Controls.Add(this.addDividend);
			this.dividends.Controls.Add(this.EditDividendButton);
			this.dividends.Controls.Add(this.RemoveDividend);
			this.dividends.Name = "dividends";
			this.dividends.Padding = new System.Windows.Forms.Padding(0, 34, 0, 0);
			this.dividends.Text = "Dividends";
			this.addDividend.Location = new System.Drawing.Point(6, 6);
			this.addDividend.Name = "addDividend";
			this.addDividend.Size = new System.Drawing.Size(75, 23);
			this.addDividend.Text = "Add...";
			this.addDividend.Click += new System.EventHandler(this.addDividend_Click);
			this.EditDividendButton.Location = new System.Drawing.Point(86, 6);
			this.EditDividendButton.Name = "EditDividendButton";
			this.EditDividendButton.Size = new System.Drawing.Size(75, 23);
			this.EditDividendButton.Text = "Edit...";
			this.EditDividendButton.Click += new System.EventHandler(this.EditDividendButton_Click);
			this.RemoveDividend.Location = new System.Drawing.Point(166, 6);
			this.RemoveDividend.Name = "RemoveDividend";
			this.RemoveDividend.Size = new System.Drawing.Size(75, 23);
			this.RemoveDividend.Text = "Remove";
			this.RemoveDividend.Click += new System.EventHandler(this.RemoveDividend_Click);
			this.dividendsGrid.DataMember = "";
			this.dividendsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dividendsGrid.Name = "dividendsGrid";
			this.dividendsGrid.ReadOnly = true;
			this.structure.Controls.Add(this.structureGrid);
			this.structure.Controls.Add(this.label3);
			this.structure.Controls.Add(this.sectorComboBox);
			this.structure.Name = "structure";
			this.structure.Padding = new System.Windows.Forms.Padding(0, 34, 0, 0);
			this.structure.Text = "Structure";
			this.structure.Click += new System.EventHandler(this.structure_Click);
			this.label3.Location = new System.Drawing.Point(6, 10);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(50, 16);
			this.label3.Text = "Sector";
			this.sectorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sectorComboBox.Location = new System.Drawing.Point(60, 6);
			this.sectorComboBox.Name = "sectorComboBox";
			this.sectorComboBox.Size = new System.Drawing.Size(180, 21);
			this.sectorComboBox.SelectedIndexChanged += new System.EventHandler(this.sectorComboBox_SelectedIndexChanged);
			this.structureGrid.DataMember = "";
			this.structureGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.structureGrid.Name = "structureGrid";
			this.risk.Controls.Add(this.evaluateRisk);
			this.risk.Name = "risk";
			this.risk.Text = "Risk";
			this.evaluateRisk.Location = new System.Drawing.Point(6, 6);
			this.evaluateRisk.Name = "evaluateRisk";
			this.evaluateRisk.Size = new System.Drawing.Size(110, 23);
			this.evaluateRisk.Text = "Evaluate Risk...";
			this.evaluateRisk.Click += new System.EventHandler(this.evaluateRisk_Click);
			this.value.Controls.Add(this.valuePanel);
			this.value.Controls.Add(this.valueDataPriceAxis);
			this.value.Controls.Add(this.valueScrollLeft);
			this.value.Controls.Add(this.valueScrollRight);
			this.value.Name = "value";
			this.value.Padding = new System.Windows.Forms.Padding(0, 34, 0, 0);
			this.value.Text = "Value";
			this.valueScrollLeft.Location = new System.Drawing.Point(6, 6);
			this.valueScrollLeft.Name = "valueScrollLeft";
			this.valueScrollLeft.Size = new System.Drawing.Size(32, 23);
			this.valueScrollLeft.Text = "<";
			this.valueScrollLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.valueScrollLeft_MouseDown);
			this.valueScrollLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.valueScrollLeft_MouseUp);
			this.valueScrollRight.Location = new System.Drawing.Point(42, 6);
			this.valueScrollRight.Name = "valueScrollRight";
			this.valueScrollRight.Size = new System.Drawing.Size(32, 23);
			this.valueScrollRight.Text = ">";
			this.valueScrollRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.valueScrollRight_MouseDown);
			this.valueScrollRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.valueScrollRight_MouseUp);
			// valuePanel_Paint tells the value chart from the portfolio view by this Name.
			this.valuePanel.BackColor = System.Drawing.Color.White;
			this.valuePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.valuePanel.Name = "valuePanel";
			this.valuePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.valuePanel_Paint);
			this.valuePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.valuePanel_MouseDown);
			this.valuePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.valuePanel_MouseUp);
			this.valuePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.valuePanel_MouseMove);
			this.valueDataPriceAxis.BackColor = System.Drawing.Color.White;
			this.valueDataPriceAxis.Dock = System.Windows.Forms.DockStyle.Right;
			this.valueDataPriceAxis.Name = "valueDataPriceAxis";
			this.valueDataPriceAxis.Size = new System.Drawing.Size(40, 100);
			this.tabPage1.Controls.Add(this.crystalReportViewer1);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Controls.Add(this.reportToExecute);
			this.tabPage1.Controls.Add(this.label24);
			this.tabPage1.Controls.Add(this.ReportPeriod);
			this.tabPage1.Controls.Add(this.label25);
			this.tabPage1.Controls.Add(this.financialYears);
			this.tabPage1.Controls.Add(this.label26);
			this.tabPage1.Controls.Add(this.reportFromDate);
			this.tabPage1.Controls.Add(this.reportToDate);
			this.tabPage1.Controls.Add(this.executeReport);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(0, 62, 0, 0);
			this.tabPage1.Text = "Reports";
			this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
			this.label5.Location = new System.Drawing.Point(6, 10);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(50, 16);
			this.label5.Text = "Report";
			this.reportToExecute.Items.AddRange(new object[] {
				"Transaction Summary", "Brokerage Summary", "Dividend Summary"});
			this.reportToExecute.Location = new System.Drawing.Point(60, 6);
			this.reportToExecute.Name = "reportToExecute";
			this.reportToExecute.Size = new System.Drawing.Size(150, 21);
			this.label24.Location = new System.Drawing.Point(220, 10);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(44, 16);
			this.label24.Text = "Period";
			this.ReportPeriod.Items.AddRange(new object[] {
				"All Years", "Financial Year", "Calendar Year", "Date Range"});
			this.ReportPeriod.Location = new System.Drawing.Point(266, 6);
			this.ReportPeriod.Name = "ReportPeriod";
			this.ReportPeriod.Size = new System.Drawing.Size(110, 21);
			this.ReportPeriod.SelectedIndexChanged += new System.EventHandler(this.ReportPeriod_SelectedIndexChanged);
			this.label25.Location = new System.Drawing.Point(386, 10);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(34, 16);
			this.label25.Text = "Year";
			this.financialYears.Enabled = false;
			this.financialYears.Location = new System.Drawing.Point(422, 6);
			this.financialYears.Name = "financialYears";
			this.financialYears.Size = new System.Drawing.Size(70, 21);
			this.label26.Location = new System.Drawing.Point(6, 38);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(50, 16);
			this.label26.Text = "From/To";
			this.reportFromDate.Enabled = false;
			this.reportFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.reportFromDate.Location = new System.Drawing.Point(60, 34);
			this.reportFromDate.Name = "reportFromDate";
			this.reportFromDate.Size = new System.Drawing.Size(100, 20);
			this.reportToDate.Enabled = false;
			this.reportToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.reportToDate.Location = new System.Drawing.Point(166, 34);
			this.reportToDate.Name = "reportToDate";
			this.reportToDate.Size = new System.Drawing.Size(100, 20);
			this.executeReport.Location = new System.Drawing.Point(276, 32);
			this.executeReport.Name = "executeReport";
			this.executeReport.Size = new System.Drawing.Size(75, 23);
			this.executeReport.Text = "Run";
			this.executeReport.Click += new System.EventHandler(this.executeReport_Click);
			this.crystalReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crystalReportViewer1.Name = "crystalReportViewer1";
			// 
			// portfolioTabs: the whole portfolio's holdings and reports
			// 
			this.portfolioTabs.Controls.Add(this.holdingsTab);
			this.portfolioTabs.Controls.Add(this.reportsTab);
			this.portfolioTabs.Name = "portfolioTabs";
			this.portfolioTabs.Size = new System.Drawing.Size(780, 320);
			this.holdingsTab.Controls.Add(this.holdingsGrid);
			this.holdingsTab.Name = "holdingsTab";
			this.holdingsTab.Text = "Holdings";
			this.holdingsGrid.DataMember = "";
			this.holdingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.holdingsGrid.Name = "holdingsGrid";
			this.holdingsGrid.ReadOnly = true;
			this.holdingsGrid.DoubleClick += new System.EventHandler(this.holdingsGrid_DoubleClick);
			this.reportsTab.Controls.Add(this.crystalReportViewer2);
			this.reportsTab.Controls.Add(this.label27);
			this.reportsTab.Controls.Add(this.reportToExecute2);
			this.reportsTab.Controls.Add(this.label28);
			this.reportsTab.Controls.Add(this.ReportPeriodPort);
			this.reportsTab.Controls.Add(this.label29);
			this.reportsTab.Controls.Add(this.financialYearsPort);
			this.reportsTab.Controls.Add(this.reportFromDatePort);
			this.reportsTab.Controls.Add(this.reportToDatePort);
			this.reportsTab.Controls.Add(this.executeReport2);
			this.reportsTab.Name = "reportsTab";
			this.reportsTab.Padding = new System.Windows.Forms.Padding(0, 62, 0, 0);
			this.reportsTab.Text = "Reports";
			this.label27.Location = new System.Drawing.Point(6, 10);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(50, 16);
			this.label27.Text = "Report";
			this.reportToExecute2.Items.AddRange(new object[] {
				"Transaction Summary", "Brokerage Summary", "Dividend Summary"});
			this.reportToExecute2.Location = new System.Drawing.Point(60, 6);
			this.reportToExecute2.Name = "reportToExecute2";
			this.reportToExecute2.Size = new System.Drawing.Size(150, 21);
			this.label28.Location = new System.Drawing.Point(220, 10);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(44, 16);
			this.label28.Text = "Period";
			this.ReportPeriodPort.Items.AddRange(new object[] {
				"All Years", "Financial Year", "Calendar Year", "Date Range"});
			this.ReportPeriodPort.Location = new System.Drawing.Point(266, 6);
			this.ReportPeriodPort.Name = "ReportPeriodPort";
			this.ReportPeriodPort.Size = new System.Drawing.Size(110, 21);
			this.ReportPeriodPort.SelectedIndexChanged += new System.EventHandler(this.ReportPeriodPort_SelectedIndexChanged);
			this.label29.Location = new System.Drawing.Point(386, 10);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(34, 16);
			this.label29.Text = "Year";
			this.financialYearsPort.Enabled = false;
			this.financialYearsPort.Location = new System.Drawing.Point(422, 6);
			this.financialYearsPort.Name = "financialYearsPort";
			this.financialYearsPort.Size = new System.Drawing.Size(70, 21);
			this.reportFromDatePort.Enabled = false;
			this.reportFromDatePort.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.reportFromDatePort.Location = new System.Drawing.Point(60, 34);
			this.reportFromDatePort.Name = "reportFromDatePort";
			this.reportFromDatePort.Size = new System.Drawing.Size(100, 20);
			this.reportToDatePort.Enabled = false;
			this.reportToDatePort.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.reportToDatePort.Location = new System.Drawing.Point(166, 34);
			this.reportToDatePort.Name = "reportToDatePort";
			this.reportToDatePort.Size = new System.Drawing.Size(100, 20);
			this.executeReport2.Location = new System.Drawing.Point(276, 32);
			this.executeReport2.Name = "executeReport2";
			this.executeReport2.Size = new System.Drawing.Size(75, 23);
			this.executeReport2.Text = "Run";
			this.executeReport2.Click += new System.EventHandler(this.executeReport2_Click);
			this.crystalReportViewer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.crystalReportViewer2.Name = "crystalReportViewer2";
			// 
			// capitalGroupBox
			// 
			this.capitalGroupBox.Controls.Add(this.currentCapital);
			this.capitalGroupBox.Controls.Add(this.updateButton);
			this.capitalGroupBox.Name = "capitalGroupBox";
			this.capitalGroupBox.Size = new System.Drawing.Size(780, 320);
			this.capitalGroupBox.Text = "Trading Capital";
			this.capitalGroupBox.Visible = false;
			this.capitalGroupBox.Paint += new System.Windows.Forms.PaintEventHandler(this.capitalGroupBox_Paint);
			this.currentCapital.Location = new System.Drawing.Point(8, 22);
			this.currentCapital.Name = "currentCapital";
			this.currentCapital.Size = new System.Drawing.Size(100, 20);
			this.updateButton.Location = new System.Drawing.Point(114, 20);
			this.updateButton.Name = "updateButton";
			this.updateButton.Size = new System.Drawing.Size(75, 23);
			this.updateButton.Text = "Update";
			this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
			// 
			// watchGroup
			// 
			this.watchGroup.Controls.Add(this.watchGrid);
			this.watchGroup.Name = "watchGroup";
			this.watchGroup.Text = "Watch List";
			this.watchGroup.Visible = false;
			this.watchGrid.DataMember = "";
			this.watchGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.watchGrid.Name = "watchGrid";
			this.watchGrid.ReadOnly = true;
			// 
			// postsGroup
			// 
			this.postsGroup.Controls.Add(this.postsListView);
			this.postsGroup.Name = "postsGroup";
			this.postsGroup.Text = "Posts";
			this.postsGroup.Visible = false;
			this.postsGroup.Layout += new System.Windows.Forms.LayoutEventHandler(this.postsGroup_Layout);
			this.postsGroup.Resize += new System.EventHandler(this.postsGroup_Resize);
			this.postsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.equityColumn, this.dateColumn, this.titleColumn});
			this.postsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.postsListView.FullRowSelect = true;
			this.postsListView.Name = "postsListView";
			this.postsListView.View = System.Windows.Forms.View.Details;
			this.postsListView.DoubleClick += new System.EventHandler(this.postsListView_DoubleClick);
			this.equityColumn.Text = "Equity";
			this.equityColumn.Width = 80;
			this.dateColumn.Text = "Date";
			this.dateColumn.Width = 90;
			this.titleColumn.Text = "Title";
			this.titleColumn.Width = 400;
			// 
			// notAvailableGroup
			// 
			this.notAvailableGroup.Controls.Add(this.label7);
			this.notAvailableGroup.Name = "notAvailableGroup";
			this.notAvailableGroup.Visible = false;
			this.label7.Location = new System.Drawing.Point(16, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(400, 32);
			this.label7.Text = "This feature is not available in this version.";
			// 
			// alertGroup
			// 
			this.alertGroup.Controls.Add(this.alertGrid);
			this.alertGroup.Controls.Add(this.label6);
			this.alertGroup.Controls.Add(this.alertEquity);
			this.alertGroup.Controls.Add(this.leftAttribute);
			this.alertGroup.Controls.Add(this.leftValue);
			this.alertGroup.Controls.Add(this.alertOperator);
			this.alertGroup.Controls.Add(this.rightAttribute);
			this.alertGroup.Controls.Add(this.rightValue);
			this.alertGroup.Controls.Add(this.addAlertButton);
			this.alertGroup.Controls.Add(this.deleteAlertButton);
			this.alertGroup.Controls.Add(this.refreshAlertsButton);
			this.alertGroup.Name = "alertGroup";
			this.alertGroup.Padding = new System.Windows.Forms.Padding(3, 60, 3, 3);
			this.alertGroup.Text = "Alerts";
			this.alertGroup.Visible = false;
			this.alertGroup.Enter += new System.EventHandler(this.alertGroup_Enter);
			this.label6.Location = new System.Drawing.Point(8, 22);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 16);
			this.label6.Text = "Equity";
			this.alertEquity.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.alertEquity.Location = new System.Drawing.Point(54, 20);
			this.alertEquity.Name = "alertEquity";
			this.alertEquity.Size = new System.Drawing.Size(70, 20);
			this.leftAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.leftAttribute.Items.AddRange(new object[] {
				"High", "Low", "Open", "Close", "Volume", "High Low Range", "Open Close Range", "Value"});
			this.leftAttribute.Location = new System.Drawing.Point(130, 20);
			this.leftAttribute.Name = "leftAttribute";
			this.leftAttribute.Size = new System.Drawing.Size(120, 21);
			this.leftValue.Location = new System.Drawing.Point(256, 20);
			this.leftValue.Name = "leftValue";
			this.leftValue.Size = new System.Drawing.Size(60, 20);
			this.leftValue.TextChanged += new System.EventHandler(this.leftValue_TextChanged);
			this.alertOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.alertOperator.Items.AddRange(new object[] {"Greater Than", "Less Than", "Equal To"});
			this.alertOperator.Location = new System.Drawing.Point(322, 20);
			this.alertOperator.Name = "alertOperator";
			this.alertOperator.Size = new System.Drawing.Size(100, 21);
			this.rightAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.rightAttribute.Items.AddRange(new object[] {
				"High", "Low", "Open", "Close", "Volume", "High Low Range", "Open Close Range", "Value"});
			this.rightAttribute.Location = new System.Drawing.Point(428, 20);
			this.rightAttribute.Name = "rightAttribute";
			this.rightAttribute.Size = new System.Drawing.Size(120, 21);
			this.rightValue.Location = new System.Drawing.Point(554, 20);
			this.rightValue.Name = "rightValue";
			this.rightValue.Size = new System.Drawing.Size(60, 20);
			this.addAlertButton.Location = new System.Drawing.Point(8, 46);
			this.addAlertButton.Name = "addAlertButton";
			this.addAlertButton.Size = new System.Drawing.Size(75, 23);
			this.addAlertButton.Text = "Add";
			this.addAlertButton.Click += new System.EventHandler(this.addAlertButton_Click);
			this.deleteAlertButton.Location = new System.Drawing.Point(88, 46);
			this.deleteAlertButton.Name = "deleteAlertButton";
			this.deleteAlertButton.Size = new System.Drawing.Size(75, 23);
			this.deleteAlertButton.Text = "Delete";
			this.deleteAlertButton.Click += new System.EventHandler(this.deleteAlertButton_Click);
			this.refreshAlertsButton.Location = new System.Drawing.Point(168, 46);
			this.refreshAlertsButton.Name = "refreshAlertsButton";
			this.refreshAlertsButton.Size = new System.Drawing.Size(75, 23);
			this.refreshAlertsButton.Text = "Refresh";
			this.refreshAlertsButton.Click += new System.EventHandler(this.refreshAlertsButton_Click);
			this.alertGrid.DataMember = "";
			this.alertGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.alertGrid.Name = "alertGrid";
			this.alertGrid.ReadOnly = true;
			// 
			// axWebBrowser1 (links view)
			// 
			this.axWebBrowser1.Name = "axWebBrowser1";
			this.axWebBrowser1.Visible = false;
			// 
			// statusBar1
			// 
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Text = "Ready";
			// 
			// panelMenu, treeViewMenu: built by their Popup handlers
			// 
			this.panelMenu.Popup += new System.EventHandler(this.panelMenu_Popup);
			this.treeViewMenu.Popup += new System.EventHandler(this.treeViewMenu_Popup);
			// 
			// helpProvider1, scrollTimer
			// 
			this.helpProvider1.HelpNamespace = TTBuildInfo.CYNENOR_NAME + ".chm";
			this.scrollTimer.Interval = 100;
			this.scrollTimer.Tick += new System.EventHandler(this.scrollTimer_Tick);
			// 
			// Form1: the view groups are added first so that they fill what the docked bars leave
			// 
			this.ClientSize = new System.Drawing.Size(1016, 734);
			this.Controls.Add(this.technicalGroup);
			this.Controls.Add(this.configurationGroup);
			this.Controls.Add(this.watchGroup);
			this.Controls.Add(this.postsGroup);
			this.Controls.Add(this.notAvailableGroup);
			this.Controls.Add(this.alertGroup);
			this.Controls.Add(this.axWebBrowser1);
			this.Controls.Add(this.leftSandBarDock);
			this.Controls.Add(this.rightSandBarDock);
			this.Controls.Add(this.bottomSandBarDock);
			this.Controls.Add(this.topSandBarDock);
			this.Controls.Add(this.statusBar1);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = TTBuildInfo.CYNENOR_NAME;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			// Form1_Load runs once the window is on screen: under Mono a data window that the
			// start-up load opens while the main window is still being mapped never opens again.
			this.Shown += new System.EventHandler(this.Form1_Load);
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.Form1_Layout);
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.topSandBarDock.ResumeLayout(false);
			this.rightSandBarDock.ResumeLayout(false);
			this.rightContainer.ResumeLayout(false);
			this.portfolioAndWatch.ResumeLayout(false);
			this.containerBar1.ResumeLayout(false);
			this.technicalAnalysis.ResumeLayout(false);
			this.candidatesContainerBar.ResumeLayout(false);
			this.candidatesPanel.ResumeLayout(false);
			this.technicalGroup.ResumeLayout(false);
			this.configurationGroup.ResumeLayout(false);
			this.portfolioDistribution.ResumeLayout(false);
			this.equityDet.ResumeLayout(false);
			this.configurationTabs.ResumeLayout(false);
			this.purchases.ResumeLayout(false);
			this.configurationPanel.ResumeLayout(false);
			this.dividends.ResumeLayout(false);
			this.structure.ResumeLayout(false);
			this.risk.ResumeLayout(false);
			this.value.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.portfolioTabs.ResumeLayout(false);
			this.holdingsTab.ResumeLayout(false);
			this.reportsTab.ResumeLayout(false);
			this.capitalGroupBox.ResumeLayout(false);
			this.watchGroup.ResumeLayout(false);
			this.postsGroup.ResumeLayout(false);
			this.notAvailableGroup.ResumeLayout(false);
			this.alertGroup.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
