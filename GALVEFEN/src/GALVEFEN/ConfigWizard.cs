/*
 * A three-page wizard whose pages are panels stacked at one spot; m_step decides which panel is
 * visible. The constructor picks a MasterConfig, copies its fields into the controls and shows
 * page 0. Back and Next change m_step and call showStep, which also enables only the buttons that
 * fit that page. applyChoices copies the controls back into the configuration, and it runs before
 * both the data profile dialog and the final save, so neither sees stale values. Finish saves and
 * disposes the wizard; Cancel only disposes it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace GALVEFEN
{
	/// <summary>
	/// The set-up wizard: the user's details, the home country and the data profile (through the
	/// DataConfiguration dialog), in three steps; Finish saves MasterConfig.xml.
	/// At the first start MasterConfig.load() shows it while it is still working out the home
	/// folder, so then the wizard builds its own configuration from the registry's HOME instead
	/// of calling load(); load() reads the saved file afterwards. Shown later from the menu, it
	/// edits the loaded configuration.
	/// </summary>
	public class ConfigWizard : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Panel detailsPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox firstName;
		private System.Windows.Forms.TextBox lastName;
		private System.Windows.Forms.TextBox emailAddress;
		private System.Windows.Forms.TextBox country;
		private System.Windows.Forms.Panel countryPanel;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox homeCountry;
		private System.Windows.Forms.Panel dataPanel;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button dataProfileButton;
		private System.Windows.Forms.Button backButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button finishButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.Container components = null;

		private MasterConfig m_masterConfig;
		/// <summary>
		/// Page index from 0 to 2. showStep uses it to index its titles, and the buttons it enables
		/// keep it in that range.
		/// </summary>
		private int m_step;

		public ConfigWizard(bool firstRun)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			if (firstRun)
				m_masterConfig = readHomeConfig();
			else
				m_masterConfig = new MasterConfig().load();

			firstName.Text = m_masterConfig.firstName;
			lastName.Text = m_masterConfig.lastName;
			emailAddress.Text = m_masterConfig.emailAddress;
			country.Text = m_masterConfig.country;
			// The combo box cannot take the saved name as text, so showHomeCountry finds and
			// selects the matching item.
			showHomeCountry();

			m_step = 0;
			showStep();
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
			this.titleLabel = new System.Windows.Forms.Label();
			this.detailsPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.firstName = new System.Windows.Forms.TextBox();
			this.lastName = new System.Windows.Forms.TextBox();
			this.emailAddress = new System.Windows.Forms.TextBox();
			this.country = new System.Windows.Forms.TextBox();
			this.countryPanel = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.homeCountry = new System.Windows.Forms.ComboBox();
			this.dataPanel = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.dataProfileButton = new System.Windows.Forms.Button();
			this.backButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.finishButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.detailsPanel.SuspendLayout();
			this.countryPanel.SuspendLayout();
			this.dataPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.titleLabel.Location = new System.Drawing.Point(8, 8);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(344, 24);
			this.titleLabel.TabIndex = 20;
			// 
			// detailsPanel
			// 
			this.detailsPanel.Controls.Add(this.label1);
			this.detailsPanel.Controls.Add(this.firstName);
			this.detailsPanel.Controls.Add(this.label2);
			this.detailsPanel.Controls.Add(this.lastName);
			this.detailsPanel.Controls.Add(this.label3);
			this.detailsPanel.Controls.Add(this.emailAddress);
			this.detailsPanel.Controls.Add(this.label4);
			this.detailsPanel.Controls.Add(this.country);
			this.detailsPanel.Location = new System.Drawing.Point(8, 40);
			this.detailsPanel.Name = "detailsPanel";
			this.detailsPanel.Size = new System.Drawing.Size(344, 112);
			this.detailsPanel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "First Name";
			// 
			// firstName
			// 
			this.firstName.Location = new System.Drawing.Point(104, 8);
			this.firstName.Name = "firstName";
			this.firstName.Size = new System.Drawing.Size(200, 20);
			this.firstName.TabIndex = 0;
			this.firstName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Last Name";
			// 
			// lastName
			// 
			this.lastName.Location = new System.Drawing.Point(104, 32);
			this.lastName.Name = "lastName";
			this.lastName.Size = new System.Drawing.Size(200, 20);
			this.lastName.TabIndex = 1;
			this.lastName.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "E-mail Address";
			// 
			// emailAddress
			// 
			this.emailAddress.Location = new System.Drawing.Point(104, 56);
			this.emailAddress.Name = "emailAddress";
			this.emailAddress.Size = new System.Drawing.Size(200, 20);
			this.emailAddress.TabIndex = 2;
			this.emailAddress.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(0, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 13;
			this.label4.Text = "Country";
			// 
			// country
			// 
			this.country.Location = new System.Drawing.Point(104, 80);
			this.country.Name = "country";
			this.country.Size = new System.Drawing.Size(200, 20);
			this.country.TabIndex = 3;
			this.country.Text = "";
			// 
			// countryPanel
			// 
			this.countryPanel.Controls.Add(this.label5);
			this.countryPanel.Controls.Add(this.homeCountry);
			this.countryPanel.Location = new System.Drawing.Point(8, 40);
			this.countryPanel.Name = "countryPanel";
			this.countryPanel.Size = new System.Drawing.Size(344, 112);
			this.countryPanel.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(344, 32);
			this.label5.TabIndex = 14;
			this.label5.Text = "The exchange country of the shares you chart and hold:";
			// 
			// homeCountry
			// 
			this.homeCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.homeCountry.Items.AddRange(new object[] {
															  "Australia",
															  "Hong Kong",
															  "New Zealand",
															  "Singapore",
															  "United States",
															  "United Kingdom",
															  "Italy"});
			this.homeCountry.Location = new System.Drawing.Point(104, 48);
			this.homeCountry.Name = "homeCountry";
			this.homeCountry.Size = new System.Drawing.Size(200, 21);
			this.homeCountry.TabIndex = 0;
			// 
			// dataPanel
			// 
			this.dataPanel.Controls.Add(this.label6);
			this.dataPanel.Controls.Add(this.dataProfileButton);
			this.dataPanel.Location = new System.Drawing.Point(8, 40);
			this.dataPanel.Name = "dataPanel";
			this.dataPanel.Size = new System.Drawing.Size(344, 112);
			this.dataPanel.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(344, 48);
			this.label6.TabIndex = 15;
			this.label6.Text = "Choose where your price data comes from. Without a choice, prices are read online. The data profile can be changed later from the Data Profile menu.";
			// 
			// dataProfileButton
			// 
			this.dataProfileButton.Location = new System.Drawing.Point(104, 64);
			this.dataProfileButton.Name = "dataProfileButton";
			this.dataProfileButton.Size = new System.Drawing.Size(120, 23);
			this.dataProfileButton.TabIndex = 0;
			this.dataProfileButton.Text = "Data Profile...";
			this.dataProfileButton.Click += new System.EventHandler(this.dataProfileButton_Click);
			// 
			// backButton
			// 
			this.backButton.Location = new System.Drawing.Point(32, 168);
			this.backButton.Name = "backButton";
			this.backButton.TabIndex = 3;
			this.backButton.Text = "< Back";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Location = new System.Drawing.Point(112, 168);
			this.nextButton.Name = "nextButton";
			this.nextButton.TabIndex = 4;
			this.nextButton.Text = "Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// finishButton
			// 
			this.finishButton.Location = new System.Drawing.Point(192, 168);
			this.finishButton.Name = "finishButton";
			this.finishButton.TabIndex = 5;
			this.finishButton.Text = "Finish";
			this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(272, 168);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// ConfigWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(360, 202);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.detailsPanel);
			this.Controls.Add(this.countryPanel);
			this.Controls.Add(this.dataPanel);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.nextButton);
			this.Controls.Add(this.finishButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ConfigWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = TTBuildInfo.CYNENOR_NAME + " Set-up Wizard";
			this.detailsPanel.ResumeLayout(false);
			this.countryPanel.ResumeLayout(false);
			this.dataPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The configuration of the home folder that MasterConfig.load() has just written to the
		/// registry: the saved MasterConfig.xml if there is one, otherwise the defaults. masterHome
		/// ends in a separator, as save() needs.
		/// </summary>
		private MasterConfig readHomeConfig()
		{
			// This runs outside the try, so a missing registry key throws here instead of falling
			// back to defaults. For example, a HOME of C:\App gives C:\App\ and reads
			// C:\App\MasterConfig.xml.
			string home = (string)Registry.LocalMachine.OpenSubKey("SOFTWARE\\GALVEFEN").GetValue("HOME") + "\\";
			MasterConfig config;
			try
			{
				XmlSerializer deserializer = new XmlSerializer(typeof(MasterConfig));
				StreamReader reader = new StreamReader(home + "MasterConfig.xml");
				config = (MasterConfig)deserializer.Deserialize(reader);
				reader.Close();
			}
			catch
			{
				config = new MasterConfig();
			}
			// Set after the try and catch, so both the loaded and the default configuration get
			// it, and it replaces any masterHome read from the file.
			config.masterHome = home;
			return config;
		}

		private void showHomeCountry()
		{
			// IndexOf needs an exact match with an item; an unknown name selects the first item,
			// Australia.
			int index = homeCountry.Items.IndexOf(m_masterConfig.homeCountry);
			homeCountry.SelectedIndex = (index == -1) ? 0 : index;
		}

		/// <summary>
		/// Shows the page of the current step; Finish is offered on the last one.
		/// </summary>
		private void showStep()
		{
			string[] titles = { "Your details", "Home country", "Data profile" };
			// For example, m_step 1 shows "Step 2 of 3: Home country".
			titleLabel.Text = "Step " + (m_step + 1) + " of 3: " + titles[m_step];
			detailsPanel.Visible = (m_step == 0);
			countryPanel.Visible = (m_step == 1);
			dataPanel.Visible = (m_step == 2);
			backButton.Enabled = (m_step > 0);
			// Next is off on the last page and Back on the first, which keeps m_step within 0 to
			// 2.
			nextButton.Enabled = (m_step < 2);
			finishButton.Enabled = (m_step == 2);
		}

		/// <summary>
		/// Copies the choices of the pages into the configuration.
		/// </summary>
		private void applyChoices()
		{
			m_masterConfig.firstName = firstName.Text;
			m_masterConfig.lastName = lastName.Text;
			m_masterConfig.emailAddress = emailAddress.Text;
			m_masterConfig.country = country.Text;
			// showHomeCountry always selects an item in this drop-down list, so this stores one of
			// its seven names.
			m_masterConfig.homeCountry = (string)homeCountry.SelectedItem;
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			m_step--;
			showStep();
		}

		private void nextButton_Click(object sender, System.EventArgs e)
		{
			m_step++;
			showStep();
		}

		/// <summary>
		/// The data profile dialog saves the configuration itself when it is accepted; it may
		/// also change the home country, so that page is refreshed afterwards.
		/// </summary>
		private void dataProfileButton_Click(object sender, System.EventArgs e)
		{
			// Copied first because the dialog saves the configuration when it is accepted, and it
			// should save the details as the user has typed them so far.
			applyChoices();
			DataConfiguration dataConfiguration = new DataConfiguration();
			dataConfiguration.setMasterConfig(m_masterConfig);
			dataConfiguration.ShowDialog();
			showHomeCountry();
		}

		private void finishButton_Click(object sender, System.EventArgs e)
		{
			applyChoices();
			// Applied again because the pages may have been edited after the data profile dialog
			// closed.
			m_masterConfig.save();
			this.Dispose();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved; at the first start the defaults are used.
			this.Dispose();
		}
	}
}
