/*
 * Collects a free-text journal entry shown beside a stock label and a date label. The labels,
 * entryText and dialogResult are public so code outside the form can set and read them directly.
 * The OK and Cancel handlers record the choice in dialogResult and only hide the form, so the form
 * and its typed text are still there afterwards.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class JournalEntry : System.Windows.Forms.Form
	{
		public System.Windows.Forms.Label stock;
		public System.Windows.Forms.Label date;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		public System.Windows.Forms.TextBox entryText;
		/// <summary>
		/// Separate from Form.DialogResult; it keeps its default, DialogResult.None, unless OK or
		/// Cancel is clicked.
		/// </summary>
		public System.Windows.Forms.DialogResult dialogResult;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public JournalEntry()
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
			this.stock = new System.Windows.Forms.Label();
			this.date = new System.Windows.Forms.Label();
			this.entryText = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// stock
			// 
			this.stock.Location = new System.Drawing.Point(8, 8);
			this.stock.Name = "stock";
			this.stock.Size = new System.Drawing.Size(176, 23);
			this.stock.TabIndex = 0;
			this.stock.Text = "label1";
			// 
			// date
			// 
			this.date.Location = new System.Drawing.Point(192, 8);
			this.date.Name = "date";
			this.date.Size = new System.Drawing.Size(160, 23);
			this.date.TabIndex = 1;
			this.date.Text = "label2";
			// 
			// entryText
			// 
			this.entryText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.entryText.Location = new System.Drawing.Point(8, 40);
			this.entryText.Multiline = true;
			this.entryText.Name = "entryText";
			this.entryText.Size = new System.Drawing.Size(520, 184);
			this.entryText.TabIndex = 2;
			this.entryText.Text = "entryText";
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(360, 232);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 3;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(448, 232);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// JournalEntry
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 270);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.entryText);
			this.Controls.Add(this.date);
			this.Controls.Add(this.stock);
			this.Name = "JournalEntry";
			this.Text = "JournalEntry";
			this.Load += new System.EventHandler(this.JournalEntry_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void JournalEntry_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Builds a new list of 22 measurement labels on every call, in the fixed order of the Add
		/// calls, from the three PreM labels through to Close Position.
		/// </summary>
		private ArrayList getMeasurements()
		{
			ArrayList temp = new ArrayList();
			
			temp.Add("PreM H");
			temp.Add("PreM L");
			temp.Add("PreM R");

			temp.Add("Open");
			temp.Add("Close");

			temp.Add("HOD");
			temp.Add("LOD");		
			temp.Add("ROD");

			temp.Add("Open H");
			temp.Add("Mid H");
			temp.Add("Close H");
			temp.Add("Open L");
			temp.Add("Mid L");
			temp.Add("Close L");

			temp.Add("AftM H");
			temp.Add("AftM L");		
			temp.Add("AftM R");

			temp.Add("Daily Vol");
			temp.Add("%AvgDV");

			temp.Add("#Tops");
			temp.Add("#Bottoms");

			temp.Add("Close Position");
		
			return temp;
		}

		/// <summary>
		/// Hiding leaves the form undisposed, so its fields stay readable.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			dialogResult = DialogResult.OK;
			Hide();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			dialogResult = DialogResult.Cancel;
			Hide();
		}
	}

}
