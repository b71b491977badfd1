// Stand-in for the Crystal Reports engine and its Windows Forms viewer (CrystalDecisions.*).
// Only the members GALVEFEN calls. A report is not rendered: the viewer shows the report's
// data source tables, one grid per table, under a caption naming the report file.
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace CrystalDecisions.Shared
{
	public class ExportOptions
	{
	}

	public class RequestContext
	{
	}
}

namespace CrystalDecisions.ReportSource
{
	using CrystalDecisions.CrystalReports.Engine;
	using CrystalDecisions.Shared;

	public static class CachedReportConstants
	{
		public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
	}

	public interface ICachedReport
	{
		bool IsCacheable { get; set; }
		bool ShareDBLogonInfo { get; set; }
		TimeSpan CacheTimeOut { get; set; }
		ReportDocument CreateReport();
		string GetCustomizedCacheKey(RequestContext request);
	}
}

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument : Component
	{
		private string m_fileName = "";
		private DataSet m_dataSource;

		public string FileName
		{
			get { return m_fileName; }
		}

		public DataSet DataSource
		{
			get { return m_dataSource; }
		}

		public virtual void Load(string filename)
		{
			m_fileName = filename;
		}

		public virtual void SetDataSource(DataSet dataSet)
		{
			m_dataSource = dataSet;
		}
	}

	public class Section
	{
		private int m_index;

		public Section(int index)
		{
			m_index = index;
		}

		public int Index
		{
			get { return m_index; }
		}
	}

	public class SectionCollection
	{
		public Section this[int index]
		{
			get { return new Section(index); }
		}
	}

	public class ReportDefinition
	{
		private SectionCollection m_sections = new SectionCollection();

		public SectionCollection Sections
		{
			get { return m_sections; }
		}
	}

	public class ReportClass : ReportDocument
	{
		private ReportDefinition m_reportDefinition = new ReportDefinition();

		public virtual string ResourceName
		{
			get { return ""; }
			set { }
		}

		public ReportDefinition ReportDefinition
		{
			get { return m_reportDefinition; }
		}
	}
}

namespace CrystalDecisions.Windows.Forms
{
	using CrystalDecisions.CrystalReports.Engine;

	public class CrystalReportViewer : Control
	{
		private object m_reportSource;

		public object ReportSource
		{
			get { return m_reportSource; }
			set { m_reportSource = value; showReport(value as ReportDocument); }
		}

		/// <summary>
		/// Replaces the viewer's content with a caption naming the report file and a tab page
		/// per data source table, each holding a read-only grid of that table.
		/// </summary>
		private void showReport(ReportDocument report)
		{
			Controls.Clear();
			if (report == null)
				return;
			TabControl tables = new TabControl();
			tables.Dock = DockStyle.Fill;
			if (report.DataSource != null)
			{
				foreach (DataTable table in report.DataSource.Tables)
				{
					DataGridView grid = new DataGridView();
					grid.Dock = DockStyle.Fill;
					grid.ReadOnly = true;
					grid.AllowUserToAddRows = false;
					grid.DataSource = table;
					TabPage page = new TabPage(table.TableName);
					page.Controls.Add(grid);
					tables.TabPages.Add(page);
				}
			}
			Label caption = new Label();
			caption.Dock = DockStyle.Top;
			caption.Text = report.FileName.Substring(report.FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			// The fill control goes in first so that the caption docks above it.
			Controls.Add(tables);
			Controls.Add(caption);
		}
	}
}
