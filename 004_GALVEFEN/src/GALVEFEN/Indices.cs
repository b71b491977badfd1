namespace GALVEFEN
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Data;
	using System.Reflection;
	using System.Collections;
	using System.Windows.Forms;


	public class Indicators{

        public class PanelInfo
        {
            public Graphics g;
            public int maxHeight;
            public int maxWidth;
            public Rectangle rectangle;
            public Graphics axisg;
            public int axisMaxHeight;
            public int axisMaxWidth;
            public Rectangle axisRectangle;
            public bool legendDone;
        }
        public static SortedList s_indicators;

        public Indicators()
		{
		}

        public static void InitialiseIndicators(string masterHome)
        {
            // Indicators load only once. The list is assigned before the scan, so a failure
            // partway through keeps whatever was added, and later calls do not scan again.
            if (s_indicators == null)
            {
                s_indicators = new SortedList();
                string assemblyFolder = masterHome + "\\indicators";
                // Every .dll in the indicators folder under masterHome is scanned.
                // Directory.GetFiles throws if that folder does not exist.
                string[] assemblyFiles = System.IO.Directory.GetFiles(assemblyFolder, "*.dll");
                foreach (string file in assemblyFiles)
                {
                    System.Reflection.Assembly externalAssembly = System.Reflection.Assembly.LoadFile(file);
                    System.Type[] types = externalAssembly.GetTypes();

                    // Only types whose direct base type is IIndicator are taken. Classes that
                    // derive from such a type are skipped.
                    for (int j = 0; j < types.Length; j++)
                        if (types[j].BaseType != null && types[j].BaseType.Equals(typeof(TTPlugins.IIndicator)))
                        {
                            // One instance serves every name it reports. SortedList.Add throws
                            // when a name is already registered, whether by another plugin or by
                            // the same one.
                            TTPlugins.IIndicator indicator = (TTPlugins.IIndicator)Activator.CreateInstance(types[j], true);
                            for (int i = 0; i < indicator.getIndicatorNames().Length; i++)
                                s_indicators.Add(indicator.getIndicatorNames()[i], indicator);
                        }
                }
            }
        }
		/// <summary>
		/// Calculate moving average of the closing prices
		/// </summary>
		/// <param name="priceData">base input series</param>
		/// <param name="period">data points within a period</param>
		public static void calculateMovingAverage(PriceData priceData, int period, ref float[] movingAverages){
			// Sliding sum over the last period closes. The first average covers indices 1 to
			// period, so the output has numPrices - period entries. Period 3 with closes 1,2,3,4,5
			// gives 3 and 4. With too few prices, movingAverages is left as passed in.
			if(priceData.numPrices > period){
				movingAverages = new float[priceData.numPrices-period];
				float source = 0;
				for(int i=0; i < priceData.numPrices; i++){
					source += (priceData.m_close[i]);

					if(i - period >= 0){
						source -= (priceData.m_close[i-period]);
						movingAverages[i-period] = source/period;
					}
				}
			}
		}

		/// <summary>
		/// calculate moving average
		/// </summary>
		public static void calculateMovingAverage(float[] priceData, int period, ref float[] movingAverages){
			if(priceData.Length > period){
				movingAverages = new float[priceData.Length-period];
				float source = 0;
				for(int i=0; i < priceData.Length; i++){
					source += (priceData[i]);

					if(i - period >= 0){
						source -= (priceData[i-period]);
						movingAverages[i-period] = source/period;
					}
				}
			}
		}

		/// <summary>
		/// Running totals of rises and falls over the last period price steps. The step leaving the
		/// window is subtracted, so each entry covers exactly period steps. Prices 10,12,11,13 with
		/// period 2 give rises 2,2 and falls 1,1.
		/// </summary>
		public static void calculateShortMovements(float[] priceData, int period, ref float[] positivePriceMovements, ref float[] negativePriceMovements){
			if(priceData.Length > period){
				positivePriceMovements = new float[priceData.Length-period];
				negativePriceMovements = new float[priceData.Length-period];
				float positivePriceComponents = 0;
				float negativePriceComponents = 0;
				float priceDifference;
				for(int i=1; i < priceData.Length; i++){

					if(i - period-1 >= 0){
						priceDifference = priceData[i-period] - priceData[i-period-1];
						if(priceDifference > 0){
							positivePriceComponents-= priceDifference;
						}
						if(priceDifference < 0){
							negativePriceComponents-= Math.Abs(priceDifference);
						}
					}
					priceDifference = priceData[i] - priceData[i-1];
					if(priceDifference > 0){
						positivePriceComponents += priceDifference;
					}else{
						negativePriceComponents += Math.Abs(priceDifference);
					}
					if(i >= period){							
						negativePriceMovements[i-period] = negativePriceComponents;
						positivePriceMovements[i-period] = positivePriceComponents;
					}
				}
			}
		}


		/// <summary>
		/// Long version of calculateShortMovements, with the same windows and lengths.
		/// </summary>
		public static void calculateLargeMovements(long[] priceData, int period, ref long[] positivePriceMovements, ref long[] negativePriceMovements){
			if(priceData.Length > period){
				positivePriceMovements = new long[priceData.Length-period];
				negativePriceMovements = new long[priceData.Length-period];
				long positivePriceComponents = 0;
				long negativePriceComponents = 0;
				long priceDifference;
				for(int i=1; i < priceData.Length; i++){

					if(i - period-1 >= 0){
						priceDifference = priceData[i-period] - priceData[i-period-1];
						if(priceDifference > 0){
							positivePriceComponents-= priceDifference;
						}
						if(priceDifference < 0){
							negativePriceComponents-= Math.Abs(priceDifference);
						}
					}
					priceDifference = priceData[i] - priceData[i-1];
					if(priceDifference > 0){
						positivePriceComponents += priceDifference;
					}else{
						negativePriceComponents += Math.Abs(priceDifference);
					}
					if(i >= period){							
						negativePriceMovements[i-period] = negativePriceComponents;
						positivePriceMovements[i-period] = positivePriceComponents;
					}
				}
			}
		}

		/// <summary>
		/// Calculate typical price
		/// </summary>
		public static void calculateTypicalPrice(PriceData priceData, ref float[] typicalPrice){
			typicalPrice = new float [priceData.numPrices];
			for(int i=0; i < priceData.numPrices; i++){
				// Example: high 12, low 9 and close 10.5 give 10.5.
				typicalPrice[i] = (priceData.m_high[i] + priceData.m_low[i] + priceData.m_close[i])/3;
			}
		}

		public static void calculateEMA(float[] priceData, int period, ref float[] exponentialMovingAverage){
			// Smoothing factor: period 9 gives 0.2. The series is seeded with the first price and
			// keeps values from index period on, giving Length - period entries.
			float smoothing = 2f/(period+1);
			if(priceData.Length > 1){
				if(priceData.Length > period){
					exponentialMovingAverage = new float[priceData.Length-period];
					float prevEMA = 0;
					float currentPrice = 0;
					for(int i=0; i < priceData.Length; i++){
						if(i==0){
							prevEMA = priceData[0];
						}else{
							currentPrice = priceData[i]-prevEMA;
							prevEMA = smoothing*currentPrice + prevEMA;
						}
						if(i >= period){							
							exponentialMovingAverage[i-period] = prevEMA;
						}
					}
				}
			}
		}

		/// <summary>
		/// Calculate Moving Average True Range
		/// </summary>
		public static void calculateAverageTrueRange(PriceData priceData, int period, ref float[] averageTrueRange){
			// Only high minus low of each bar is averaged, with the same window and output length
			// as calculateMovingAverage.
			if(priceData.numPrices > period){
				averageTrueRange = new float[priceData.numPrices-period];
				float source = 0;
				for(int i=0; i < priceData.numPrices; i++){
					source += Math.Abs(priceData.m_high[i] - priceData.m_low[i]);

					if(i - period >= 0){
						source -= Math.Abs(priceData.m_high[i-period] - priceData.m_low[i-period]);
						averageTrueRange[i-period] = source/period;
					}
				}
			}
		}
	}

	public class Indice
	{
		public string[] m_constituants;
		public string m_name;

		public Indice(){
			m_name = "";
			m_constituants = new string[0];
		}

		public static Indice load(string name, MasterConfig masterConfig){
			try{
				// generate path
				if(File.Exists(masterConfig.masterHome+"\\indices\\"+name+".xml")){
					XmlSerializer soap = new XmlSerializer(typeof(Indice));
					StreamReader sr = new StreamReader(masterConfig.masterHome+"\\indices\\"+name+".xml");
					XmlTextReader xr = new XmlTextReader(sr);
					// External resources are not resolved while reading.
					xr.XmlResolver = null;
					xr.WhitespaceHandling = WhitespaceHandling.Significant;
					xr.Normalization = true;
					Indice temp = (Indice)soap.Deserialize(xr);
					sr.Close();
					return temp;
				}else{
					Indice nI = new Indice();
					nI.m_name = name;
					return nI;
				}
			}catch{
				Indice nI = new Indice();
				nI.m_name = name;
				return nI;
			}
		}

		public void save(MasterConfig masterConfig){
			XmlSerializer soap = new XmlSerializer(typeof(Indice));
			// The file name comes from m_name, and any existing file of that name is overwritten.
			StreamWriter sw = new StreamWriter(masterConfig.masterHome+"\\indices\\"+m_name+".xml");
			soap.Serialize(sw,this);
			sw.Close();
		}
	}

	/// <summary>
	/// Object which holds information about the indices
	/// </summary>
	public class Indices
	{
		public DataSet indices;
		public MasterConfig masterConfig;

		public Indices()
		{
			// MasterConfig is loaded on construction. indices stays null until load is called.
			masterConfig = new MasterConfig().load();
		}

		public void load(){
			try{
				// generate path
				if(File.Exists(masterConfig.masterHome+"\\config\\indices.xml")){
					XmlSerializer soap = new XmlSerializer(typeof(DataSet));
					StreamReader sr = new StreamReader(masterConfig.masterHome+"\\config\\indices.xml");
					XmlTextReader xr = new XmlTextReader(sr);
					xr.XmlResolver = null;
					xr.WhitespaceHandling = WhitespaceHandling.Significant;
					xr.Normalization = true;
					indices = (DataSet)soap.Deserialize(xr);
					sr.Close();
				}else{
					// The fallback is an empty Indices table with string Name and FileName
					// columns. It is built the same way whether the file is absent or reading it
					// failed.
					indices = new DataSet();
					indices.Tables.Add(new DataTable("Indices"));
					indices.Tables["Indices"].Columns.Add(new DataColumn("Name", System.Type.GetType("System.String")));
					indices.Tables["Indices"].Columns.Add(new DataColumn("FileName", System.Type.GetType("System.String")));
				}
			}catch{
				indices = new DataSet();
				indices.Tables.Add(new DataTable("Indices"));
				indices.Tables["Indices"].Columns.Add(new DataColumn("Name", System.Type.GetType("System.String")));
				indices.Tables["Indices"].Columns.Add(new DataColumn("FileName", System.Type.GetType("System.String")));			}
		}

		public void save(){
			XmlSerializer soap = new XmlSerializer(typeof(DataSet));
			StreamWriter sw = new StreamWriter(masterConfig.masterHome+"\\config\\indices.xml");
			soap.Serialize(sw,indices);
			sw.Close();
		}
	}
}
