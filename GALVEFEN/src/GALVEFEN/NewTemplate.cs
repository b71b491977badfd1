using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GALVEFEN
{
	/// <summary>
	/// Saves a copy of the current chart as a named template into config\Templates.xml, the file
	/// LoadTemplate and the template list read. setSavedCharts (the templates read from that file)
	/// and setCurrentChart must both be called before the form is shown.
	/// </summary>
	public class NewTemplate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox templateName;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;
		private SavedCharts m_templates;
		private SavedChart m_currentChart;

		public NewTemplate()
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
			this.label1 = new System.Windows.Forms.Label();
			this.templateName = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Name";
			// 
			// templateName
			// 
			this.templateName.Location = new System.Drawing.Point(64, 16);
			this.templateName.Name = "templateName";
			this.templateName.Size = new System.Drawing.Size(208, 20);
			this.templateName.TabIndex = 0;
			this.templateName.Text = "";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(112, 56);
			this.OK.Name = "OK";
			this.OK.TabIndex = 1;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(197, 56);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 2;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// NewTemplate
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 94);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.templateName);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewTemplate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "New Template";
			this.ResumeLayout(false);

		}
		#endregion

		public void setSavedCharts(SavedCharts templates)
		{
			m_templates = templates;
		}

		public void setCurrentChart(SavedChart currentChart)
		{
			m_currentChart = currentChart;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			// An empty name saves nothing; the dialog stays open.
			if (templateName.Text == "")
				return;

			// A template keeps the chart's style, scale setting, period, panels and indicators; not
			// its code, dates, position, drawings or overlays, which belong to one chart.
			SavedChart template = new SavedChart();
			template.chartStyle = m_currentChart.chartStyle;
			template.useDynamicPriceRange = m_currentChart.useDynamicPriceRange;
			template.period = m_currentChart.period;
			template.numPanels = m_currentChart.numPanels;
			template.indicators = m_currentChart.indicators;
			template.name = templateName.Text;

			// A template of the same name is replaced, since the first template of a name is the
			// one used (for example "Default" for new charts).
			int i = 0;
			while (i < m_templates.m_savedCharts.Length && m_templates.m_savedCharts[i].name != template.name)
				i++;
			if (i < m_templates.m_savedCharts.Length)
				m_templates.m_savedCharts[i] = template;
			else
				m_templates.addSavedChart(template);

			MasterConfig masterConfig = new MasterConfig().load();
			XmlSerializer serializer = new XmlSerializer(typeof(SavedCharts));
			StreamWriter writer = new StreamWriter(masterConfig.masterHome+"\\config\\Templates.xml");
			serializer.Serialize(writer, m_templates);
			writer.Close();

			this.Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
	}
}
