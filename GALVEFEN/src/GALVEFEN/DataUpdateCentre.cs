/*
 * Fetches equity price history and shows a small progress window while it loads. Callers use the
 * one shared instance from getDataUpdateCentre and call setConfiguration first, so the
 * configuration and portfolio fields are set. Then they ask for a single equity or the whole
 * portfolio. loadEquityPriceData reads the equity's stored history, works out which days are
 * missing before and after it, and fetches only those days from the source the configuration
 * selects: a web download, per-day CSV files, per-equity CSV files, MetaHelper or IQFeedHelper.
 * Each source appends rows to PriceData through the cached-add calls and saves it. The series is
 * then filtered if enabled and converted to the requested period.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
    /// <summary>
    /// Summary description for DataUpdateCentre.
    /// </summary>
    public class DataUpdateCentre : Form
    {
        /// <summary>
        /// Serialises loadEquityPriceData. A Mutex can be re-entered by the thread that already
        /// holds it, so it only blocks calls made from other threads.
        /// </summary>
        Mutex m_mutex;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set by setConfiguration. It picks the data source, folders, proxy settings and
        /// data-available time for every loader. The web loaders also write to it, turning
        /// internetAvailable off when a host can't be resolved.
        /// </summary>
        MasterConfig m_masterConfig;
        /// <summary>
        /// Each loader overwrites this status text before blocking work and then calls Refresh, so
        /// the new text is painted at once.
        /// </summary>
        private System.Windows.Forms.Label updateStatus;
        /// <summary>
        /// Set by setConfiguration and read only by loadPortfolio.
        /// </summary>
        private Portfolio m_portfolio;
        /// <summary>
        /// These three static fields hold the range and filter setting of the last reload and are
        /// shared by all instances. The reload is skipped when they match the new request and the
        /// PriceData already holds the same equity and period.
        /// </summary>
        private static DateTime m_lastFromDate;
        private static DateTime m_lastToDate;
        private static bool m_lastFilter;
        private NoProgress.NoProgressBar noProgressBar1;
        /// <summary>
        /// The newest row date the web download returned when asked for data up to today but given
        /// less. loadEquityPriceDataFromWeb checks later requests against it. Until it is set it
        /// holds DateTime.MinValue, so the check never fires.
        /// </summary>
        private static DateTime m_maxYahooDate;

        /// <summary>
        /// The only instance. The constructor is private, so getDataUpdateCentre is the one way to
        /// get it.
        /// </summary>
        private static DataUpdateCentre s_dataUpdateCentre;
        /// <summary>
        /// Passed to IQFeedHelper.getIQFeedHelper on IQFeed loads. It stays null unless
        /// RegisterMainForm has been called first.
        /// </summary>
        private static Form s_parentForm;
        public static void RegisterMainForm(Form parentForm)
        {
            s_parentForm = parentForm;
        }
        /// <summary>
        /// Builds the controls and a mutex that no thread owns yet. It is private so that instances
        /// come only through getDataUpdateCentre.
        /// </summary>
        private DataUpdateCentre()
        {
            InitializeComponent();
            m_mutex = new Mutex();
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards. The new
        /// instance has no configuration, so setConfiguration must run before any load.
        /// </summary>
        public static DataUpdateCentre getDataUpdateCentre()
        {
            if (s_dataUpdateCentre == null)
            {
                s_dataUpdateCentre = new DataUpdateCentre();
            }
            return s_dataUpdateCentre;
        }
        public void setConfiguration(
            MasterConfig masterConfig, Portfolio portfolio)
        {
            m_masterConfig = masterConfig;
            m_portfolio = portfolio;
        }
        /// <summary>
        /// Loads every holding in turn with the "Daily" period and keeps going after a failure. The
        /// result is false if any holding failed. One PriceData variable is passed by ref to each
        /// call and replaced by it, so each holding starts from the previous holding's object. The
        /// equity then differs, which forces a reload.
        /// </summary>
        public bool loadPortfolio()
        {
            bool success = true;
            PriceData priceData = new PriceData();
            for (int i = 0; i < m_portfolio.holdings.Length; i++)
            {
                if (
                    ! loadEquityPriceData(
                    m_portfolio.holdings[i], ref priceData, "Daily")
                    )
                {
                    success = false;
                }
                // Repaints between holdings so that each holding's status text is shown.
                Refresh();

            }
            return success;
        }


        public bool loadEquityPriceData(string equity, 
            ref PriceData priceData, string period)
        {
            // Requests the last defaultDisplayDays days up to today. Turning each date into a
            // short date string and parsing it back drops the time of day, so both ends are
            // midnight. With defaultDisplayDays at 100, the range starts 100 days before today.
            return loadEquityPriceData( equity,
            ref priceData, period,
            Convert.ToDateTime(
            DateTime.Now.AddDays(
            -1 * m_masterConfig.defaultDisplayDays).ToShortDateString()),
            Convert.ToDateTime(DateTime.Now.ToShortDateString()));
        }

        public bool loadEquityPriceData(string equity, 
            ref PriceData priceData, string period, 
            DateTime fromDate, DateTime toDate)
        {
            // Taken before any work. It is released only after the try/catch, which catches every
            // exception, so both paths reach the release.
            m_mutex.WaitOne();
            updateStatus.Text = "Requesting Data for " + equity;
            bool success = true;
            try
            {
                // Shows the progress window when needed. Refresh paints it straight away because
                // the loading below blocks until it is done.
                if (!Visible)
                {
                    Visible = true;
                    Refresh();
                }

                // A reload runs only when the range, the filter setting, the equity or the period
                // has changed since the last reload. Otherwise the existing series goes straight
                // to the filter and period conversion at the end.
                if ((m_lastFromDate != fromDate) ||
                    (m_lastToDate != toDate) ||
                    (m_lastFilter != m_masterConfig.enableFilter) ||
                    priceData == null ||
                    (priceData.equity != equity) ||
                    (priceData.m_period != period)
                    )
                {
                    // These are recorded before loading starts, so a later request for the same
                    // range counts as cached even if this load fails.
                    m_lastFromDate = fromDate;
                    m_lastToDate = toDate;
                    m_lastFilter = m_masterConfig.enableFilter;

                    // Sets the granularity on the current object before load is called on it. A
                    // period name not listed here leaves the granularity unchanged.
                    switch (period)
                    {
                        case "Monthly":
                        case "Weekly":
                        case "Daily":
                            priceData.m_granularity = PriceData.Granularity.EndOfDay;
                            break;

                        case "30 Minutes":
                        case "5 Minutes":
                        case "1 Minute":
                            priceData.m_granularity = PriceData.Granularity.Minute;
                            break;

                        case "Tick":
                            priceData.m_granularity = PriceData.Granularity.Tick;
                            break;
                    }

                    // Replaces priceData with the history stored for the equity under masterHome.
                    // If nothing is stored, numPrices is zero and the whole range is fetched
                    // below.
                    priceData = priceData.load(equity, m_masterConfig.masterHome);
                    // With online data the range never includes today: an end date of today is
                    // moved back one day.
                    if (m_masterConfig.useOnlineData)
                    {
                        if (toDate == DateTime.Today)
                        {
                            toDate = toDate.AddDays(-1);
                        }
                    }

                    // The start of the range to fetch defaults to the requested start. The gap
                    // logic below narrows it when history is already stored.
                    DateTime incrementFromDate = fromDate;

                    // delayed data protection
                    if (toDate.Date.CompareTo(DateTime.Now.Date) > 0)
                    {
                        toDate = DateTime.Now.Date;
                    }
                    // When the end date is today but the clock is earlier than
                    // dataAvailableHour:dataAvailableMinute, today is dropped. For example, with
                    // 18 and 30 the limit is 1110 minutes; at 17:45 the clock gives 1065, which is
                    // smaller, so the end becomes yesterday.
                    if (toDate.Date.CompareTo(DateTime.Now.Date) == 0)
                    {
                        if ((DateTime.Now.Hour * 60 + DateTime.Now.Minute) <
                            (m_masterConfig.dataAvailableHour * 60 +
                            m_masterConfig.dataAvailableMinute))
                        {
                            toDate = toDate.AddDays(-1);
                        }
                    }
                    // The end of the range to fetch when no history is stored. It is reused as the
                    // back-gap end below.
                    DateTime incrementToDate = toDate;

                    // With no stored history, the whole adjusted range is fetched from the first
                    // enabled source, checked in this order. If no source flag is set, nothing is
                    // added and success stays true.
                    if (priceData.numPrices == 0)
                    {
                        if (m_masterConfig.useOnlineData)
                        {
                            success = loadEquityPriceDataFromWeb(
                            equity, incrementFromDate, incrementToDate, priceData);
                        }
                        else if (m_masterConfig.useCSVData)
                        {
                            success = loadEquityPriceDataFromCsv(
                            equity, incrementFromDate, incrementToDate, priceData);
                        }
                        else if (m_masterConfig.useCSVEquityIndexedData)
                        {
                            if (m_masterConfig.useIntraday)
                            {
                                success = loadEquityPriceDataFromEquityCsvIntraday(
                                equity, incrementFromDate, incrementToDate, priceData);
                            }
                            else
                            {
                                success = loadEquityPriceDataFromEquityCsv(
                                equity, incrementFromDate, incrementToDate, priceData);
                            }
                        }
                        else if (m_masterConfig.useMetastockData)
                        {
                            success = MetaHelper.LoadEquityData(
                            equity,
                            incrementFromDate,
                            incrementToDate,
                            m_masterConfig.metastockDataLocation,
                            priceData);
                        }
                        else if (m_masterConfig.useIQFeed)
                        {
                            IQFeedHelper iqFeedHelper = IQFeedHelper.getIQFeedHelper(s_parentForm);
                            success = iqFeedHelper.LoadEquityData(
                            equity,
                            incrementFromDate,
                            incrementToDate,
                            priceData, period);
                        }
                    }

                    else
                    {
                        // With stored history, only the gaps are fetched. If the first stored day
                        // is later than fromDate, the front gap runs from fromDate to the day
                        // before it. For example, with days 10 to 20 of a month stored and days 1
                        // to 25 requested, the front gap is days 1 to 9.
                        if (new DateTime(priceData.m_date[0]) > fromDate)
                        {
                            incrementToDate =
                                new DateTime(priceData.m_date[0]);
                            incrementToDate = incrementToDate.AddDays(-1);
                            if (m_masterConfig.useOnlineData)
                            {
                                success = loadEquityPriceDataFromWeb(
                                equity, incrementFromDate, incrementToDate, priceData);
                            }
                            else if (m_masterConfig.useCSVData)
                            {
                                success = loadEquityPriceDataFromCsv(
                                equity, incrementFromDate, incrementToDate, priceData);
                            }
                            else if (m_masterConfig.useCSVEquityIndexedData)
                            {
                                if (m_masterConfig.useIntraday)
                                {
                                    success = loadEquityPriceDataFromEquityCsvIntraday(
                                    equity, incrementFromDate, incrementToDate, priceData);
                                }
                                else
                                {
                                    success = loadEquityPriceDataFromEquityCsv(
                                    equity, incrementFromDate, incrementToDate, priceData);
                                }
                            }
                            else if (m_masterConfig.useMetastockData)
                            {
                                success = MetaHelper.LoadEquityData(
                                equity,
                                incrementFromDate,
                                incrementToDate,
                                m_masterConfig.metastockDataLocation,
                                priceData);
                            }
                            else if (m_masterConfig.useIQFeed)
                            {

                                IQFeedHelper iqFeedHelper = IQFeedHelper.getIQFeedHelper(s_parentForm);
                                success = iqFeedHelper.LoadEquityData(
                                equity,
                                incrementFromDate,
                                incrementToDate,
                                priceData, period);

                            }
                        }
                        // The back gap runs from the day after the last stored day up to toDate;
                        // in the same example that is days 21 to 25. It is checked after the front
                        // gap has been filled. The web and CSV results are combined with &= so
                        // that a front-gap failure still counts.
                        if (new DateTime(priceData.m_date[priceData.numPrices - 1]) < toDate)
                        {
                            incrementFromDate =
                                new DateTime(priceData.m_date[priceData.numPrices - 1]);
                            incrementFromDate = incrementFromDate.AddDays(1);
                            incrementToDate = toDate;

                            if (m_masterConfig.useOnlineData)
                            {
                                success &= loadEquityPriceDataFromWeb(
                                equity, incrementFromDate, incrementToDate, priceData);
                            }
                            else if (m_masterConfig.useCSVData)
                            {
                                success &= loadEquityPriceDataFromCsv(
                                equity, incrementFromDate, incrementToDate, priceData);
                            }
                            else if (m_masterConfig.useCSVEquityIndexedData)
                            {
                                if (m_masterConfig.useIntraday)
                                {
                                    success &= loadEquityPriceDataFromEquityCsvIntraday(
                                    equity, incrementFromDate, incrementToDate, priceData);
                                }
                                else
                                {
                                    success &= loadEquityPriceDataFromEquityCsv(
                                    equity, incrementFromDate, incrementToDate, priceData);
                                }
                            }
                            else if (m_masterConfig.useMetastockData)
                            {
                                success = MetaHelper.LoadEquityData(
                                equity,
                                incrementFromDate,
                                incrementToDate,
                                m_masterConfig.metastockDataLocation,
                                priceData);
                            }
                            else if (m_masterConfig.useIQFeed)
                            {
                                IQFeedHelper iqFeedHelper = IQFeedHelper.getIQFeedHelper(s_parentForm);
                                success = iqFeedHelper.LoadEquityData(
                                equity,
                                incrementFromDate,
                                incrementToDate,
                                priceData, period);
                            }
                        }
                    }
                }

                // An empty series after all sources is reported to the user, but the method
                // carries on and returns the success value it already has.
                if (priceData.numPrices == 0)
                {
                    MessageBox.Show(
                        "Failed to load data for " + priceData.equity +
                        " please check name or your data profile in the configuration menu");
                }
                // Filtering runs only when enableFilter is on. It uses toDate after the
                // adjustments above when a reload ran, and the toDate passed in when the reload
                // was skipped.
                if (m_masterConfig.enableFilter)
                {
                    priceData = priceData.filter(fromDate, toDate);
                }
                // Runs on every call, whether or not a reload took place.
                priceData = priceData.periodChange(period);
                Visible = false;
                FindForm().Focus();
            }
            catch (Exception exc)
            {
                // A load that failed part way is not a success.
                success = false;
                Visible = false;
                FindForm().Focus();
            }
            // Reached on both the normal path and the exception path.
            m_mutex.ReleaseMutex();
            return success;

        }
        /// <summary>
        /// Reads one file per equity, named csvDataLocation + equity + "." + csvExtension, with
        /// rows of Date,Open,High,Low,Close,Volume after a header row. Every readable row is added
        /// whatever the update range, and the series is then saved. Returns true whether or not the
        /// file exists.
        /// </summary>
        bool loadEquityPriceDataFromEquityCsv(
            string equity,
            DateTime updateFromDate,
            DateTime updateToDate,
            PriceData priceData)
        {
            string masterLocation = m_masterConfig.csvDataLocation;
            // The folder and the equity name are joined directly, so csvDataLocation must end with
            // a path separator.
            string filename = masterLocation + equity;
            filename += "." + m_masterConfig.csvExtension;


            if (File.Exists(filename))
            {


                FileStream fileStream = File.Open(filename, FileMode.Open);
                StreamReader sr = new StreamReader(fileStream);
                String allFile = sr.ReadToEnd();
                char[] split = { ',', '\n' };
                // Splitting on both commas and newlines flattens the file into one token list with
                // six tokens per row.
                String[] allPrices = allFile.Split(split);
                int highIndex = 2;
                int lowIndex = 3;
                int openIndex = 1;
                int closeIndex = 4;
                int dateIndex = 0;
                int volIndex = 5;



                priceData.BeginCachedAdd();
                // Steps six tokens at a time, and the bound Length - 5 stops before a partial last
                // row. For example, 25 tokens (a header, three rows and one trailing empty token)
                // give i = 0, 6, 12, 18.
                for (int i = 0; i < allPrices.Length - 5; i += 6)
                {
                    try
                    {
                        DateTime date = getDateFromString(
                            allPrices[i + dateIndex]);
                        priceData.AddCachedPrice(
                            Convert.ToSingle(allPrices[i + highIndex]),
                            Convert.ToSingle(allPrices[i + lowIndex]),
                            Convert.ToSingle(allPrices[i + openIndex]),
                            Convert.ToSingle(allPrices[i + closeIndex]),
                            date.Ticks,
                            Convert.ToInt32(allPrices[i + volIndex]));
                    }
                    catch (Exception exc)
                    {
                        // A failure at i = 0 is the header row and is ignored silently. A bad row
                        // anywhere later shows a format message and is skipped, and the loop goes
                        // on.
                        if (i != 0)
                        {
                            MessageBox.Show(
                                TTBuildInfo.CYNENOR_NAME + " could not read the csv file " +
                                filename + ".\r\nThe file must be in the format : Date,Open,High,Low,Close,Volume");
                        }
                    }
                }
                priceData.EndCachedAdd();



                priceData.save(m_masterConfig.masterHome);
                fileStream.Close();

            }

            return (true);
        }

        /// <summary>
        /// Reads one file per equity with rows of Date,Time,Open,High,Low,Close,Volume (seven
        /// tokens) after a header row. The first and last data rows are parsed before the loop to
        /// test whether the file overlaps the update range. If it doesn't, nothing is read or
        /// saved. Returns true in all cases.
        /// </summary>
        bool loadEquityPriceDataFromEquityCsvIntraday(
            string equity,
            DateTime updateFromDate,
            DateTime updateToDate,
            PriceData priceData)
        {
            string masterLocation = m_masterConfig.csvDataLocation;
            string filename = masterLocation + equity;
            filename += "." + m_masterConfig.csvExtension;


            if (File.Exists(filename))
            {


                FileStream fileStream = File.Open(filename, FileMode.Open);
                StreamReader sr = new StreamReader(fileStream);
                String allFile = sr.ReadToEnd();
                char[] split = { ',', '\n' };
                String[] allPrices = allFile.Split(split);
                int highIndex = 3;
                int lowIndex = 4;
                int openIndex = 2;
                int closeIndex = 5;
                int dateIndex = 0;
                int timeIndex = 1;
                int volIndex = 6;

                // Token 7 is the date of the first data row, just after the seven header tokens.
                // The time is normalised by getTimeFromString and appended.
                DateTime firstDate = getDateFromString(
                    allPrices[7 + dateIndex] +
                    " " +
                    getTimeFromString(allPrices[7 + timeIndex]));

                int line;
                // Finds where the last full row starts. With 29 tokens (a header, three rows and
                // one trailing empty token), (29 - 6) is 23 and 23 % 7 is 2, so line is 21, the
                // third data row.
                line = allPrices.Length - 6 -
                    ((allPrices.Length - 6) % 7);
                DateTime lastDate = getDateFromString(
                    allPrices[line + dateIndex] +
                    " " +
                    getTimeFromString(allPrices[line + timeIndex]));
                // The file is skipped only when it starts after updateToDate or ends before
                // updateFromDate.
                if (!(firstDate > updateToDate) &&
                    !(lastDate < updateFromDate))
                {

                    priceData.BeginCachedAdd();
                    for (int i = 0; i < allPrices.Length - 6; i += 7)
                    {
                        try
                        {
                            DateTime date = getDateFromString(
                                allPrices[i + dateIndex] +
                                " " +
                                getTimeFromString(allPrices[i + timeIndex]));
                            // Unlike the daily reader, rows are kept only inside the inclusive
                            // range, and the times count. An updateToDate of midnight therefore
                            // excludes the later bars of that day.
                            if (date >= updateFromDate &&
                                date <= updateToDate)
                            {
                                priceData.AddCachedPrice(
                                    Convert.ToSingle(allPrices[i + highIndex]),
                                    Convert.ToSingle(allPrices[i + lowIndex]),
                                    Convert.ToSingle(allPrices[i + openIndex]),
                                    Convert.ToSingle(allPrices[i + closeIndex]),
                                    date.Ticks,
                                    Convert.ToInt32(allPrices[i + volIndex]));
                            }
                        }
                        catch (Exception exc)
                        {
                            if (i != 0)
                            {
                                MessageBox.Show(
                                    TTBuildInfo.CYNENOR_NAME  + " could not read the csv file " +
                                    filename + ".\r\nThe file must be in the format : Date,Time,Open,High,Low,Close,Volume");
                            }
                        }
                    }

                    priceData.EndCachedAdd();
                    priceData.save(m_masterConfig.masterHome);
                }
                fileStream.Close();
            }

            return (true);
        }
        /// <summary>
        /// Reads one file per weekday, named yyyyMMdd plus the CSV extension in csvDataLocation,
        /// with one row per symbol: Symbol,Date,Open,High,Low,Close,Volume. In each day's file it
        /// adds the first row whose symbol matches the equity, then saves. Returns true in all
        /// cases.
        /// </summary>
        bool loadEquityPriceDataFromCsv(
            string equity,
            DateTime updateFromDate,
            DateTime updateToDate,
            PriceData priceData)
        {
            string masterLocation = m_masterConfig.csvDataLocation;
            // Steps one calendar day at a time over the inclusive range. Saturdays and Sundays are
            // skipped without looking for a file.
            for (DateTime date = updateFromDate;
                date <= updateToDate; date = date.AddDays(1.00))
            {
                if (date.DayOfWeek != DayOfWeek.Saturday &&
                    date.DayOfWeek != DayOfWeek.Sunday)
                {

                    string filename = masterLocation + date.ToString("yyyyMMdd");
                    filename += "." + m_masterConfig.csvExtension;


                    // A missing day file is downloaded first when useNetQuoteData is on. The
                    // second File.Exists check decides whether to read, so the download's return
                    // value isn't needed.
                    if (!File.Exists(filename))
                    {
                        if (m_masterConfig.useNetQuoteData)
                            loadEquityPriceDataFromNetQuote(date);
                    }
                    if (File.Exists(filename))
                    {
                        FileStream fileStream = File.Open(filename, FileMode.Open);
                        StreamReader sr = new StreamReader(fileStream);
                        String allFile = sr.ReadToEnd();
                        char[] split = { ',', '\n' };
                        String[] allPrices = allFile.Split(split);
                        int symbolIndex = 0;
                        int highIndex = 3;
                        int lowIndex = 4;
                        int openIndex = 2;
                        int closeIndex = 5;
                        int dateIndex = 1;
                        int volIndex = 6;

                        priceData.BeginCachedAdd();
                        for (int i = 0; i < allPrices.Length - 6; i = i + 7)
                        {
                            // The match uses CompareTo equal to zero, which is case-sensitive.
                            if (allPrices[i + symbolIndex].CompareTo(equity) == 0)
                            {
                                try
                                {
                                    // The date token is eight digits in yyyyMMdd order, cut into
                                    // year, month and day.
                                    DateTime priceDate = new DateTime(
                                        Convert.ToInt32(allPrices[i + dateIndex].Substring(0, 4)),
                                        Convert.ToInt32(allPrices[i + dateIndex].Substring(4, 2)),
                                        Convert.ToInt32(allPrices[i + dateIndex].Substring(6, 2)));
                                    priceData.AddCachedPrice(
                                        Convert.ToSingle(allPrices[i + highIndex]),
                                        Convert.ToSingle(allPrices[i + lowIndex]),
                                        Convert.ToSingle(allPrices[i + openIndex]),
                                        Convert.ToSingle(allPrices[i + closeIndex]),
                                        priceDate.Ticks,
                                        Convert.ToInt32(allPrices[i + volIndex]));
                                }
                                catch (Exception exc)
                                {
                                }
                                // Stops at the first matching row whether or not it parsed, so
                                // each day adds at most one row for the equity.
                                break;
                            }
                        }
                        // Each day's file gets its own cached-add batch and its own save.
                        priceData.EndCachedAdd();
                        priceData.save(m_masterConfig.masterHome);
                        fileStream.Close();
                    }
                }
            }
            return (true);
        }





        /// <summary>
        /// Downloads one day's per-day CSV file for loadEquityPriceDataFromCsv and replaces any
        /// existing file with that name. On weekends, or when internetAvailable is off, nothing is
        /// requested and it returns true. Any error makes it return false.
        /// </summary>
        bool loadEquityPriceDataFromNetQuote(DateTime updateDate)
        {
            bool downloaded = true;
            updateStatus.Text = "Retrieving CSV data for " +
            updateDate.ToShortDateString() + " from NetQuote";
            Refresh();

            string masterLocation = m_masterConfig.csvDataLocation;

            String url;

            if (updateDate.DayOfWeek != DayOfWeek.Saturday &&
                updateDate.DayOfWeek != DayOfWeek.Sunday &&
                m_masterConfig.internetAvailable)
            {

                url = "http://data.example/clients/feed/feed.asp?datadate=" + updateDate.ToString("yyyyMMdd") +
                "&username=" + m_masterConfig.cynenorUser +
                "&password=" + m_masterConfig.cynenorPassword;

                try
                {
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    httpWebRequest.KeepAlive = false;

                    // If required by the server, set the credentials.
                    if (m_masterConfig.useProxy)
                    {
                        WebProxy myProxy = new WebProxy("http://" +
                        m_masterConfig.proxyAddress +
                        ":" + m_masterConfig.proxyPort, true);
                        // Credentials are attached only when useProxyAuth is set.
                        if (m_masterConfig.useProxyAuth)
                        {
                            NetworkCredential myNetworkCredential =
                            new NetworkCredential(m_masterConfig.proxyUser,
                            m_masterConfig.proxyPassword);
                            myProxy.Credentials = myNetworkCredential;
                        }
                        httpWebRequest.Proxy = myProxy;
                    }


                    HttpWebResponse httpWebResponse =
                        (HttpWebResponse)httpWebRequest.GetResponse();
                    StreamReader streamReader = new
                    StreamReader(httpWebResponse.GetResponseStream(),
                    Encoding.ASCII);


                    // Create the csv file.
                    string filename = masterLocation +
                        updateDate.ToString("yyyyMMdd") + "." + m_masterConfig.csvExtension;
                    if (File.Exists(filename))
                        File.Delete(filename);
                    String currentData = streamReader.ReadToEnd();
                    // The response text is written to the file as it is received, with no parsing.
                    FileStream fileStream = File.Open(filename, FileMode.Create);
                    StreamWriter streamWriter = new StreamWriter(fileStream);
                    streamWriter.Write(currentData);
                    streamWriter.Flush();
                    fileStream.Close();


                    httpWebResponse.Close();



                }
                catch (WebException e)
                {
                    // A proxy name that can't be resolved turns internetAvailable off and tells
                    // the user. A host name that can't be resolved turns it off without a message.
                    // Either way, later downloads are skipped for as long as the flag stays off.
                    if (e.Status == WebExceptionStatus.ProxyNameResolutionFailure)
                    {
                        m_masterConfig.internetAvailable = false;
                        MessageBox.Show("Your proxy server could not be contacted");
                    }
                    else if (e.Status == WebExceptionStatus.NameResolutionFailure)
                    {
                        m_masterConfig.internetAvailable = false;
                    }
                    downloaded = false;
                }
                catch
                {
                    downloaded = false;
                }

            }
            return (downloaded);

        }
        /// <summary>
        /// Retrieves data from the website and places it in its equity specific place in the database - in
        /// AppData
        /// </summary>
        bool loadEquityPriceDataFromWeb(
            string equity,
            DateTime updateFromDate,
            DateTime updateToDate,
            PriceData priceData)
        {
            bool downloaded = true;
            String countryCode = "";
            if (m_masterConfig.homeCountry == "Australia")
            {
                countryCode = ".AX";
            }
            if (m_masterConfig.homeCountry == "Hong Kong")
            {
                countryCode = ".HK";
            }
            if (m_masterConfig.homeCountry == "New Zealand")
            {
                countryCode = ".NZ";
            }
            if (m_masterConfig.homeCountry == "Singapore")
            {
                countryCode = ".SI";
            }
            if (m_masterConfig.homeCountry == "United States")
            {
                countryCode = "";
            }
            if (m_masterConfig.homeCountry == "United Kingdom")
            {
                countryCode = ".L";
            }
            if (m_masterConfig.homeCountry == "Italy")
            {
                countryCode = ".MI";
            }

            // A date recorded by an earlier download that is later than the requested end replaces
            // that end. The call then returns true without downloading when the start is earlier
            // than that date.
            if (m_maxYahooDate > updateToDate)
            {
                updateToDate = m_maxYahooDate;
                if (updateFromDate < updateToDate)
                {
                    return (true);
                }
            }


            if (m_masterConfig.internetAvailable)
            {

                String url;
                // Months are sent as Month - 1, so January goes as 0, while day and year are sent
                // unchanged.
                url =
                "http://table.finance.yahoo.com/table.csv?s=" + equity + countryCode +
                    "&a=" + (updateFromDate.Month - 1) +
                    "&b=" + updateFromDate.Day +
                    "&c=" + updateFromDate.Year +
                    "&d=" + (updateToDate.Month - 1) +
                    "&e=" + updateToDate.Day +
                    "&f=" + updateToDate.Year +
                    "&g=d&ignore=.csv";

                try
                {
                    HttpWebRequest httpWebRequest =
                    (HttpWebRequest)WebRequest.Create(url);
                    httpWebRequest.KeepAlive = false;

                    // If required by the server, set the credentials.
                    if (m_masterConfig.useProxy)
                    {
                        WebProxy myProxy = new WebProxy("http://" +
                        m_masterConfig.proxyAddress +
                        ":" + m_masterConfig.proxyPort, true);
                        if (m_masterConfig.useProxyAuth)
                        {
                            NetworkCredential myNetworkCredential =
                            new NetworkCredential(m_masterConfig.proxyUser,
                            m_masterConfig.proxyPassword);
                            myProxy.Credentials = myNetworkCredential;
                        }
                        httpWebRequest.Proxy = myProxy;
                    }


                    HttpWebResponse httpWebResponse =
                        (HttpWebResponse)httpWebRequest.GetResponse();
                    StreamReader streamReader = new
                    StreamReader(httpWebResponse.GetResponseStream(),
                    Encoding.ASCII);
                    String tempString = streamReader.ReadToEnd();
                    char[] split = { ',', '\n' };
                    String[] allPrices = tempString.Split(split);
                    int highIndex = 2;
                    int lowIndex = 3;
                    int openIndex = 1;
                    int closeIndex = 4;
                    int dateIndex = 0;
                    int volIndex = 5;

                    // Retrieve high,low,open,close prices and enter into the correct places in the 
                    // equity_data structures

                    priceData.BeginCachedAdd();
                    // Each row has seven tokens. Starting at 7 and adding one for each trailing
                    // empty token puts i on the last row. For example, a header, three rows and a
                    // trailing newline give 29 tokens: one trailing empty token makes endLocation
                    // 8, and i starts at 21.
                    int endLocation = 7;
                    // Counts the empty tokens left at the end by trailing newlines.
                    for (int i = allPrices.Length; i > 0; i--)
                    {
                        if (allPrices[i - 1] == "")
                        {
                            endLocation++;
                        }
                        else
                        {
                            break;
                        }
                    }
                    // Walks from the last row back to the first at index 7, so rows are added in
                    // the reverse of their order in the response. The header at 0 is never read,
                    // and the seventh token of each row is skipped.
                    for (int i = (allPrices.Length - endLocation); i >= 6; i -= 7)
                    {
                        priceData.AddCachedPrice(
                            Convert.ToSingle(allPrices[i + highIndex]),
                            Convert.ToSingle(allPrices[i + lowIndex]),
                            Convert.ToSingle(allPrices[i + openIndex]),
                            Convert.ToSingle(allPrices[i + closeIndex]),
                            Convert.ToDateTime(allPrices[i + dateIndex]).Ticks,
                            Convert.ToInt32(allPrices[i + volIndex]));
                    }
                    priceData.EndCachedAdd();

                    // The last entry after EndCachedAdd is taken as the newest date held.
                    DateTime maxDate = new DateTime(priceData.m_date[priceData.numPrices - 1]);
                    // Records it only when the request ran up to today and the newest row is
                    // earlier than that.
                    if (maxDate < updateToDate && updateToDate == DateTime.Today)
                    {
                        m_maxYahooDate = maxDate;
                    }

                    priceData.save(m_masterConfig.masterHome);
                    httpWebResponse.Close();

                }
                catch (WebException e)
                {
                    if (e.Status == WebExceptionStatus.ProxyNameResolutionFailure)
                    {
                        m_masterConfig.internetAvailable = false;
                        MessageBox.Show("Your proxy server could not be contacted");
                    }
                    else if (e.Status == WebExceptionStatus.NameResolutionFailure)
                    {
                        m_masterConfig.internetAvailable = false;
                    }
                    // Unlike the NetQuote download, the error text is also shown in the status
                    // line.
                    updateStatus.Text = "Error for equity " + equity + " Message : " + e.Message;
                    Refresh();
                    downloaded = false;
                }
                catch
                {
                    // Any other error, such as a row that won't convert, returns false without a
                    // message.
                    downloaded = false;
                }
            }
            return (downloaded);


        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.updateStatus = new System.Windows.Forms.Label();
            this.noProgressBar1 = new NoProgress.NoProgressBar();
            this.SuspendLayout();
            // 
            // updateStatus
            // 
            this.updateStatus.Location = new System.Drawing.Point(8, 8);
            this.updateStatus.Name = "updateStatus";
            this.updateStatus.Size = new System.Drawing.Size(328, 16);
            this.updateStatus.TabIndex = 0;
            // 
            // noProgressBar1
            // 
            this.noProgressBar1.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.noProgressBar1.CycleSpeed = 1000;
            this.noProgressBar1.ForeColor = System.Drawing.Color.Green;
            this.noProgressBar1.Location = new System.Drawing.Point(8, 24);
            this.noProgressBar1.Name = "noProgressBar1";
            this.noProgressBar1.ShapeSize = 5;
            this.noProgressBar1.ShapeSpacing = 5;
            this.noProgressBar1.ShapeToDraw = NoProgress.ElementStyle.a;
            this.noProgressBar1.Size = new System.Drawing.Size(328, 23);
            this.noProgressBar1.TabIndex = 1;
            this.noProgressBar1.Text = "noProgressBar1";


            // 
            // DataUpdateCentre
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(344, 56);
            this.ControlBox = false;
            this.Controls.Add(this.noProgressBar1);
            this.Controls.Add(this.updateStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataUpdateCentre";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Loading Equity Data";
            this.Load += new System.EventHandler(this.DataUpdateCentre_Load);
            this.Activated += new System.EventHandler(this.DataUpdateCentre_Activated);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Hides the window instead of closing it, so the shared instance stays usable for later
        /// loads.
        /// </summary>
        private void updateButton_Click(object sender, System.EventArgs e)
        {
            Hide();
        }

		/// <summary>
		/// Wired to Load in InitializeComponent; it does nothing.
		/// </summary>
		private void DataUpdateCentre_Load(object sender, System.EventArgs e)
		{
		
		}
		/// <summary>
		/// A four-character time such as "0930" becomes "09:30:00". Any other length is returned
		/// unchanged.
		/// </summary>
		private string getTimeFromString(string time)
		{
			string output = time;
			if (time.Length == 4)
			{
				output = time.Substring(0, 2) + ":" + time.Substring(2, 2);
				output = output + ":00";
			}
			return (output);
		}
		/// <summary>
		/// Text with no backslash, dash or slash is read as yyyyMMdd digits. Otherwise the
		/// separators become slashes and the text is parsed with en-US rules, month first, so
		/// "03-04" with a year is read as 4 March.
		/// </summary>
		private DateTime getDateFromString(string date)
		{
			if (date.IndexOf(@"\") < 0 && 
				date.IndexOf("-") < 0 && 
				date.IndexOf("/") < 0)
			{
				return (new DateTime(
					Convert.ToInt32(date.Substring(0, 4)),
					Convert.ToInt32(date.Substring(4, 2)),
					Convert.ToInt32(date.Substring(6, 2))));
			}
			date = date.Replace(@"\", "/");
			date = date.Replace("-", "/");
			System.IFormatProvider format =
				new System.Globalization.CultureInfo("en-US");
			return DateTime.Parse(date, format);
		}

		/// <summary>
		/// Wired to Activated in InitializeComponent; it does nothing.
		/// </summary>
		private void DataUpdateCentre_Activated(object sender, System.EventArgs e)
		{
		
		}



	}
}
