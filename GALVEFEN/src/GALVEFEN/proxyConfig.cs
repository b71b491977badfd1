/*
 * Shows a fixed dialog for editing the proxy settings held in a MasterConfig. setMasterConfig
 * copies the six saved values into the controls and keeps the object. OK copies every control back
 * into that same object and calls save, while Cancel closes without writing. Both buttons end by
 * disposing the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for proxyConfig.
	/// </summary>
	public class proxyConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label addressLabel;
		private System.Windows.Forms.CheckBox requiresAuthentication;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// The asterisk only masks the text on screen; the Text it holds is what gets saved.
		/// </summary>
		private System.Windows.Forms.TextBox proxyPassword;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox proxyUser;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox proxyPort;
		private System.Windows.Forms.CheckBox useProxy;
		private System.Windows.Forms.TextBox proxyAddress;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Null until setMasterConfig is called, so OK_Click needs that call first or it fails on
		/// this reference.
		/// </summary>
		private MasterConfig m_masterConfig;
		
		public proxyConfig()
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
			// Each button handler calls Dispose(), which passes true here, so the designer
			// container is released as well.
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
			this.addressLabel = new System.Windows.Forms.Label();
			this.requiresAuthentication = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.proxyPassword = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.proxyUser = new System.Windows.Forms.TextBox();
			this.Cancel = new System.Windows.Forms.Button();
			this.OK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.proxyPort = new System.Windows.Forms.TextBox();
			this.useProxy = new System.Windows.Forms.CheckBox();
			this.proxyAddress = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// addressLabel
			// 
			this.addressLabel.Location = new System.Drawing.Point(8, 40);
			this.addressLabel.Name = "addressLabel";
			this.addressLabel.Size = new System.Drawing.Size(88, 16);
			this.addressLabel.TabIndex = 32;
			this.addressLabel.Text = "Address";
			// 
			// requiresAuthentication
			// 
			this.requiresAuthentication.Location = new System.Drawing.Point(96, 88);
			this.requiresAuthentication.Name = "requiresAuthentication";
			this.requiresAuthentication.TabIndex = 3;
			this.requiresAuthentication.Text = "Authentication";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 30;
			this.label4.Text = "Password";
			// 
			// proxyPassword
			// 
			this.proxyPassword.Location = new System.Drawing.Point(96, 136);
			this.proxyPassword.Name = "proxyPassword";
			this.proxyPassword.PasswordChar = '*';
			this.proxyPassword.Size = new System.Drawing.Size(104, 20);
			this.proxyPassword.TabIndex = 5;
			this.proxyPassword.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 112);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 28;
			this.label3.Text = "User";
			// 
			// proxyUser
			// 
			this.proxyUser.Location = new System.Drawing.Point(96, 112);
			this.proxyUser.Name = "proxyUser";
			this.proxyUser.Size = new System.Drawing.Size(104, 20);
			this.proxyUser.TabIndex = 4;
			this.proxyUser.Text = "";
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(128, 216);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 7;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(128, 184);
			this.OK.Name = "OK";
			this.OK.TabIndex = 6;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 24;
			this.label1.Text = "Port";
			// 
			// proxyPort
			// 
			this.proxyPort.Location = new System.Drawing.Point(96, 64);
			this.proxyPort.Name = "proxyPort";
			this.proxyPort.Size = new System.Drawing.Size(104, 20);
			this.proxyPort.TabIndex = 2;
			this.proxyPort.Text = "";
			// 
			// useProxy
			// 
			this.useProxy.Location = new System.Drawing.Point(96, 8);
			this.useProxy.Name = "useProxy";
			this.useProxy.TabIndex = 0;
			this.useProxy.Text = "Use Proxy";
			// 
			// proxyAddress
			// 
			this.proxyAddress.Location = new System.Drawing.Point(96, 40);
			this.proxyAddress.Name = "proxyAddress";
			this.proxyAddress.Size = new System.Drawing.Size(104, 20);
			this.proxyAddress.TabIndex = 1;
			this.proxyAddress.Text = "";
			// 
			// proxyConfig
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(224, 254);
			this.Controls.Add(this.proxyAddress);
			this.Controls.Add(this.useProxy);
			this.Controls.Add(this.addressLabel);
			this.Controls.Add(this.requiresAuthentication);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.proxyPassword);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.proxyUser);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.proxyPort);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "proxyConfig";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "proxyConfig";
			this.Load += new System.EventHandler(this.proxyConfig_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Copies the saved proxy settings into the controls and keeps the object so OK writes back
		/// to it. Call this before showing the dialog, since OK reads m_masterConfig.
		/// </summary>
		public void setMasterConfig(ref MasterConfig masterConfig)
		{
			m_masterConfig = masterConfig;

			useProxy.Checked = m_masterConfig.useProxy;
			proxyAddress.Text = m_masterConfig.proxyAddress;
			proxyPort.Text = m_masterConfig.proxyPort;
			requiresAuthentication.Checked = m_masterConfig.useProxyAuth;
			proxyUser.Text = m_masterConfig.proxyUser;
			proxyPassword.Text = m_masterConfig.proxyPassword;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			// Every field is written back even when useProxy is unchecked, so the address and
			// credentials survive being switched off. The port is stored as the raw text entered.
			m_masterConfig.useProxy = useProxy.Checked;
			m_masterConfig.proxyAddress = proxyAddress.Text;
			m_masterConfig.proxyPort = proxyPort.Text;
			m_masterConfig.useProxyAuth = requiresAuthentication.Checked;
			m_masterConfig.proxyUser = proxyUser.Text;
			m_masterConfig.proxyPassword = proxyPassword.Text;
			// This runs after all six fields are assigned, so the save sees the new values
			// together.
			m_masterConfig.save();

			// Dispose closes the dialog, and this instance cannot be shown again afterwards.
			this.Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// Edits are dropped because only OK writes to m_masterConfig.
			this.Dispose();
		}

		/// <summary>
		/// Empty, so the controls show saved values only when setMasterConfig fills them.
		/// </summary>
		private void proxyConfig_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
