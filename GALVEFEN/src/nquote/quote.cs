/*
 * Fetches prices for every symbol in the ticker's stock list with one HTTP request and applies
 * each returned CSV line to that list. The constructor stores the ticker in a static field shared
 * by all instances and fetches at once. A line whose symbol is already a key updates that stock,
 * and any other symbol is added as a new stock. Network or parse failures are caught; updates made
 * before the failure stay in place and a message is recorded in error.
 */
using System;
using System.Net;
using System.IO;
using System.Collections;
using System.Timers;
using System.Windows.Forms;
using nticker;

namespace nquote
{
	public class quote
	{
		int temp;
		int feel;
		string forecast;
		string lastupdated;
		string zipcode;
                       
		public static nticker.ticker t;
		private WebRequest wreq;
		private HttpWebResponse wresp;
		private Stream StockStream;
		private StreamReader StockStreamReader;
		private nticker.stock stk;
		private System.Collections.SortedList mQList;
		private string stocklist;
		private string[] elements;


		private string error = "";
		
		public quote(nticker.ticker _t)
		{
                           
			t = _t;
			mQList = t.GetStockDisplayList;
			GetQuoteFromServer();
		}

		public string ZipCode
		{
			get{return zipcode;}
			set {zipcode = value;}
		}
		public int FeelsLike
		{
			get{return feel;}
			set {feel = value;}
		}

		public int Temperature
		{
			get{return temp;}
			set {temp = value;}
		}

		public string ForeCast
		{
			get{return forecast;}
			set {forecast = value;}
		}

		public string LastUpdated
		{
			get{return lastupdated;}
			set {lastupdated = value;}
		}

		public void GetQuoteFromServer()
		{
			string record;
			string symbol;
			int index=-1;

			stocklist="";
			// Keys are joined as ,A.AX,B.AX and the leading comma is cut below, giving A.AX,B.AX;
			// an empty list sends no request.
			for(int i=0;i<mQList.Count;i++)
			{
				stocklist = stocklist + "," + mQList.GetKey(i);
			}
			if(stocklist.Length == 0)
			{
				return;
			}
			stocklist = stocklist.Substring(1,stocklist.Length -1);

			try
			{

				wreq = WebRequest.Create("http://quote.yahoo.com/d/quotes.csv?s=" + stocklist + "&f=sl1d1t1c1ohgvj1pp2owern&e=.csv");

				// Retrieve the proxy information from masterconfig.xml.
				GALVEFEN.MasterConfig config = new GALVEFEN.MasterConfig().load();

				// Proxy settings come from the master configuration, and the true argument
				// bypasses the proxy for local addresses.
				if (config.useProxy) {
					WebProxy wp = new WebProxy("http://" + config.proxyAddress + ":" + config.proxyPort,true);
					if (config.useProxyAuth) {
						NetworkCredential nc = new NetworkCredential(config.proxyUser,config.proxyPassword);
						wp.Credentials = nc;
					}
					wreq.Proxy = wp;
				}

				wresp = (HttpWebResponse)wreq.GetResponse();
				StockStream = wresp.GetResponseStream();
				StockStreamReader = new StreamReader(StockStream);

				// Each line holds one stock's comma-separated fields, and the first field is the
				// quoted symbol.
				record= StockStreamReader.ReadLine();

				while (record != null)
				{
					
					elements = record.Split(new char[]{','});
					
					// Quotes are stripped so the symbol can match a list key; IndexOfKey gives -1
					// when no key matches.
					symbol = elements[0].Replace("\"","");
					index = mQList.IndexOfKey(symbol);
					// Fields 1 to 11 and 13 to 16 are passed on, but field 12 is not. A line with
					// fewer than 17 fields throws, which ends the loop through the catch below.
					if(index >= 0)
					{
						((nticker.stock)mQList.GetByIndex(index)).UpdateStock( elements[1],
															elements[2],
															elements[3],
															elements[4],
															elements[5],
															elements[6],														
															elements[7],
															elements[8],
															elements[9],
															elements[10],
															elements[11],
															elements[13],
															elements[14],
															elements[15],
															elements[16]);
					}
					else
					{
						stk = new nticker.stock( symbol,
																elements[1],
																elements[2],
																elements[3],
																elements[4],
																elements[5],
																elements[6],														
																elements[7],
																elements[8],
																elements[9],
																elements[10],
																elements[11],
																elements[13],
																elements[14],
																elements[15],
																elements[16]);
						// Symbols the server returns that were not in the list are kept under the
						// new stock's own symbol.
						mQList.Add(stk.symbol,stk);	
					}
					record = StockStreamReader.ReadLine();
				}
			}
			catch(Exception)
			{
                // The failure is not rethrown, so lines read before it keep their updates.
                error = "Could not retrieve price data";         

			}
			finally
			{
				// An open response holds one of the two connections allowed to the server, so the
				// third request would wait for ever on the window's thread.
				if (wresp != null)
					wresp.Close();
			}
		}
	}
}
