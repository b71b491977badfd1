/*
 * Shows a MasterConfig's risk settings in the dialog and writes edited values back to it.
 * setMasterConfig keeps the MasterConfig in m_masterConfig and fills the two rate boxes and two
 * check boxes from it. OK_Click parses both rates, writes all four values into m_masterConfig,
 * calls save and disposes the dialog. Cancel disposes the dialog without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Edits the risk settings of MasterConfig: the capital and sector risk rates (per cent) and
	/// whether their warnings are shown. OK saves MasterConfig.xml. setMasterConfig must be called
	/// before the dialog is shown.
	/// </summary>
	public class RiskProfile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox capitalRiskRate;
		private System.Windows.Forms.TextBox sectorRiskRate;
		private System.Windows.Forms.CheckBox enableCapitalStopWarnings;
		private System.Windows.Forms.CheckBox enableSectorRiskWarnings;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;
		private MasterConfig m_masterConfig;

		public RiskProfile()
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
			this.label2 = new System.Windows.Forms.Label();
			this.capitalRiskRate = new System.Windows.Forms.TextBox();
			this.sectorRiskRate = new System.Windows.Forms.TextBox();
			this.enableCapitalStopWarnings = new System.Windows.Forms.CheckBox();
			this.enableSectorRiskWarnings = new System.Windows.Forms.CheckBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Capital Risk Rate (%)";
			// 
			// capitalRiskRate
			// 
			this.capitalRiskRate.Location = new System.Drawing.Point(152, 16);
			this.capitalRiskRate.Name = "capitalRiskRate";
			this.capitalRiskRate.Size = new System.Drawing.Size(64, 20);
			this.capitalRiskRate.TabIndex = 0;
			this.capitalRiskRate.Text = "";
			// 
			// enableCapitalStopWarnings
			// 
			this.enableCapitalStopWarnings.Location = new System.Drawing.Point(8, 40);
			this.enableCapitalStopWarnings.Name = "enableCapitalStopWarnings";
			this.enableCapitalStopWarnings.Size = new System.Drawing.Size(208, 24);
			this.enableCapitalStopWarnings.TabIndex = 1;
			this.enableCapitalStopWarnings.Text = "Warn when a stop risks too much capital";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Sector Risk Rate (%)";
			// 
			// sectorRiskRate
			// 
			this.sectorRiskRate.Location = new System.Drawing.Point(152, 80);
			this.sectorRiskRate.Name = "sectorRiskRate";
			this.sectorRiskRate.Size = new System.Drawing.Size(64, 20);
			this.sectorRiskRate.TabIndex = 2;
			this.sectorRiskRate.Text = "";
			// 
			// enableSectorRiskWarnings
			// 
			this.enableSectorRiskWarnings.Location = new System.Drawing.Point(8, 104);
			this.enableSectorRiskWarnings.Name = "enableSectorRiskWarnings";
			this.enableSectorRiskWarnings.Size = new System.Drawing.Size(208, 24);
			this.enableSectorRiskWarnings.TabIndex = 3;
			this.enableSectorRiskWarnings.Text = "Warn when a sector holds too much";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(56, 144);
			this.OK.Name = "OK";
			this.OK.TabIndex = 4;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(141, 144);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 5;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// RiskProfile
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(232, 182);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.capitalRiskRate);
			this.Controls.Add(this.enableCapitalStopWarnings);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.sectorRiskRate);
			this.Controls.Add(this.enableSectorRiskWarnings);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RiskProfile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Risk Profile";
			this.ResumeLayout(false);

		}
		#endregion

		public void setMasterConfig(ref MasterConfig masterConfig)
		{
			m_masterConfig = masterConfig;

			// Convert.ToString formats the rates in the current culture, which is the same format
			// Convert.ToSingle reads back in OK_Click.
			capitalRiskRate.Text = Convert.ToString(m_masterConfig.capitalRiskRate);
			sectorRiskRate.Text = Convert.ToString(m_masterConfig.sectorRiskRate);
			enableCapitalStopWarnings.Checked = m_masterConfig.enableCapitalStopWarnings;
			enableSectorRiskWarnings.Checked = m_masterConfig.enableSectorRiskWarnings;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			float capitalRate, sectorRate;
			try
			{
				// Both rates are parsed before any field is written, so one unreadable rate, such
				// as an empty box, leaves every setting unchanged.
				capitalRate = Convert.ToSingle(capitalRiskRate.Text);
				sectorRate = Convert.ToSingle(sectorRiskRate.Text);
			}
			catch
			{
				// The dialog stays open so the rates can be corrected.
				MessageBox.Show("The risk rates could not be read.\r\nPlease enter each rate as a percentage, for example 2 for 2%");
				return;
			}
			m_masterConfig.capitalRiskRate = capitalRate;
			m_masterConfig.sectorRiskRate = sectorRate;
			m_masterConfig.enableCapitalStopWarnings = enableCapitalStopWarnings.Checked;
			m_masterConfig.enableSectorRiskWarnings = enableSectorRiskWarnings.Checked;
			// The configuration is saved only after all four fields are set.
			m_masterConfig.save();

			// Disposing closes the dialog and discards its controls.
			this.Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
	}
}
