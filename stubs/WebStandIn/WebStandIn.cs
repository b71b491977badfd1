// Stand-in for the outside web servers GALVEFEN talks to, which cannot be reached here:
//  - Yahoo's historical price table   GET http://table.finance.yahoo.com/table.csv?s=..&a=..&g=d
//  - Yahoo's quote list (the ticker)   GET http://quote.yahoo.com/d/quotes.csv?s=A,B&f=sl1d1t1c1ohgvj1pp2owern
//  - the NetQuote daily price feed     GET http://data.example/clients/feed/feed.asp?datadate=yyyyMMdd&...
//  - the maker's SOAP web service      POST http://www.tradehost.example/TTWebHost.asmx (Register) and
//                                      POST http://www.chartdesk.example/TTWebHost.asmx (CheckVersion)
// It is an HTTP proxy on 127.0.0.1 only: the program reaches it through its own proxy settings
// (Use Proxy, address 127.0.0.1, this port) and sends absolute-URI requests, which are answered
// here, never forwarded. Prices come from a folder of daily files <CODE>.csv, one line per day
// "yyyy-MM-dd,open,high,low,close,volume" (lines that do not parse, e.g. a header, are skipped).
// CheckVersion reports the version given on the command line.
// Usage: mono WebStandIn.exe <port> <priceFolder> <version>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace WebStandIn
{
	public class Server
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		TcpListener m_listener;
		string m_folder;
		int m_version;

		/// <summary>Port 0 takes a free port; Port then tells which.</summary>
		public Server(int port, string priceFolder, int version)
		{
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_folder = priceFolder;
			m_version = version;
		}

		public int Port
		{
			get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
		}

		public void Start()
		{
			m_listener.Start();
			Thread t = new Thread(acceptLoop);
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			m_listener.Stop();
		}

		public static void Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.WriteLine("Usage: mono WebStandIn.exe <port> <priceFolder> <version>");
				return;
			}
			Server s = new Server(Convert.ToInt32(args[0]), args[1], Convert.ToInt32(args[2]));
			s.Start();
			Console.WriteLine("WebStandIn on 127.0.0.1:" + s.Port + ", prices from " + args[1] + ", version " + args[2]);
			Thread.Sleep(Timeout.Infinite);
		}

		void acceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient c = m_listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(delegate { serve(c); });
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
		}

		void serve(TcpClient client)
		{
			try
			{
				NetworkStream ns = client.GetStream();
				string[] head = readHead(ns).Split(new string[] { "\r\n" }, StringSplitOptions.None);
				string[] requestLine = head[0].Split(' ');
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				for (int i = 1; i < head.Length; i++)
				{
					int colon = head[i].IndexOf(':');
					if (colon > 0)
						headers[head[i].Substring(0, colon).Trim()] = head[i].Substring(colon + 1).Trim();
				}
				string target = requestLine[1];
				if (target.StartsWith("/"))
					target = "http://" + headers["Host"] + target;
				string body = "";
				string length;
				if (headers.TryGetValue("Content-Length", out length))
				{
					string expect;
					if (headers.TryGetValue("Expect", out expect) && expect.ToLower() == "100-continue")
						write(ns, "HTTP/1.1 100 Continue\r\n\r\n");
					byte[] buf = new byte[Convert.ToInt32(length)];
					int got = 0;
					while (got < buf.Length)
					{
						int n = ns.Read(buf, got, buf.Length - got);
						if (n <= 0)
							break;
						got += n;
					}
					body = Encoding.UTF8.GetString(buf, 0, got);
				}

				string contentType = "text/plain";
				string answer = null;
				try
				{
					answer = respond(requestLine[0], new Uri(target), body, ref contentType);
				}
				catch (Exception e)
				{
					Console.WriteLine("Failed " + target + ": " + e.Message);
				}
				Console.WriteLine(requestLine[0] + " " + target + (answer == null ? " -> 404" : ""));
				byte[] data = Encoding.UTF8.GetBytes(answer ?? "Not found");
				write(ns, (answer == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
					"\r\nContent-Type: " + contentType + "\r\nContent-Length: " + data.Length +
					"\r\nConnection: close\r\n\r\n");
				ns.Write(data, 0, data.Length);
				ns.Flush();
			}
			catch (Exception e)
			{
				Console.WriteLine("Bad request: " + e.Message);
			}
			client.Close();
		}

		static string readHead(NetworkStream ns)
		{
			StringBuilder sb = new StringBuilder();
			int b;
			while ((b = ns.ReadByte()) >= 0)
			{
				sb.Append((char)b);
				if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n")
					return sb.ToString(0, sb.Length - 4);
			}
			throw new IOException("connection closed in the request head");
		}

		static void write(NetworkStream ns, string s)
		{
			byte[] b = Encoding.ASCII.GetBytes(s);
			ns.Write(b, 0, b.Length);
		}

		/// <summary>The answer to one request, or null for an unknown address or code.</summary>
		string respond(string method, Uri uri, string body, ref string contentType)
		{
			Dictionary<string, string> q = query(uri.Query);
			string where = uri.Host.ToLower() + uri.AbsolutePath.ToLower();
			if (method == "GET" && where == "table.finance.yahoo.com/table.csv")
				return yahooTable(q);
			if (method == "GET" && where == "quote.yahoo.com/d/quotes.csv")
				return yahooQuotes(q["s"]);
			if (method == "GET" && where == "data.example/clients/feed/feed.asp")
				return netQuote(q["datadate"]);
			if (method == "POST" && (where == "www.tradehost.example/ttwebhost.asmx" || where == "www.chartdesk.example/ttwebhost.asmx"))
			{
				contentType = "text/xml; charset=utf-8";
				return soap(body);
			}
			return null;
		}

		static Dictionary<string, string> query(string q)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string pair in q.TrimStart('?').Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0)
					d[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
			return d;
		}

		/// <summary>One day from a price file.</summary>
		class Bar
		{
			public DateTime date;
			public string open, high, low, close, volume;
		}

		/// <summary>The bars of a code in date order ("BHP.AX" reads BHP.csv), or null without a file.</summary>
		List<Bar> bars(string code)
		{
			int dot = code.IndexOf('.');
			string file = Path.Combine(m_folder, (dot > 0 ? code.Substring(0, dot) : code) + ".csv");
			if (!File.Exists(file))
				return null;
			List<Bar> list = new List<Bar>();
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Trim().Split(',');
				DateTime date;
				if (f.Length >= 6 && DateTime.TryParse(f[0], Inv, DateTimeStyles.None, out date))
					list.Add(new Bar { date = date.Date, open = f[1], high = f[2], low = f[3], close = f[4], volume = f[5] });
			}
			list.Sort(delegate(Bar x, Bar y) { return x.date.CompareTo(y.date); });
			return list;
		}

		/// <summary>Yahoo's table: a header, then Date,Open,High,Low,Close,Volume,Adj Close rows newest first.</summary>
		string yahooTable(Dictionary<string, string> q)
		{
			List<Bar> list = bars(q["s"]);
			if (list == null)
				return null;
			DateTime from = new DateTime(Convert.ToInt32(q["c"]), Convert.ToInt32(q["a"]) + 1, Convert.ToInt32(q["b"]));
			DateTime to = new DateTime(Convert.ToInt32(q["f"]), Convert.ToInt32(q["d"]) + 1, Convert.ToInt32(q["e"]));
			StringBuilder sb = new StringBuilder("Date,Open,High,Low,Close,Volume,Adj Close\n");
			for (int i = list.Count - 1; i >= 0; i--)
			{
				Bar b = list[i];
				if (b.date >= from && b.date <= to)
					sb.Append(b.date.ToString("yyyy-MM-dd", Inv) + "," + b.open + "," + b.high + "," + b.low + "," + b.close + "," + b.volume + "," + b.close + "\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// One line per known code in the order of f=sl1d1t1c1ohgvj1pp2owern: symbol, last, date,
		/// time, change, open, high, low, volume, market cap, previous close, % change, open,
		/// 52-week range, EPS, P/E, name. Codes without a file get no line.
		/// </summary>
		string yahooQuotes(string symbols)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string s in symbols.Split(','))
			{
				List<Bar> list = bars(s);
				if (list == null || list.Count == 0)
					continue;
				Bar last = list[list.Count - 1];
				double close = Convert.ToDouble(last.close, Inv);
				double prev = list.Count > 1 ? Convert.ToDouble(list[list.Count - 2].close, Inv) : close;
				double low = double.MaxValue, high = double.MinValue;
				foreach (Bar b in list)
				{
					if (b.date > last.date.AddYears(-1))
					{
						low = Math.Min(low, Convert.ToDouble(b.low, Inv));
						high = Math.Max(high, Convert.ToDouble(b.high, Inv));
					}
				}
				sb.Append("\"" + s + "\"," + last.close + ",\"" + last.date.ToString("M/d/yyyy", Inv) + "\",\"4:00pm\"," +
					(close - prev).ToString("+0.00;-0.00;0.00", Inv) + "," + last.open + "," + last.high + "," + last.low + "," +
					last.volume + ",N/A," + prev.ToString("0.00", Inv) + ",\"" +
					(prev == 0 ? 0 : 100 * (close - prev) / prev).ToString("+0.00;-0.00;0.00", Inv) + "%\"," + last.open + ",\"" +
					low.ToString("0.00", Inv) + " - " + high.ToString("0.00", Inv) + "\",N/A,N/A,\"" + s + "\"\r\n");
			}
			return sb.ToString();
		}

		/// <summary>The NetQuote file of one day: Symbol,yyyyMMdd,Open,High,Low,Close,Volume for every code.</summary>
		string netQuote(string day)
		{
			DateTime date = DateTime.ParseExact(day, "yyyyMMdd", Inv);
			StringBuilder sb = new StringBuilder();
			string[] files = Directory.GetFiles(m_folder, "*.csv");
			Array.Sort(files);
			foreach (string file in files)
			{
				string code = Path.GetFileNameWithoutExtension(file);
				foreach (Bar b in bars(code))
				{
					if (b.date == date)
						sb.Append(code + "," + day + "," + b.open + "," + b.high + "," + b.low + "," + b.close + "," + b.volume + "\r\n");
				}
			}
			return sb.ToString();
		}

		/// <summary>TTWebHost: CheckVersion returns this server's version, Register acknowledges.</summary>
		string soap(string body)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(body);
			XmlNode call = doc.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
			while (call.NodeType != XmlNodeType.Element)
				call = call.NextSibling;
			string result;
			if (call.LocalName == "CheckVersion")
				result = m_version.ToString(Inv);
			else if (call.LocalName == "Register")
			{
				result = "Registered";
				Console.WriteLine("Register: " + call["name"]?.InnerText + " | " + call["ipAddress"]?.InnerText + " | " +
					call["emailAddress"]?.InnerText + " | " + call["version"]?.InnerText);
			}
			else
				return null;
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"" +
				" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" +
				"<" + call.LocalName + "Response xmlns=\"http://tempuri.org/\"><" + call.LocalName + "Result>" + result +
				"</" + call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>";
		}
	}
}
