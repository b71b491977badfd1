using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// A collaboration post: a new one about one of the saved charts, or (viewOnly) one read from
	/// the group. Collaboration is switched off in Form1 and the server's client is a stand-in with
	/// nothing to send to, so the dialog only shows and closes.
	/// </summary>
	public class NewPost : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox chartCombo;
		private System.Windows.Forms.TextBox postTitle;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;
		private CollaborationClient m_client;
		private SavedCharts m_charts;

		public NewPost(bool viewOnly)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			chartCombo.Enabled = !viewOnly;
			postTitle.ReadOnly = viewOnly;
			Cancel.Visible = !viewOnly;
			this.Text = viewOnly ? "Post" : "New Post";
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
			this.chartCombo = new System.Windows.Forms.ComboBox();
			this.postTitle = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Chart";
			// 
			// chartCombo
			// 
			this.chartCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.chartCombo.Location = new System.Drawing.Point(72, 16);
			this.chartCombo.Name = "chartCombo";
			this.chartCombo.Size = new System.Drawing.Size(200, 21);
			this.chartCombo.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 11;
			this.label2.Text = "Title";
			// 
			// postTitle
			// 
			this.postTitle.Location = new System.Drawing.Point(72, 48);
			this.postTitle.Name = "postTitle";
			this.postTitle.Size = new System.Drawing.Size(200, 20);
			this.postTitle.TabIndex = 1;
			this.postTitle.Text = "";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(112, 88);
			this.OK.Name = "OK";
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(197, 88);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 3;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// NewPost
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 126);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chartCombo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.postTitle);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "NewPost";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "New Post";
			this.ResumeLayout(false);

		}
		#endregion

		public void setClient(CollaborationClient client)
		{
			m_client = client;
		}

		/// <summary>
		/// Lists the saved charts as "equity - name".
		/// </summary>
		public void setCharts(SavedCharts charts)
		{
			m_charts = charts;
			chartCombo.Items.Clear();
			for (int i = 0; i < m_charts.m_savedCharts.Length; i++)
				chartCombo.Items.Add(m_charts.m_savedCharts[i].equity + " - " + m_charts.m_savedCharts[i].name);
			if (chartCombo.Items.Count > 0)
				chartCombo.SelectedIndex = 0;
		}

		public void setPost(MelreVex.Post post)
		{
			chartCombo.Items.Clear();
			chartCombo.Items.Add(post.equity + " - " + post.date.ToShortDateString());
			chartCombo.SelectedIndex = 0;
			postTitle.Text = post.title;
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
	}
}
