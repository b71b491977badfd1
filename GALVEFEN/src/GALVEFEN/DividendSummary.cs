/*
 * Builds a report dataset of dividends by reading every per-holding history file in the data
 * folder and keeping only the dividends dated inside a chosen range. Each kept row is tagged with
 * the holding code taken from its file name. The intended order is to construct DividendsData with
 * the range and then call AddData. DividendSummary ties the embedded Crystal report to code and
 * exposes its nine sections by position. CachedDividendSummary lets the report engine create and
 * cache that report.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Data;
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for DividendsData.
	/// </summary>
	public class DividendsData : System.Data.DataSet
	{
		/// <summary>
		/// Both range bounds are inclusive. The parameterless constructor leaves both at
		/// DateTime.MinValue, so its range check passes only for rows dated exactly that value.
		/// </summary>
		private DateTime m_fromDate;
		private DateTime m_toDate;
		
		/// <summary>
		/// Builds the same Dividends schema as the ranged constructor. Equity comes first, then the
		/// fifteen columns copied from the history files.
		/// </summary>
		public DividendsData()
		{
			DataTable XMLDividend = new DataTable("Dividends");
			XMLDividend.Columns.Add(new DataColumn("Equity", typeof(System.String)));
			XMLDividend.Columns.Add(new DataColumn("Date", typeof(System.DateTime)));
			XMLDividend.Columns.Add(new DataColumn("Dividend", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("Franking", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("Unfranked", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("ImputedCredit", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("TaxWithheld", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("ForeignIncome", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("ForeignTaxCredit", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("PropertyTaxable", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("PropertyTaxFree", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("PropertyTaxDeferred", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("Reinvested", typeof(System.Boolean)));
			XMLDividend.Columns.Add(new DataColumn("IssuePrice", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("NumberIssued", typeof(System.Int32)));
			XMLDividend.Columns.Add(new DataColumn("Brokerage", typeof(System.Single)));
			Tables.Add(XMLDividend);
		}

		/// <summary>
		/// The range must be set here, before AddData runs, because AddData reads these fields for
		/// every row.
		/// </summary>
		public DividendsData(DateTime fromDate, DateTime toDate)
		{
			m_fromDate = fromDate;
			m_toDate = toDate;

			DataTable XMLDividend = new DataTable("Dividends");
			XMLDividend.Columns.Add(new DataColumn("Equity", typeof(System.String)));
			XMLDividend.Columns.Add(new DataColumn("Date", typeof(System.DateTime)));
			XMLDividend.Columns.Add(new DataColumn("Dividend", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("Franking", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("Unfranked", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("ImputedCredit", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("TaxWithheld", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("ForeignIncome", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("ForeignTaxCredit", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("PropertyTaxable", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("PropertyTaxFree", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("PropertyTaxDeferred", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("Reinvested", typeof(System.Boolean)));
			XMLDividend.Columns.Add(new DataColumn("IssuePrice", typeof(System.Single)));
			XMLDividend.Columns.Add(new DataColumn("NumberIssued", typeof(System.Int32)));
			XMLDividend.Columns.Add(new DataColumn("Brokerage", typeof(System.Single)));
			Tables.Add(XMLDividend);
		}

		/// <summary>
		/// Appends rows and never clears the table, so a second call adds every in-range dividend
		/// again. Each file must deserialize to a DataSet with a "Dividends" table, or the Rows
		/// access throws. Its columns must match the ones after Equity here, in the same order,
		/// because values are copied by position and not by name.
		/// </summary>
		public void AddData(MasterConfig masterConfig)
		{
			string[] files = Directory.GetFiles(masterConfig.masterHome + "\\data\\", "*History.xml");

			for (int i = 0; i < files.Length; i++)
			{
				// A serializer is built per file. Each file is read and closed by the using block
				// before its rows are copied.
				XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
				System.Data.DataSet ds;
				using(StreamReader reader = new StreamReader (files[i]))
					ds = (System.Data.DataSet)serializer.Deserialize(reader);

				for (int j = 0; j < ds.Tables["Dividends"].Rows.Count; j++)
				{
					// The row has one more slot than the source row, so index 0 can hold the
					// holding code.
					object [] objects = new object[(ds.Tables["Dividends"].Rows[j].ItemArray.Length + 1)];				
					// The holding code is the file name before its "History.xml" suffix, matched
					// ignoring case; for "C:\home\data\BHPHistory.XML" it is "BHP".
					string name = Path.GetFileName(files[i]);
					name = name.Substring(0, name.LastIndexOf("History.xml", StringComparison.OrdinalIgnoreCase));
					objects[0] = name;
					// The cast throws if a row's Date is empty, so every stored dividend needs a
					// date.
					DateTime dividendDate = (DateTime) ds.Tables["Dividends"].Rows[j]["Date"];
					// The comparison includes the time of day. If toDate is 30 June at midnight, a
					// dividend stamped 30 June 10:00 is left out.
					if (dividendDate >= m_fromDate && dividendDate <= m_toDate)
					{
						// Shifts every source value one place right: source column 0 lands in slot
						// 1, and the last source column lands in the last slot.
						for (int k = 1; k < (ds.Tables["Dividends"].Rows[j].ItemArray.Length + 1); k++)
						{
							objects[k] = ds.Tables["Dividends"].Rows[j].ItemArray[k - 1];
						}
						Tables["Dividends"].Rows.Add(objects);
					}
				}
			}
		}
	}
	/// <summary>
	/// Summary description for DividendSummary.
	/// </summary>
	public class DividendSummary : ReportClass
	{
		public DividendSummary()
		{
		}
	 
		/// <summary>
		/// Names the embedded report file the engine loads. The setter ignores assignments, so the
		/// name stays fixed.
		/// </summary>
		public override string ResourceName 
		{
			get 
			{
				return "DividendSummary.rpt";
			}
			set 
			{
				// do nothing
			}
		}

		/// <summary>
		/// These properties are hidden from the property grid and from designer serialization. Each
		/// one returns a report section by its index, so the report must keep at least nine
		/// sections.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section1
		{
			get
			{
				return ReportDefinition.Sections[0];
			}
		}
	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}
	
		/// <summary>
		/// Names do not follow index order: Section8 is index 2 and Section6 is index 3. Check the
		/// index, not the name, when targeting a section.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section8
		{
			get
			{
				return ReportDefinition.Sections[2];
			}
		}
	
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section6
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}
	
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section3
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}
	
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section7
		{
			get
			{
				return ReportDefinition.Sections[5];
			}
		}
	
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CrystalDecisions.CrystalReports.Engine.Section Section9
		{
			get
			{
				return ReportDefinition.Sections[6];
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section4
		{
			get
			{
				return ReportDefinition.Sections[7];
			}
		}
	
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CrystalDecisions.CrystalReports.Engine.Section Section5
		{
			get
			{
				return ReportDefinition.Sections[8];
			}
		}
	}
	
	/// <summary>
	/// Reports itself as cacheable, with no shared database logon and the default timeout. All
	/// setters discard the values given to them.
	/// </summary>
	[ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
	public class CachedDividendSummary : Component , ICachedReport
	{
		public CachedDividendSummary()
		{
		}
 
		#region ICachedReport Members

		public virtual bool IsCacheable 
		{
			get 
			{
				return true;
			}
			set 
			{
				// do nothing
			}
		}

		public virtual bool ShareDBLogonInfo 
		{
			get 
			{
				return false;
			}
			set 
			{
				// do nothing
			}
		}
 
		public virtual TimeSpan CacheTimeOut 
		{
			get 
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set 
			{
				// do nothing
			}
		}
	
		/// <summary>
		/// Creates a new report on each call and gives it this component's Site, so it shares the
		/// component's container.
		/// </summary>
		public virtual ReportDocument CreateReport() 
		{
			DividendSummary rpt = new DividendSummary();
			rpt.Site = this.Site;
			return rpt;
		}

		/// <summary>
		/// The request is not read, and the returned key is always null.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			string key = null;
			return key;
		}
		#endregion
	}
}
