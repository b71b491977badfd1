/*
 * Dialog that fixes the shared MasterConfig to a Netquote CSV setup and lets the user edit the
 * Netquote login and the default number of days to display. setMasterConfig must run before either
 * button is clicked. It forces the source flags, country and 16:30 data-available time, fills the
 * text boxes, and points csvDataLocation at an nqdata folder under masterHome. OK writes the boxes
 * back and saves, Cancel saves without reading them, and both then dispose the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Timers;
namespace GALVEFEN
{
	/// <summary>
	/// Summary description for NetquoteDataConfiguration.
	/// </summary>
	public class NetquoteDataConfiguration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox cynenorPassword;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox cynenorUser;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox daysToLoad;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Set only by setMasterConfig; both button handlers dereference it.
        /// </summary>
        private MasterConfig m_masterConfig;
		
		public NetquoteDataConfiguration()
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
				if (components != null) 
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
			this.cynenorPassword = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.cynenorUser = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.daysToLoad = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cynenorPassword
			// 
			this.cynenorPassword.Location = new System.Drawing.Point(128, 32);
			this.cynenorPassword.Name = "cynenorPassword";
			this.cynenorPassword.PasswordChar = '*';
			this.cynenorPassword.Size = new System.Drawing.Size(112, 20);
			this.cynenorPassword.TabIndex = 35;
			this.cynenorPassword.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 32);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(120, 23);
			this.label9.TabIndex = 39;
			this.label9.Text = "Netquote Password";
			// 
			// cynenorUser
			// 
			this.cynenorUser.Location = new System.Drawing.Point(128, 8);
			this.cynenorUser.Name = "cynenorUser";
			this.cynenorUser.Size = new System.Drawing.Size(112, 20);
			this.cynenorUser.TabIndex = 34;
			this.cynenorUser.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 8);
			this.label10.Name = "label10";
			this.label10.TabIndex = 38;
			this.label10.Text = "Netquote User";
			// 
			// daysToLoad
			// 
			this.daysToLoad.Location = new System.Drawing.Point(168, 56);
			this.daysToLoad.Name = "daysToLoad";
			this.daysToLoad.Size = new System.Drawing.Size(72, 20);
			this.daysToLoad.TabIndex = 36;
			this.daysToLoad.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(152, 23);
			this.label6.TabIndex = 37;
			this.label6.Text = "Days to Load by Default";
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(160, 104);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 41;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(80, 104);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 40;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// NetquoteDataConfiguration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(250, 136);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cynenorPassword);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.cynenorUser);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.daysToLoad);
			this.Controls.Add(this.label6);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "NetquoteDataConfiguration";
			this.Text = "Netquote Data Configuration";
			this.Load += new System.EventHandler(this.NetquoteDataConfiguration_Load);
			this.ResumeLayout(false);

		}
		#endregion
		
		private void NetquoteDataConfiguration_Load(object sender, System.EventArgs e)
		{
			
		}

		public void setMasterConfig(MasterConfig masterConfig)
		{
			this.m_masterConfig = masterConfig;
			m_masterConfig.useCSVData = true;
			m_masterConfig.useMetastockData = false;
			m_masterConfig.useOnlineData = false;
			m_masterConfig.useNetQuoteData = true;
			m_masterConfig.useCSVEquityIndexedData = false;
			m_masterConfig.dataAvailableHour = 16;
			m_masterConfig.dataAvailableMinute = 30;
			m_masterConfig.country = "Australia";
			m_masterConfig.homeCountry = "Australia";
			cynenorUser.Text = m_masterConfig.cynenorUser;
			cynenorPassword.Text = m_masterConfig.cynenorPassword;
			daysToLoad.Text = Convert.ToString(m_masterConfig.defaultDisplayDays);
			// Created here so the CSV location assigned below exists even if OK is never pressed.
			if(!System.IO.Directory.Exists(m_masterConfig.masterHome + "\\nqdata\\"))
			{
				System.IO.Directory.CreateDirectory(m_masterConfig.masterHome + "\\nqdata\\");
			}
			m_masterConfig.csvDataLocation = m_masterConfig.masterHome + "\\nqdata\\";
			m_masterConfig.csvExtension = "TXT";
		}
		private void okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Repeats the forced settings from setMasterConfig before the boxes are read.
				m_masterConfig.useCSVData = true;
				m_masterConfig.useMetastockData = false;
				m_masterConfig.useOnlineData = false;
				m_masterConfig.useNetQuoteData = true;
				m_masterConfig.useCSVEquityIndexedData = false;
				m_masterConfig.dataAvailableHour = 16;
				m_masterConfig.dataAvailableMinute = 30;
				m_masterConfig.country = "Australia";
				m_masterConfig.homeCountry = "Australia";
				// These take effect in memory before the days field is parsed, so a bad number
				// leaves the new user and password in m_masterConfig, just unsaved.
				m_masterConfig.cynenorUser = cynenorUser.Text;
				m_masterConfig.cynenorPassword = cynenorPassword.Text;
				// This is the only field that can fail to parse. When it does, the dialog stays
				// open to correct it, and nothing is saved yet.
				m_masterConfig.defaultDisplayDays = Convert.ToInt32(daysToLoad.Text);
			}
			catch(Exception)
			{
				MessageBox.Show("Please ensure you have entered valid details, such as a number for the days to display");
				return;
			}
			m_masterConfig.save();
			// Disposing closes the dialog, and this instance cannot be shown again.
			this.Dispose();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// Saves what setMasterConfig forced, so the source flags and nqdata path persist even
			// on Cancel; typed values are discarded.
			m_masterConfig.save();
			this.Dispose();
		}
		
	}
}
