/*
 * A dialog that edits user details held in a MasterConfig. setMasterConfig keeps a reference to
 * the object and fills the four text boxes from it. OK copies the boxes back into that same
 * object, saves it, then disposes the form. Cancel disposes without writing, so any typed changes
 * are dropped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Edits the user's first name, last name, e-mail address and country in MasterConfig; OK
	/// saves MasterConfig.xml. setMasterConfig must be called before the dialog is shown.
	/// </summary>
	public class UserDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox firstName;
		private System.Windows.Forms.TextBox lastName;
		private System.Windows.Forms.TextBox emailAddress;
		private System.Windows.Forms.TextBox country;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The object the dialog reads from and writes to; OK relies on it being set.
		/// </summary>
		private MasterConfig m_masterConfig;

		public UserDetails()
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
			this.firstName = new System.Windows.Forms.TextBox();
			this.lastName = new System.Windows.Forms.TextBox();
			this.emailAddress = new System.Windows.Forms.TextBox();
			this.country = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "First Name";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Last Name";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "E-mail Address";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 13;
			this.label4.Text = "Country";
			// 
			// firstName
			// 
			this.firstName.Location = new System.Drawing.Point(104, 16);
			this.firstName.Name = "firstName";
			this.firstName.Size = new System.Drawing.Size(160, 20);
			this.firstName.TabIndex = 0;
			this.firstName.Text = "";
			// 
			// lastName
			// 
			this.lastName.Location = new System.Drawing.Point(104, 40);
			this.lastName.Name = "lastName";
			this.lastName.Size = new System.Drawing.Size(160, 20);
			this.lastName.TabIndex = 1;
			this.lastName.Text = "";
			// 
			// emailAddress
			// 
			this.emailAddress.Location = new System.Drawing.Point(104, 64);
			this.emailAddress.Name = "emailAddress";
			this.emailAddress.Size = new System.Drawing.Size(160, 20);
			this.emailAddress.TabIndex = 2;
			this.emailAddress.Text = "";
			// 
			// country
			// 
			this.country.Location = new System.Drawing.Point(104, 88);
			this.country.Name = "country";
			this.country.Size = new System.Drawing.Size(160, 20);
			this.country.TabIndex = 3;
			this.country.Text = "";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(104, 128);
			this.OK.Name = "OK";
			this.OK.TabIndex = 4;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(189, 128);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 5;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// UserDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 166);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.firstName);
			this.Controls.Add(this.lastName);
			this.Controls.Add(this.emailAddress);
			this.Controls.Add(this.country);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UserDetails";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "User Details";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Copies the saved details into the text boxes and keeps the object so OK writes back to
		/// it.
		/// </summary>
		public void setMasterConfig(ref MasterConfig masterConfig)
		{
			m_masterConfig = masterConfig;

			firstName.Text = m_masterConfig.firstName;
			lastName.Text = m_masterConfig.lastName;
			emailAddress.Text = m_masterConfig.emailAddress;
			country.Text = m_masterConfig.country;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			// Copied as typed with no checks, so an empty box stores an empty string.
			m_masterConfig.firstName = firstName.Text;
			m_masterConfig.lastName = lastName.Text;
			m_masterConfig.emailAddress = emailAddress.Text;
			m_masterConfig.country = country.Text;
			// Saving comes before Dispose, so if save throws, the dialog is not closed by this
			// handler.
			m_masterConfig.save();

			this.Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// Nothing is written back, so the held object keeps its earlier values.
			this.Dispose();
		}
	}
}
