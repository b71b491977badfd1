/*
 * Wraps the BrokerageSummary.rpt Crystal Reports layout in a typed report class and in a cacheable
 * factory for it. BrokerageSummary exposes the layout's sections by position.
 * CachedBrokerageSummary hands out new instances of that report through the ICachedReport members
 * that the report engine's cache reads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;



namespace GALVEFEN
{
	public class BrokerageSummary : ReportClass
	{
		public BrokerageSummary() : base()
		{
		}

		/// <summary>
		/// The setter ignores its value, so the embedded report name cannot be changed.
		/// </summary>
		public override string ResourceName
		{
			get { return "BrokerageSummary.rpt"; }
			set { /* do nothing */ }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section1
		{
			get { return ReportDefinition.Sections[0]; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section2
		{
			get { return ReportDefinition.Sections[1]; }
		}

		/// <summary>
		/// The property names do not follow section order: Section6 is the third section, at index
		/// 2, and Section3 is the fourth.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section6
		{
			get { return ReportDefinition.Sections[2]; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section3
		{
			get { return ReportDefinition.Sections[3]; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section7
		{
			get { return ReportDefinition.Sections[4]; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section4
		{
			get { return ReportDefinition.Sections[5]; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Section Section5
		{
			get { return ReportDefinition.Sections[6]; }
		}
	}

	[ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
	public class CachedBrokerageSummary : Component, ICachedReport
	{
		public CachedBrokerageSummary()
		{
		}

		/// <summary>
		/// Each call builds a fresh report and passes on this component's Site.
		/// </summary>
		public virtual ReportDocument CreateReport()
		{
			BrokerageSummary report = new BrokerageSummary();
			report.Site = this.Site;
			return report;
		}

		/// <summary>
		/// Caching is always on, and logon info is never shared; these setters ignore their values.
		/// </summary>
		public virtual bool IsCacheable
		{
			get {return true;}
			set { /* do nothing */ }
		}
		
		public virtual bool ShareDBLogonInfo
		{
			get {return false;}
			set { /* do nothing */ }
		}
		
		public virtual TimeSpan CacheTimeOut
		{
			get { return CachedReportConstants.DEFAULT_TIMEOUT; }
			set { /* do nothing */ }
		}

		/// <summary>
		/// Returns null, so no custom cache key is supplied.
		/// </summary>
		public virtual string GetCustomizedCacheKey(RequestContext request)
		{
			String key = null;
			return key;
		}

	}

}
