/*
 * A small dialog that takes a holding code and adds it to the portfolio passed in through
 * setEquity. The OK button and the Enter key both add the upper-cased code, save the portfolio
 * with a freshly loaded master config, and dispose the form. Cancel disposes the form without
 * changes. setEquity must run before the user commits, or the commit paths act on a null
 * portfolio.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for EquityForm.
	/// </summary>
	public class EquityForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button button2;
		private Portfolio portfolio;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EquityForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public void setEquity(ref Portfolio currentPortfolio)
		{
			portfolio = currentPortfolio;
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
			this.button1 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			base.SuspendLayout();
			//
			// button1
			//
			this.button1.Location = new System.Drawing.Point(120, 40);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 24);
			this.button1.TabIndex = 3;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// textBox1
			//
			this.textBox1.Location = new System.Drawing.Point(96, 8);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(112, 20);
			this.textBox1.TabIndex = 1;
			this.textBox1.Text = "";
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			//
			// button2
			//
			this.button2.Location = new System.Drawing.Point(120, 72);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(88, 24);
			this.button2.TabIndex = 4;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Code";
			//
			// EquityForm
			//
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			base.ClientSize = new System.Drawing.Size(216, 110);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.textBox1);
			base.Controls.Add(this.button1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.Name = "EquityForm";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Holding";
			base.ResumeLayout(false);
		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The text is upper-cased before it is added, so "bhp" is stored as "BHP".
			portfolio.addHolding(textBox1.Text.ToUpper());
			portfolio.save(new MasterConfig().load());
			base.Dispose();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			base.Dispose();
		}

		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter commits like the OK button.
			if (e.KeyChar == '\r')
			{
				// Repeats the OK path step for step, so a change to one commit path belongs in the
				// other too.
				portfolio.addHolding(textBox1.Text.ToUpper());
				portfolio.save(new MasterConfig().load());
				base.Dispose();
			}
		}
	}
}
