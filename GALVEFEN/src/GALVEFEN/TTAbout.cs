/*
 * An about box whose three labels and title get their text from TTBuildInfo once the designer
 * layout has built the controls, so the shown name, build and address follow the constants rather
 * than designer text; OK closes the window by disposing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Shows the program's name, its build and the support address.
	/// </summary>
	public class TTAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label buildLabel;
		private System.Windows.Forms.Label supportLabel;
		private System.Windows.Forms.Button OK;
		private System.ComponentModel.Container components = null;

		public TTAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Runs after InitializeComponent, which creates the labels; getBuild turns the build
			// constant into text, so a build of 100 shows "Build 100".
			nameLabel.Text = TTBuildInfo.CYNENOR_NAME;
			buildLabel.Text = "Build " + TTBuildInfo.getBuild();
			supportLabel.Text = "Support: " + TTBuildInfo.CYNENOR_SUPPORT_EMAIL;
			this.Text = "About " + TTBuildInfo.CYNENOR_NAME;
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
			this.nameLabel = new System.Windows.Forms.Label();
			this.buildLabel = new System.Windows.Forms.Label();
			this.supportLabel = new System.Windows.Forms.Label();
			this.OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(8, 16);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(264, 24);
			this.nameLabel.TabIndex = 10;
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buildLabel
			// 
			this.buildLabel.Location = new System.Drawing.Point(8, 48);
			this.buildLabel.Name = "buildLabel";
			this.buildLabel.Size = new System.Drawing.Size(264, 16);
			this.buildLabel.TabIndex = 11;
			this.buildLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// supportLabel
			// 
			this.supportLabel.Location = new System.Drawing.Point(8, 72);
			this.supportLabel.Name = "supportLabel";
			this.supportLabel.Size = new System.Drawing.Size(264, 16);
			this.supportLabel.TabIndex = 12;
			this.supportLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(102, 104);
			this.OK.Name = "OK";
			this.OK.TabIndex = 0;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// TTAbout
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 138);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.buildLabel);
			this.Controls.Add(this.supportLabel);
			this.Controls.Add(this.OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TTAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion

		private void OK_Click(object sender, System.EventArgs e)
		{
			// OK is also the AcceptButton, so pressing Enter takes this same path.
			this.Dispose();
		}
	}
}
