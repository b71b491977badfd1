/*
 * Wraps the report resource "CGTReport.rpt" as a typed report class and a cacheable factory for
 * it. CGTReport exposes the report's sections as named properties. CachedCGTReport answers the
 * report cache's questions with fixed values and builds a fresh CGTReport on each CreateReport
 * call.
 */
namespace GALVEFEN
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;
	using CrystalDecisions.ReportSource;

	/// <summary>
	/// CGTReport ReportDefinition.
	/// </summary>
	public class CGTReport : ReportClass
	{
		public CGTReport() :
			base()
		{
		}

		/// <summary>
		/// The setter ignores its value, so the resource name is always "CGTReport.rpt".
		/// </summary>
		public override string ResourceName
		{
			get
			{
				return "CGTReport.rpt";
			}
			set
			{
				// do nothing
			}
		}

		/// <summary>
		/// Section properties go by position in the report definition, not by the number in their
		/// name. Section6 is index 2, Section3 is index 4 and Section5 is the last, index 8.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section1
		{
			get
			{
				return ReportDefinition.Sections[0];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section2
		{
			get
			{
				return ReportDefinition.Sections[1];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section6
		{
			get
			{
				return ReportDefinition.Sections[2];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section8
		{
			get
			{
				return ReportDefinition.Sections[3];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3
		{
			get
			{
				return ReportDefinition.Sections[4];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section9
		{
			get
			{
				return ReportDefinition.Sections[5];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7
		{
			get
			{
				return ReportDefinition.Sections[6];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get
			{
				return ReportDefinition.Sections[7];
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get
			{
				return ReportDefinition.Sections[8];
			}
		}
	}
	/// <summary>
	/// Summary description for CachedCGTReport.
	/// </summary>
	[ToolboxBitmapAttribute(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
	public class CachedCGTReport : System.ComponentModel.Component, ICachedReport
	{
		public CachedCGTReport() 
		{
		}

		/// <summary>
		/// The answers are fixed: caching is always on, logon info is never shared and the timeout
		/// is the library default. Each setter discards what it is given.
		/// </summary>
		public virtual bool IsCacheable
		{
			get
			{
				return true;
			}
			set
			{
				// do nothing.  Report is always Cachable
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
				// do nothing.  Do not share by default.
			}

		}

		public virtual System.TimeSpan  CacheTimeOut
		{
			get
			{
				return CachedReportConstants.DEFAULT_TIMEOUT;
			}
			set
			{
				// do nothing.  Take default timeout
			}
		}

		public virtual ReportDocument CreateReport()
		{
			CGTReport rpt = new CGTReport();
			// The new report takes this component's Site, so it sits in the same container.
			rpt.Site = this.Site;
			return rpt;
		}


		/// <summary>
		/// Always returns null and adds no key of its own.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			string key = null;
			return key;
		}

	}
}
