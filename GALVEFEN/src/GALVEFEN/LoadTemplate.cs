/*
 * Lets the user pick one of a set of saved chart templates by name, then copies its chart style,
 * indicators, period and panel count onto a chart object supplied by the caller. setSavedCharts
 * and setCurrentChart must both be called before the form loads, because Load reads m_templates
 * and OK writes into m_currentChart. The change is made on that shared object rather than
 * returned, and both buttons end by disposing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class LoadTemplate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Label label1;
		private SavedCharts m_templates;
		private SavedChart m_currentChart;

		private System.ComponentModel.Container components = null;

		public LoadTemplate()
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
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Cancel = new System.Windows.Forms.Button();
			this.OK = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(200, 120);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 47;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(200, 88);
			this.OK.Name = "OK";
			this.OK.TabIndex = 46;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(64, 8);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(208, 69);
			this.listBox1.TabIndex = 45;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 44;
			this.label1.Text = "Name";
			// 
			// LoadTemplate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 158);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.label1);
			this.Name = "LoadTemplate";
			this.Text = "LoadTemplate";
			this.Load += new System.EventHandler(this.LoadTemplate_Load);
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

		private void LoadTemplate_Load(object sender, System.EventArgs e)
		{
			// Names go in in array order, so list position i is m_savedCharts[i], which OK_Click
			// relies on.
			for( int i = 0; i < m_templates.m_savedCharts.Length; ++i )
			{
				listBox1.Items.Add(m_templates.m_savedCharts[i].name);
			}

			if( m_templates.m_savedCharts.Length > 0 )
				listBox1.SelectedIndex = 0;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			int currentIndex = listBox1.SelectedIndex;
			// SelectedIndex is -1 when there are no templates; the chart is then left unchanged,
			// but the form still closes.
			if( currentIndex != -1 )
			{
				SavedChart currChart = m_templates.m_savedCharts[currentIndex];
				m_currentChart.chartStyle = currChart.chartStyle;
				m_currentChart.indicators = currChart.indicators;
				m_currentChart.period = currChart.period;
				m_currentChart.numPanels = currChart.numPanels;
			}
			Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			Dispose();
		}
	}

}
