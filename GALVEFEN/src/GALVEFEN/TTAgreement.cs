using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Shows the licence agreement, read from config\Agreement.txt in the home folder (the file
	/// ships with the program).
	/// </summary>
	public class TTAgreement : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox agreementText;
		private System.Windows.Forms.Button OK;
		private System.ComponentModel.Container components = null;

		public TTAgreement()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// A missing or unreadable file leaves the text box saying so.
			try
			{
				StreamReader reader = new StreamReader(new MasterConfig().load().masterHome+"\\config\\Agreement.txt");
				agreementText.Text = reader.ReadToEnd();
				reader.Close();
			}
			catch (Exception)
			{
				agreementText.Text = "The agreement could not be read. Contact " + TTBuildInfo.CYNENOR_SUPPORT_EMAIL;
			}
			this.Text = TTBuildInfo.CYNENOR_NAME + " Agreement";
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
			this.agreementText = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// agreementText
			// 
			this.agreementText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.agreementText.Location = new System.Drawing.Point(8, 8);
			this.agreementText.Multiline = true;
			this.agreementText.Name = "agreementText";
			this.agreementText.ReadOnly = true;
			this.agreementText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.agreementText.Size = new System.Drawing.Size(464, 312);
			this.agreementText.TabIndex = 1;
			this.agreementText.Text = "";
			// 
			// OK
			// 
			this.OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.OK.Location = new System.Drawing.Point(397, 328);
			this.OK.Name = "OK";
			this.OK.TabIndex = 0;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// TTAgreement
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(480, 360);
			this.Controls.Add(this.agreementText);
			this.Controls.Add(this.OK);
			this.Name = "TTAgreement";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Agreement";
			this.ResumeLayout(false);

		}
		#endregion

		private void OK_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
	}
}
