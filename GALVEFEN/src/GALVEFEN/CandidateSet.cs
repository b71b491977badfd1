/*
 * Filters the constituents of a saved index down to those whose recent daily prices pass the tests
 * checked in a list box, and returns their names. executeSearch is static and uses nothing from
 * the form. For each constituent it loads about 70 days of daily prices, computes 9- and 21-period
 * EMAs of the closes and applies each checked test over the last searchPeriod bars. An equity is
 * kept only if every checked test passes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace GALVEFEN
{
	public class CandidateSet : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public CandidateSet()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// CandidateSet
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(226, 56);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CandidateSet";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Candidate Search";
		}
		#endregion

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		private void searchButton_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Returns null when selectedIndex is empty, and otherwise an array that is empty if
		/// nothing passes. A non-numeric searchPeriod throws before any loading.
		/// </summary>
		public static string[] executeSearch(System.Windows.Forms.CheckedListBox checkedListBox1, String searchPeriod, String selectedIndex, MasterConfig masterConfig)
		{
			string[] candidates = null;
			// The period counts back from the newest bar. Values above the number of loaded bars
			// mark an equity as failing rather than throwing.
			int SEARCHPERIOD = Convert.ToInt32(searchPeriod);

			if(selectedIndex != "")
			{
				Indice indice = Indice.load(selectedIndex, masterConfig);
				string condidateString = "";
			
				DataUpdateCentre d = DataUpdateCentre.getDataUpdateCentre();
				d.setConfiguration(masterConfig, null);

				for(int i=0;i<indice.m_constituants.Length;i++)
				{
					DateTime endDate = System.DateTime.Now;

					DateTime tempDate = System.DateTime.Now;
					tempDate = tempDate.AddDays(-60);
					// The window runs from 70 days before now up to now: 60 days back, then 10
					// more.
					DateTime startDate = tempDate.AddDays(-10);
	
					PriceData prices = new PriceData();
					d.loadEquityPriceData(indice.m_constituants[i], ref prices, "Daily", startDate, endDate);
					prices = prices.filter(startDate, endDate);

					// An equity with no prices in the window is left out without being tested.
					if(prices.numPrices > 0)
					{
						float[] ema21 = new float[0];
						float[] ema9 = new float[0];
						Indicators.calculateEMA(prices.m_close, 21, ref ema21);
						Indicators.calculateEMA(prices.m_close, 9, ref ema9);

						bool filterEma21Cross = false;
						bool filterEma21Below = false;
						bool filterEma21Above = false;
						bool filterTurnover = false;
						bool filterGoldenCross = false;
						// Items 0 to 4 map, in order, to the below, above, turnover, golden-cross
						// and cross tests, so the list must hold at least five items.
						if(checkedListBox1.GetItemChecked(0))
						{
							filterEma21Below = true;
						}
						if(checkedListBox1.GetItemChecked(1))
						{
							filterEma21Above = true;
						}
						if(checkedListBox1.GetItemChecked(2))
						{
							filterTurnover = true;
						}
						if(checkedListBox1.GetItemChecked(3))
						{
							filterGoldenCross = true;
						}
						if(checkedListBox1.GetItemChecked(4))
						{
							filterEma21Cross = true;
						}

						bool goodEquity = true;

						//check for golden cross
						if(filterGoldenCross)
						{
							// Passes when EMA9 is above EMA21 on the newest bar and below it on at
							// least one of the last SEARCHPERIOD bars. With period 3 and
							// EMA9−EMA21 of −0.2, 0.1, 0.3 from oldest to newest, both flags are
							// set. A period of 0 or less leaves ltema21 false, so the test fails.
							bool gtema9 = false;
							bool ltema21 = false;
							if((ema21.Length > 0) && (ema9[ema9.Length-1] > ema21[ema21.Length-1]))
							{
								gtema9 = true;
							}
							for(int j=1;j<=SEARCHPERIOD;j++)
							{
								if(ema21.Length >= j)
								{
									if(ema9[ema9.Length-j] < ema21[ema21.Length-j])
									{
										ltema21 = true;
									}
								}
								else
								{
									goodEquity = false;
								}
							}
							if(!gtema9 || !ltema21)
							{
								goodEquity = false;
							}
						}

						//check for postive ema9-ema21
						if(filterEma21Below)
						{
							// Fails if EMA21 exceeds EMA9 on any bar of the period; equal values
							// pass.
							for(int j=1;j<=SEARCHPERIOD;j++)
							{
								if(ema21.Length >= j)
								{
									if(ema21[ema21.Length-j] > ema9[ema9.Length-j])
									{
										goodEquity = false;
										break;
									}
								}
								else
								{
									goodEquity = false;
								}
							}
						}

						//check for increasing positive ema9-ema21
						if(filterEma21Above)
						{
							float minvalue = 0;
							float diffvalue = 0;
							// Walks from oldest to newest, and the gap EMA9−EMA21 must be
							// non-negative and never shrink. Gaps of 0.1, 0.2, 0.2 pass, while
							// 0.2, 0.1, 0.3 fails at 0.1.
							for(int j=SEARCHPERIOD;j>=1;j--)
							{
								if(ema21.Length >= j)
								{
									diffvalue = ema9[ema9.Length-j] - ema21[ema21.Length-j];
									if(diffvalue < minvalue || diffvalue < 0)
									{
										goodEquity = false;
										break;
									}
									minvalue = diffvalue;
								}
								else
								{
									goodEquity = false;
								}
							}
						}

						//check for decreasing positive ema9-ema21
						if(filterEma21Cross)
						{
							float minvalue = 0;
							float diffvalue = 0;
							// Walks from newest to oldest, and each gap must be zero or below and
							// no higher than the newer one. Read from oldest to newest, the gaps
							// are non-positive and rising, as in −0.3, −0.2, −0.1.
							for(int j=1;j<=SEARCHPERIOD;j++)
							{
								if(ema21.Length >= j)
								{
									diffvalue = ema9[ema9.Length-j] - ema21[ema21.Length-j];
									if(diffvalue > minvalue || diffvalue > 0)
									{
										goodEquity = false;
										break;
									}
									minvalue = diffvalue;
								}
								else
								{
									goodEquity = false;
								}
							}
						}

						//check for turnover > 1,000,000
						if(filterTurnover)
						{
							// Close times volume must be at least 1,000,000 on every bar of the
							// period; 2.5 × 400,000 = 1,000,000 passes.
							for(int j=1;j<=SEARCHPERIOD;j++)
							{
								// Too few bars drop the equity, as in the other filters.
								if(prices.numPrices < j || (prices.m_close[prices.numPrices-j] * prices.m_volume[prices.numPrices-j]) < 1000000)
								{
									goodEquity = false;
									break;
								}
							}
						}

						if(goodEquity)
						{
							condidateString += indice.m_constituants[i] + "\t";
						}
					}
				}

				char[] seperators = {' ', '\t'};
				// Names are joined with tabs and split on both tabs and spaces, so a name
				// containing a space comes back as separate entries.
				candidates = condidateString.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
			}
			return candidates;
		}
	}
}
