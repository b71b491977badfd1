using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Asks for a sector's name and its index code. The caller fills and reads sectorName and
	/// sectorIndex itself; Cancel empties sectorName, which the caller takes as "no change".
	/// </summary>
	public class SectorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox sectorName;
		public System.Windows.Forms.TextBox sectorIndex;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;

		public SectorForm()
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
			this.sectorName = new System.Windows.Forms.TextBox();
			this.sectorIndex = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Sector";
			// 
			// sectorName
			// 
			this.sectorName.Location = new System.Drawing.Point(88, 16);
			this.sectorName.Name = "sectorName";
			this.sectorName.Size = new System.Drawing.Size(160, 20);
			this.sectorName.TabIndex = 0;
			this.sectorName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Index Code";
			// 
			// sectorIndex
			// 
			this.sectorIndex.Location = new System.Drawing.Point(88, 40);
			this.sectorIndex.Name = "sectorIndex";
			this.sectorIndex.Size = new System.Drawing.Size(160, 20);
			this.sectorIndex.TabIndex = 1;
			this.sectorIndex.Text = "";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(88, 80);
			this.OK.Name = "OK";
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(173, 80);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 3;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// SectorForm
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(264, 118);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.sectorName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.sectorIndex);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SectorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sector";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SectorForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		// The form is only closed, not disposed, because the caller reads the text boxes after
		// ShowDialog returns and disposes the form itself.
		private void OK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Closing any way but OK empties the name, so the caller adds or changes nothing.
		/// </summary>
		private void SectorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK)
				sectorName.Text = "";
		}
	}
}
