/*
 * A modal dialog that edits the data-source part of a shared MasterConfig and saves it. The caller
 * must call setMasterConfig before showing the form, because it copies the stored settings into
 * the controls and the OK handler writes straight back into that same object. The chosen data
 * format is stored as a set of boolean flags rather than one value, and the dialog converts
 * between those flags and a combo box index in both directions. dataFormat_SelectedIndexChanged
 * enables only the inputs that the selected format uses. It also fires when setMasterConfig
 * selects the stored format.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace GALVEFEN
{
	public class DataConfiguration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox dataFormat;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox csvLocation;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		/// <summary>
		/// The settings object supplied by the caller. setMasterConfig reads it, and okButton_Click
		/// writes and saves it, so the caller sees the changes in its own reference.
		/// </summary>
		private MasterConfig m_masterConfig;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox hourAvail;
		private System.Windows.Forms.TextBox minAvail;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox daysToLoad;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox metastockLocation;
		private System.Windows.Forms.ComboBox countryCombo;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox cynenorPassword;
		private System.Windows.Forms.TextBox cynenorUser;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox csvExtension;
		private System.Windows.Forms.CheckBox intraday;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DataConfiguration()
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
			this.dataFormat = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.csvLocation = new System.Windows.Forms.TextBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.hourAvail = new System.Windows.Forms.TextBox();
			this.minAvail = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.daysToLoad = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.metastockLocation = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.countryCombo = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.cynenorPassword = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cynenorUser = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.csvExtension = new System.Windows.Forms.ComboBox();
			this.intraday = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// dataFormat
			// 
			this.dataFormat.Items.AddRange(new object[] {
															"CyneNor CSV",
															"CSV Date Indexed",
															"Online from Yahoo",
															"MetaStock",
															"CSV Equity Indexed",
															"IQFeed"});
			this.dataFormat.Location = new System.Drawing.Point(104, 8);
			this.dataFormat.Name = "dataFormat";
			this.dataFormat.Size = new System.Drawing.Size(136, 21);
			this.dataFormat.TabIndex = 0;
			this.dataFormat.Text = "CSV Date Indexed";
			this.dataFormat.SelectedIndexChanged += new System.EventHandler(this.dataFormat_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 1;
			this.label1.Text = "Data Format";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.TabIndex = 2;
			this.label2.Text = "CSV Location";
			// 
			// csvLocation
			// 
			this.csvLocation.Location = new System.Drawing.Point(128, 64);
			this.csvLocation.Name = "csvLocation";
			this.csvLocation.Size = new System.Drawing.Size(112, 20);
			this.csvLocation.TabIndex = 1;
			this.csvLocation.Text = @"c:\asxdata";
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(160, 296);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 11;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(80, 296);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 10;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 184);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(144, 23);
			this.label3.TabIndex = 20;
			this.label3.Text = "Todays Data Available at:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 208);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 23);
			this.label4.TabIndex = 21;
			this.label4.Text = "Hour";
			// 
			// hourAvail
			// 
			this.hourAvail.Location = new System.Drawing.Point(48, 208);
			this.hourAvail.Name = "hourAvail";
			this.hourAvail.Size = new System.Drawing.Size(64, 20);
			this.hourAvail.TabIndex = 6;
			this.hourAvail.Text = "";
			// 
			// minAvail
			// 
			this.minAvail.Location = new System.Drawing.Point(168, 208);
			this.minAvail.Name = "minAvail";
			this.minAvail.Size = new System.Drawing.Size(72, 20);
			this.minAvail.TabIndex = 7;
			this.minAvail.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(120, 208);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(40, 23);
			this.label5.TabIndex = 23;
			this.label5.Text = "Minute";
			// 
			// daysToLoad
			// 
			this.daysToLoad.Location = new System.Drawing.Point(168, 232);
			this.daysToLoad.Name = "daysToLoad";
			this.daysToLoad.Size = new System.Drawing.Size(72, 20);
			this.daysToLoad.TabIndex = 8;
			this.daysToLoad.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 232);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(152, 23);
			this.label6.TabIndex = 25;
			this.label6.Text = "Periods to Load by Default";
			// 
			// metastockLocation
			// 
			this.metastockLocation.Location = new System.Drawing.Point(128, 112);
			this.metastockLocation.Name = "metastockLocation";
			this.metastockLocation.Size = new System.Drawing.Size(112, 20);
			this.metastockLocation.TabIndex = 3;
			this.metastockLocation.Text = @"c:\metadata";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 23);
			this.label7.TabIndex = 27;
			this.label7.Text = "MetaStock Location";
			// 
			// countryCombo
			// 
			this.countryCombo.Items.AddRange(new object[] {
															  "Australia",
															  "Hong Kong",
															  "New Zealand",
															  "Singapore",
															  "United States",
															  "United Kingdom",
															  "Italy"});
			this.countryCombo.Location = new System.Drawing.Point(104, 264);
			this.countryCombo.Name = "countryCombo";
			this.countryCombo.Size = new System.Drawing.Size(136, 21);
			this.countryCombo.TabIndex = 9;
			this.countryCombo.Text = "Australia";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 264);
			this.label8.Name = "label8";
			this.label8.TabIndex = 30;
			this.label8.Text = "Exchange Country";
			// 
			// cynenorPassword
			// 
			this.cynenorPassword.Enabled = false;
			this.cynenorPassword.Location = new System.Drawing.Point(128, 160);
			this.cynenorPassword.Name = "cynenorPassword";
			this.cynenorPassword.PasswordChar = '*';
			this.cynenorPassword.Size = new System.Drawing.Size(112, 20);
			this.cynenorPassword.TabIndex = 5;
			this.cynenorPassword.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 160);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(120, 23);
			this.label9.TabIndex = 33;
			this.label9.Text = "CyneNor Password";

			// 
			// cynenorUser
			// 
			this.cynenorUser.Enabled = false;
			this.cynenorUser.Location = new System.Drawing.Point(128, 136);
			this.cynenorUser.Name = "cynenorUser";
			this.cynenorUser.Size = new System.Drawing.Size(112, 20);
			this.cynenorUser.TabIndex = 4;
			this.cynenorUser.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 136);
			this.label10.Name = "label10";
			this.label10.TabIndex = 31;
			this.label10.Text = "CyneNor User";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 88);
			this.label11.Name = "label11";
			this.label11.TabIndex = 34;
			this.label11.Text = "CSV Extension";
			// 
			// csvExtension
			// 
			this.csvExtension.Items.AddRange(new object[] {
															  "TXT",
															  "CSV"});
			this.csvExtension.Location = new System.Drawing.Point(128, 88);
			this.csvExtension.Name = "csvExtension";
			this.csvExtension.Size = new System.Drawing.Size(112, 21);
			this.csvExtension.TabIndex = 2;
			this.csvExtension.Text = "TXT";
			// 
			// intraday
			// 
			this.intraday.Location = new System.Drawing.Point(104, 32);
			this.intraday.Name = "intraday";
			this.intraday.TabIndex = 35;
			this.intraday.Text = "Intraday";
			// 
			// DataConfiguration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 328);
			this.Controls.Add(this.intraday);
			this.Controls.Add(this.csvExtension);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.cynenorPassword);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cynenorUser);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.countryCombo);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.dataFormat);
			this.Controls.Add(this.metastockLocation);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.daysToLoad);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.minAvail);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.hourAvail);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.csvLocation);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DataConfiguration";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "DataConfiguration";
			this.Load += new System.EventHandler(this.DataConfiguration_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the controls from the stored settings. Every optional input is disabled first, so
		/// only the branch that matches the stored format turns its own inputs back on.
		/// </summary>
		public void setMasterConfig(MasterConfig masterConfig)
		{
			m_masterConfig = masterConfig;

			csvLocation.Enabled = false;
			csvExtension.Enabled = false;
			metastockLocation.Enabled = false;
			cynenorUser.Enabled = false;
			cynenorPassword.Enabled = false;
			intraday.Enabled = false;

			// Matches the exact stored string. A name that is not one of these seven leaves the
			// country selection unchanged.
			if(m_masterConfig.homeCountry == "Australia")
			{
				countryCombo.SelectedIndex = 0;
			}
			if(m_masterConfig.homeCountry == "Hong Kong")
			{
				countryCombo.SelectedIndex = 1;
			}
			if(m_masterConfig.homeCountry == "New Zealand")
			{
				countryCombo.SelectedIndex = 2;
			}
			if(m_masterConfig.homeCountry == "Singapore")
			{
				countryCombo.SelectedIndex = 3;
			}
			if(m_masterConfig.homeCountry == "United States")
			{
				countryCombo.SelectedIndex = 4;
			}
			if(m_masterConfig.homeCountry == "United Kingdom")
			{
				countryCombo.SelectedIndex = 5;
			}
			if(m_masterConfig.homeCountry == "Italy")
			{
				countryCombo.SelectedIndex = 6;
			}

			// The CyneNor CSV format is stored as both useCSVData and useNetQuoteData set, so this
			// test must come before the plain CSV branch, which needs useNetQuoteData clear.
			if(m_masterConfig.useCSVData && m_masterConfig.useNetQuoteData)
			{
				// Setting SelectedIndex raises dataFormat_SelectedIndexChanged when the index
				// changes. For this format the handler also enables csvLocation and sets the
				// extension text to TXT.
				dataFormat.SelectedIndex = 0; // CyneNor CSV
				
				cynenorUser.Enabled = true;
				cynenorPassword.Enabled = true;
			}
			else if (m_masterConfig.useCSVData && !m_masterConfig.useNetQuoteData)
			{
				dataFormat.SelectedIndex = 1; // CSV Date Indexed

				csvLocation.Enabled = true;
				csvExtension.Enabled = true;
			}
			else if (m_masterConfig.useOnlineData)
			{
				dataFormat.SelectedIndex = 2; // Online from yahoo
			}
			else if (m_masterConfig.useMetastockData)
			{
				dataFormat.SelectedIndex = 3; // metastock
				metastockLocation.Enabled = true;
			}
			else if (m_masterConfig.useCSVEquityIndexedData)
			{
				dataFormat.SelectedIndex = 4; // Equity indexed data
				csvLocation.Enabled = true;
				csvExtension.Enabled = true;
				intraday.Enabled = true;
			}
			else if (m_masterConfig.useIQFeed)
			{
				// Raises the change handler, which enables intraday and selects country index 4.
				dataFormat.SelectedIndex = 5; 
				// Choosing the format picks United States, so the saved country is put back.
				if(countryCombo.Items.Contains(m_masterConfig.homeCountry))
					countryCombo.SelectedIndex = countryCombo.Items.IndexOf(m_masterConfig.homeCountry);
				intraday.Enabled = true;
			}

			// Copied after the format branch, so the saved extension replaces the TXT that the
			// change handler may have written.
			csvLocation.Text = m_masterConfig.csvDataLocation;
			// The list picks an item that matches ignoring case; a saved spelling of its own is
			// added so the box keeps it (file names are case-sensitive).
			if(!csvExtension.Items.Contains(m_masterConfig.csvExtension))
				csvExtension.Items.Add(m_masterConfig.csvExtension);
			csvExtension.Text = m_masterConfig.csvExtension;
			metastockLocation.Text = m_masterConfig.metastockDataLocation;

			cynenorUser.Text = m_masterConfig.cynenorUser;
			cynenorPassword.Text = m_masterConfig.cynenorPassword;

			// Always loaded, even though only the Equity Indexed and IQFeed formats enable this
			// box or write it back.
			intraday.Checked = m_masterConfig.useIntraday;

			// If any conversion throws, all three boxes show the defaults of 16:30 and 120
			// periods.
			try
			{
				minAvail.Text = Convert.ToString(m_masterConfig.dataAvailableMinute);
				hourAvail.Text = Convert.ToString(m_masterConfig.dataAvailableHour);
				daysToLoad.Text = Convert.ToString(m_masterConfig.defaultDisplayDays);
			}
			catch
			{
				minAvail.Text = "30";
				hourAvail.Text = "16";
				daysToLoad.Text = "120";
			}
		}

		/// <summary>
		/// Closes without writing anything, because every change to m_masterConfig happens in
		/// okButton_Click.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Writes the format flags, the country and the times into m_masterConfig first. It then
		/// validates the folder for the chosen format, and saves and closes only when that step
		/// succeeds.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Each case clears the flags of the other formats, and CyneNor is the only case that
			// sets two flags. A SelectedIndex of -1 matches no case and leaves the flags as they
			// were.
			switch(dataFormat.SelectedIndex)
			{
				case 0:
					m_masterConfig.useCSVData = true;
					m_masterConfig.useMetastockData = false;
					m_masterConfig.useOnlineData = false;
					m_masterConfig.useNetQuoteData = true;
					m_masterConfig.useCSVEquityIndexedData = false;
					m_masterConfig.useIQFeed = false;

					m_masterConfig.cynenorUser = cynenorUser.Text;
					m_masterConfig.cynenorPassword = cynenorPassword.Text;

					break;
				case 1:
					m_masterConfig.useCSVData = true;
					m_masterConfig.useMetastockData = false;
					m_masterConfig.useCSVEquityIndexedData = false;
					m_masterConfig.useOnlineData =false;
					m_masterConfig.useNetQuoteData = false;
					m_masterConfig.useIQFeed = false;
					break;
				case 2:
					m_masterConfig.useCSVData = false;
					m_masterConfig.useMetastockData = false;
					m_masterConfig.useOnlineData = true;
					m_masterConfig.useCSVEquityIndexedData = false;
					m_masterConfig.useNetQuoteData = false;
					m_masterConfig.useIQFeed = false;
					break;
				case 3:
					m_masterConfig.useCSVData = false;
					m_masterConfig.useMetastockData = true;
					m_masterConfig.useCSVEquityIndexedData = false;
					m_masterConfig.useOnlineData = false;
					m_masterConfig.useNetQuoteData = false;
					m_masterConfig.useIQFeed = false;
					break;
				case 4:
					m_masterConfig.useCSVData = false;
					m_masterConfig.useMetastockData = false;
					m_masterConfig.useCSVEquityIndexedData = true;
					m_masterConfig.useOnlineData = false;
					m_masterConfig.useNetQuoteData = false;
					m_masterConfig.useIQFeed = false;
					// useIntraday is written only for this format and for IQFeed. Every other
					// format keeps its previous value.
					m_masterConfig.useIntraday = intraday.Checked;
					break;
				case 5:
					m_masterConfig.useCSVData = false;
					m_masterConfig.useMetastockData = false;
					m_masterConfig.useCSVEquityIndexedData = false;
					m_masterConfig.useOnlineData = false;
					m_masterConfig.useNetQuoteData = false;
					m_masterConfig.useIQFeed = true;
					m_masterConfig.useIntraday = intraday.Checked;
					break;
			}
		
			// Converts the index back to the same strings that setMasterConfig matches. With no
			// selection, homeCountry keeps its previous value.
			switch(countryCombo.SelectedIndex)
			{
				case 0:
					m_masterConfig.homeCountry = "Australia";
					break;
				case 1:
					m_masterConfig.homeCountry = "Hong Kong";
					break;
				case 2:
					m_masterConfig.homeCountry = "New Zealand";
					break;
				case 3:
					m_masterConfig.homeCountry = "Singapore";
					break;
				case 4:
					m_masterConfig.homeCountry = "United States";
					break;
				case 5:
					m_masterConfig.homeCountry = "United Kingdom";
					break;
				case 6:
					m_masterConfig.homeCountry = "Italy";
					break;
			}

			// One bad box resets all three. For example, minute "45" is assigned, then hour "x"
			// throws, and the minute ends up as 30 again.
			try
			{
				m_masterConfig.dataAvailableMinute = Convert.ToInt32(minAvail.Text);
				m_masterConfig.dataAvailableHour = Convert.ToInt32(hourAvail.Text);
				m_masterConfig.defaultDisplayDays = Convert.ToInt32(daysToLoad.Text);
			}
			catch
			{
				m_masterConfig.dataAvailableHour = 16;
				m_masterConfig.dataAvailableMinute = 30;
				m_masterConfig.defaultDisplayDays = 120;
			}

			// CyneNor CSV also arrives here, because it sets useCSVData.
			if(m_masterConfig.useCSVData || m_masterConfig.useCSVEquityIndexedData)
			{
				// Check to see if the directory ends in a backslash, else add it
				try
				{
					// For example, c:\asxdata becomes c:\asxdata\. Empty text throws when it
					// indexes position -1. The catch then keeps the dialog open without saving,
					// although the flags and country above are already written into
					// m_masterConfig.
					if(csvLocation.Text[csvLocation.Text.Length - 1] != '\\')
					{
						csvLocation.Text += @"\";
					}
				}
				catch
				{
					MessageBox.Show("Invalid directory specified for your CSV data location");
					return;
				}

				// Check to see if the directory exists
				if(Directory.Exists(csvLocation.Text) == false)
				{
					try
					{
						// When this succeeds, the path is stored and saved. When it fails, the
						// message is shown, the dialog stays open and the location is not stored.
						Directory.CreateDirectory(csvLocation.Text);  

						m_masterConfig.csvDataLocation = csvLocation.Text;
						m_masterConfig.csvExtension = csvExtension.Text;
						m_masterConfig.save();
						Dispose();
					}
					catch
					{
						MessageBox.Show("Failed to create csv directory " + csvLocation.Text);
					}
				}
				else
				{
					m_masterConfig.csvDataLocation = csvLocation.Text;
					m_masterConfig.csvExtension = csvExtension.Text;
					m_masterConfig.save();
					Dispose();
				}
			}
			else if(m_masterConfig.useMetastockData)
			{
				// Check to see if the directory ends in a backslash, else add it
				try
				{
					// The same trailing-backslash step as for the CSV path, applied to the
					// MetaStock folder.
					if(metastockLocation.Text[metastockLocation.Text.Length - 1] != '\\')
					{
						metastockLocation.Text += @"\";
					}
				}
				catch
				{
					MessageBox.Show("Invalid directory specified for your Metastock database location");
					return;
				}

				// Check to see if the directory exists
				if(Directory.Exists(metastockLocation.Text) == false)
				{
					try
					{
						// When this succeeds, the MetaStock path is stored and saved. When it
						// fails, the dialog stays open and the location is not stored.
						Directory.CreateDirectory(metastockLocation.Text);  

						m_masterConfig.metastockDataLocation = metastockLocation.Text;
						m_masterConfig.save();
						Dispose();
					}
					catch
					{
						MessageBox.Show("Failed to create metastock directory " + metastockLocation.Text);
					}
				}
				else
				{
					m_masterConfig.metastockDataLocation = metastockLocation.Text;
					m_masterConfig.save();
					Dispose();
				}
			}
			else
			{
				// The Yahoo online and IQFeed formats need no folder, so they save straight away.
				m_masterConfig.save();
				Dispose();
			}
		}

		private void DataConfiguration_Load(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Compares the displayed text with the item strings, so renaming an item in the designer
		/// list needs the same change here. It resets every optional input before it enables the
		/// ones for the new format.
		/// </summary>
		private void dataFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{		
			// Handle all the activation here
			metastockLocation.Enabled = false;
			csvLocation.Enabled = false;
			csvExtension.Enabled = false;

			cynenorUser.Enabled = false;
			cynenorPassword.Enabled = false;

			intraday.Enabled = false;

			// An exact, case-sensitive comparison. Text that matches no item leaves all the
			// optional inputs disabled.
			if(dataFormat.Text.CompareTo("CyneNor CSV") == 0)
			{
				// CyneNor CSV forces the TXT extension while leaving the extension box disabled.
				csvExtension.Text = "TXT";

				metastockLocation.Enabled = false;
				csvLocation.Enabled = true;

				cynenorUser.Enabled = true;
				cynenorPassword.Enabled = true;
			}
			else if(dataFormat.Text.CompareTo("MetaStock") == 0)
			{
				metastockLocation.Enabled = true;
				csvLocation.Enabled = false;
			}
			else if (dataFormat.Text.CompareTo("CSV Date Indexed") == 0)
			{
				metastockLocation.Enabled = false;
				csvLocation.Enabled = true;
				csvExtension.Enabled = true;
			}
			else if (dataFormat.Text.CompareTo("CSV Equity Indexed") == 0)
			{
				metastockLocation.Enabled = false;
				csvLocation.Enabled = true;
				csvExtension.Enabled = true;
				intraday.Enabled = true;
			}
			else if (dataFormat.Text.CompareTo("IQFeed") == 0)
			{
				intraday.Enabled = true;
				// Selects United States, the fifth country in the list. setMasterConfig restores
				// the saved country afterwards when it loads an IQFeed setting.
				countryCombo.SelectedIndex = 4;
			}
		}
	}
}
