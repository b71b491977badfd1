using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GALVEFEN
{
	/// <summary>
	/// Saves a copy of the current chart, with its drawings, under a name the user gives. The copy
	/// is added to the saved charts and the whole set is written to config\SavedCharts.xml.
	/// setSavedCharts must be called before the dialog is shown.
	/// </summary>
	public class SaveChart : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox chartName;
		private System.Windows.Forms.Label warningLabel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;
		private SavedCharts m_savedCharts;
		private SavedChart m_currentChart;
		private MasterConfig m_masterConfig;

		public SaveChart()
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
			this.chartName = new System.Windows.Forms.TextBox();
			this.warningLabel = new System.Windows.Forms.Label();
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
			// chartName
			// 
			this.chartName.Location = new System.Drawing.Point(64, 16);
			this.chartName.Name = "chartName";
			this.chartName.Size = new System.Drawing.Size(208, 20);
			this.chartName.TabIndex = 0;
			this.chartName.Text = "";
			// 
			// warningLabel
			// 
			this.warningLabel.ForeColor = System.Drawing.Color.Red;
			this.warningLabel.Location = new System.Drawing.Point(8, 48);
			this.warningLabel.Name = "warningLabel";
			this.warningLabel.Size = new System.Drawing.Size(264, 32);
			this.warningLabel.TabIndex = 11;
			this.warningLabel.Text = "";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(112, 88);
			this.OK.Name = "OK";
			this.OK.TabIndex = 1;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(197, 88);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 2;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// SaveChart
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 126);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chartName);
			this.Controls.Add(this.warningLabel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SaveChart";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Save Chart";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// savedCharts is changed in place, so the caller's collection holds the new chart after
		/// the dialog closes.
		/// </summary>
		public void setSavedCharts(SavedCharts savedCharts, SavedChart currentChart, MasterConfig masterConfig)
		{
			m_savedCharts = savedCharts;
			m_currentChart = currentChart;
			m_masterConfig = masterConfig;
			this.Text = "Save Chart " + currentChart.equity;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			// A refused name leaves the dialog open with the reason shown under the name.
			if (chartName.Text == "")
			{
				warningLabel.Text = "Please enter a name for the chart";
				return;
			}
			// The same rule as naming a chart in the tree: a saved chart may not share its
			// equity's name.
			if (chartName.Text == m_currentChart.equity)
			{
				warningLabel.Text = "Saved chart must not have the same name as the equity";
				return;
			}

			SavedChart mySavedChart = new SavedChart();
			m_currentChart.CopyTo(ref mySavedChart);
			mySavedChart.name = chartName.Text;
			m_savedCharts.addSavedChart(mySavedChart);

			XmlSerializer serializer = new XmlSerializer(typeof(SavedCharts));
			StreamWriter writer = new StreamWriter(m_masterConfig.masterHome+"\\config\\SavedCharts.xml");
			serializer.Serialize(writer, m_savedCharts);
			writer.Close();

			this.Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
	}
}
