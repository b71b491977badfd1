/*
 * Prompt for a single name. OK, Enter in the text box and Cancel all hide the form rather than
 * close it, so the caller can read constituentName afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for NewConstituent.
	/// </summary>
	public class NewConstituent : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Public so the caller can read the entered name once the form hides; it is empty after
		/// Cancel.
		/// </summary>
		public System.Windows.Forms.TextBox constituentName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NewConstituent()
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
			this.Cancel = new System.Windows.Forms.Button();
			this.OK = new System.Windows.Forms.Button();
			this.constituentName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(147, 69);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 7;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(147, 37);
			this.OK.Name = "OK";
			this.OK.TabIndex = 6;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// constituentName
			// 
			this.constituentName.Location = new System.Drawing.Point(123, 5);
			this.constituentName.Name = "constituentName";
			this.constituentName.TabIndex = 5;
			this.constituentName.Text = "";
			this.constituentName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.constituentName_KeyPress);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(11, 5);
			this.label1.Name = "label1";
			this.label1.TabIndex = 4;
			this.label1.Text = "Name";
			// 
			// NewConstituent
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(234, 96);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.constituentName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "NewConstituent";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NewConstituent";
			this.Load += new System.EventHandler(this.NewConstituent_Load);
			this.ResumeLayout(false);

		}
		#endregion



		private void NewConstituent_Load(object sender, System.EventArgs e)
		{
		
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			this.Hide();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			// Clearing before hiding lets the caller treat an empty name as cancelled.
			constituentName.Text = "";
			this.Hide();
		}

		private void constituentName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter acts like OK and keeps the typed text.
			if (e.KeyChar == '\r')
			{
				Hide();
			}
		}

	}
}
