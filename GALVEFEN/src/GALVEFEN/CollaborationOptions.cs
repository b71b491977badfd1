/*
 * Copies six collaboration settings from a MasterConfig into text boxes, then on OK copies the
 * edited text back into that same object and saves it. setMasterConfig both keeps the reference
 * and fills the boxes, so the dialog shows current values. Cancel leaves the object as it was,
 * because the boxes are copied back only on OK. Both buttons close the form by disposing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Edits the collaboration settings of MasterConfig (server, port, user, password, group and
	/// alias), as proxyConfig edits the proxy. setMasterConfig must be called before the dialog is
	/// shown. Collaboration is switched off in Form1, so the menu item that opens it is disabled.
	/// </summary>
	public class CollaborationOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox collaborationServer;
		private System.Windows.Forms.TextBox collaborationPort;
		private System.Windows.Forms.TextBox collaborationUser;
		private System.Windows.Forms.TextBox collaborationPassword;
		private System.Windows.Forms.TextBox collaborationGroup;
		private System.Windows.Forms.TextBox collaborationAlias;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The caller's object, not a copy: OK_Click writes straight into it, so the caller sees
		/// the new values without reading the file again.
		/// </summary>
		private MasterConfig m_masterConfig;

		public CollaborationOptions()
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
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.collaborationServer = new System.Windows.Forms.TextBox();
			this.collaborationPort = new System.Windows.Forms.TextBox();
			this.collaborationUser = new System.Windows.Forms.TextBox();
			this.collaborationPassword = new System.Windows.Forms.TextBox();
			this.collaborationGroup = new System.Windows.Forms.TextBox();
			this.collaborationAlias = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Server";
			// 
			// collaborationServer
			// 
			this.collaborationServer.Location = new System.Drawing.Point(96, 16);
			this.collaborationServer.Name = "collaborationServer";
			this.collaborationServer.Size = new System.Drawing.Size(136, 20);
			this.collaborationServer.TabIndex = 0;
			this.collaborationServer.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Port";
			// 
			// collaborationPort
			// 
			this.collaborationPort.Location = new System.Drawing.Point(96, 40);
			this.collaborationPort.Name = "collaborationPort";
			this.collaborationPort.Size = new System.Drawing.Size(136, 20);
			this.collaborationPort.TabIndex = 1;
			this.collaborationPort.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "User";
			// 
			// collaborationUser
			// 
			this.collaborationUser.Location = new System.Drawing.Point(96, 64);
			this.collaborationUser.Name = "collaborationUser";
			this.collaborationUser.Size = new System.Drawing.Size(136, 20);
			this.collaborationUser.TabIndex = 2;
			this.collaborationUser.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 13;
			this.label4.Text = "Password";
			// 
			// collaborationPassword
			// 
			this.collaborationPassword.Location = new System.Drawing.Point(96, 88);
			this.collaborationPassword.Name = "collaborationPassword";
			this.collaborationPassword.PasswordChar = '*';
			this.collaborationPassword.Size = new System.Drawing.Size(136, 20);
			this.collaborationPassword.TabIndex = 3;
			this.collaborationPassword.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 14;
			this.label5.Text = "Group";
			// 
			// collaborationGroup
			// 
			this.collaborationGroup.Location = new System.Drawing.Point(96, 112);
			this.collaborationGroup.Name = "collaborationGroup";
			this.collaborationGroup.Size = new System.Drawing.Size(136, 20);
			this.collaborationGroup.TabIndex = 4;
			this.collaborationGroup.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 136);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 15;
			this.label6.Text = "Alias";
			// 
			// collaborationAlias
			// 
			this.collaborationAlias.Location = new System.Drawing.Point(96, 136);
			this.collaborationAlias.Name = "collaborationAlias";
			this.collaborationAlias.Size = new System.Drawing.Size(136, 20);
			this.collaborationAlias.TabIndex = 5;
			this.collaborationAlias.Text = "";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(72, 176);
			this.OK.Name = "OK";
			this.OK.TabIndex = 6;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(157, 176);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 7;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// CollaborationOptions
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 214);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.collaborationServer);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.collaborationPort);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.collaborationUser);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.collaborationPassword);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.collaborationGroup);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.collaborationAlias);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CollaborationOptions";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Collaboration Options";
			this.ResumeLayout(false);

		}
		#endregion

		public void setMasterConfig(MasterConfig masterConfig)
		{
			m_masterConfig = masterConfig;

			collaborationServer.Text = m_masterConfig.collaborationServer;
			collaborationPort.Text = m_masterConfig.collaborationPort;
			collaborationUser.Text = m_masterConfig.collaborationUser;
			collaborationPassword.Text = m_masterConfig.collaborationPassword;
			collaborationGroup.Text = m_masterConfig.collaborationGroup;
			collaborationAlias.Text = m_masterConfig.collaborationAlias;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			m_masterConfig.collaborationServer = collaborationServer.Text;
			m_masterConfig.collaborationPort = collaborationPort.Text;
			m_masterConfig.collaborationUser = collaborationUser.Text;
			m_masterConfig.collaborationPassword = collaborationPassword.Text;
			m_masterConfig.collaborationGroup = collaborationGroup.Text;
			m_masterConfig.collaborationAlias = collaborationAlias.Text;
			// Saved only after all six fields are assigned, so the file gets them together. The
			// text goes in as typed, unchecked, so a non-numeric port is stored as it is.
			m_masterConfig.save();

			// Dispose closes the form and ends this instance, so each showing needs a new
			// CollaborationOptions.
			this.Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// Nothing is copied back, so MasterConfig keeps the values it had before the dialog
			// opened.
			this.Dispose();
		}
	}
}
