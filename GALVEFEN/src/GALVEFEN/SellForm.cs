using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Dialog that adds a sale row to the "Purchases" table, or edits an existing one. A sale is
	/// stored with Operation "Sold" and a negative Volume, so the running totals count it off the
	/// holding. One of the setDataGrid overloads must be called before the dialog is shown.
	/// </summary>
	public class SellForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label sellDateLabel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DateTimePicker sellDate;
		private System.Windows.Forms.TextBox sellPrice;
		private System.Windows.Forms.TextBox volume;
		private System.Windows.Forms.TextBox brokerage;
		private System.Windows.Forms.TextBox totalPrice;
		private System.Windows.Forms.Label warningLabel;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.ComponentModel.Container components = null;

		private System.Windows.Forms.DataGrid m_dataGrid;
		private int m_row;

		public SellForm()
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
			this.sellDateLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.sellDate = new System.Windows.Forms.DateTimePicker();
			this.sellPrice = new System.Windows.Forms.TextBox();
			this.volume = new System.Windows.Forms.TextBox();
			this.brokerage = new System.Windows.Forms.TextBox();
			this.totalPrice = new System.Windows.Forms.TextBox();
			this.warningLabel = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// sellDateLabel
			// 
			this.sellDateLabel.Location = new System.Drawing.Point(16, 8);
			this.sellDateLabel.Name = "sellDateLabel";
			this.sellDateLabel.Size = new System.Drawing.Size(88, 16);
			this.sellDateLabel.TabIndex = 20;
			this.sellDateLabel.Text = "Sale Date";
			// 
			// sellDate
			// 
			this.sellDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.sellDate.Location = new System.Drawing.Point(104, 8);
			this.sellDate.Name = "sellDate";
			this.sellDate.Size = new System.Drawing.Size(104, 20);
			this.sellDate.TabIndex = 10;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 21;
			this.label1.Text = "Sale Price";
			// 
			// sellPrice
			// 
			this.sellPrice.Location = new System.Drawing.Point(104, 32);
			this.sellPrice.Name = "sellPrice";
			this.sellPrice.Size = new System.Drawing.Size(104, 20);
			this.sellPrice.TabIndex = 11;
			this.sellPrice.Text = "";
			this.sellPrice.TextChanged += new System.EventHandler(this.volume_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 22;
			this.label3.Text = "Volume";
			// 
			// volume
			// 
			this.volume.Location = new System.Drawing.Point(104, 56);
			this.volume.Name = "volume";
			this.volume.Size = new System.Drawing.Size(104, 20);
			this.volume.TabIndex = 12;
			this.volume.Text = "";
			this.volume.TextChanged += new System.EventHandler(this.volume_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 23;
			this.label5.Text = "Brokerage";
			// 
			// brokerage
			// 
			this.brokerage.Location = new System.Drawing.Point(104, 80);
			this.brokerage.Name = "brokerage";
			this.brokerage.Size = new System.Drawing.Size(104, 20);
			this.brokerage.TabIndex = 13;
			this.brokerage.Text = "";
			this.brokerage.TextChanged += new System.EventHandler(this.volume_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 104);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 24;
			this.label4.Text = "Total Price";
			// 
			// totalPrice
			// 
			this.totalPrice.Location = new System.Drawing.Point(104, 104);
			this.totalPrice.Name = "totalPrice";
			this.totalPrice.Size = new System.Drawing.Size(104, 20);
			this.totalPrice.TabIndex = 14;
			this.totalPrice.Text = "";
			// 
			// warningLabel
			// 
			this.warningLabel.ForeColor = System.Drawing.Color.Red;
			this.warningLabel.Location = new System.Drawing.Point(16, 128);
			this.warningLabel.Name = "warningLabel";
			this.warningLabel.Size = new System.Drawing.Size(192, 40);
			this.warningLabel.TabIndex = 25;
			this.warningLabel.Text = "";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(136, 176);
			this.button1.Name = "button1";
			this.button1.TabIndex = 15;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.OK_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(136, 208);
			this.button2.Name = "button2";
			this.button2.TabIndex = 16;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// SellForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(224, 240);
			this.Controls.Add(this.sellDateLabel);
			this.Controls.Add(this.sellDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.sellPrice);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.volume);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.brokerage);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.totalPrice);
			this.Controls.Add(this.warningLabel);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.button2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SellForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sell";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// New-sale mode. A row index of -1 tells OK_Click to append a new row.
		/// </summary>
		public void setDataGrid(DataGrid dataGrid)
		{
			m_dataGrid = dataGrid;
			m_row = -1;
		}

		/// <summary>
		/// Edit mode. The row index must be a "Sold" row of the "Purchases" table; its fields are
		/// loaded here, with the stored negative volume shown as a positive number.
		/// </summary>
		public void setDataGrid(DataGrid dataGrid, int row)
		{
			m_dataGrid = dataGrid;
			m_row = row;

			DataRow dataRow = ((DataSet)dataGrid.DataSource).Tables["Purchases"].Rows[m_row];
			sellDate.Value = (DateTime)dataRow["Date"];
			sellPrice.Text = Convert.ToString((float)dataRow["Price"]);
			volume.Text = Convert.ToString(-(int)dataRow["Volume"]);
			brokerage.Text = Convert.ToString((float)dataRow["Brokerage"]);
			totalPrice.Text = Convert.ToString((float)dataRow["Total Price"]);
		}

		/// <summary>
		/// Refuses a sale of more units than are held: the refusal is shown under the fields and
		/// the dialog stays open. Any other exception is swallowed (BuyForm tells it in a message
		/// box), and the dialog is disposed.
		/// </summary>
		private void OK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!validateForm())
				{
					MessageBox.Show("The sale information you have entered could not be read.\r\nPlease ensure all fields are filled in and\r\n monetary amounts do not contain any characters including $");
					return;
				}

				DataTable dataTable = ((DataSet)m_dataGrid.DataSource).Tables["Purchases"];
				DateTime date = Convert.ToDateTime(sellDate.Value.ToShortDateString());
				int vol = Convert.ToInt32(this.volume.Text);
				int held = unitsHeld(dataTable, date);
				if (vol > held)
				{
					warningLabel.Text = "You hold only " + held + " units to sell on " + date.ToShortDateString() + ", please adjust volume";
					return;
				}

				DataRow row = null;
				if (m_row == -1)
				{
					row = dataTable.NewRow();
				}
				else
				{
					row = dataTable.Rows[m_row];
				}
				row["Operation"] = "Sold";
				row["Date"] = date;
				row["Price"] = Convert.ToSingle(this.sellPrice.Text);
				row["Volume"] = -vol;
				row["Total Price"] = Convert.ToSingle(this.totalPrice.Text);
				row["Brokerage"] = Convert.ToSingle(this.brokerage.Text);
				row["Stop"] = 0;
				row["Stopped Out"] = false;
				// A new row is added only once it is filled in, so a failed conversion leaves no
				// partly filled row behind.
				if (m_row == -1)
					dataTable.Rows.Add(row);
			}
			catch (Exception)
			{
			}
			this.Dispose();
		}

		/// <summary>
		/// Units that can be sold on the date: the holding on that day, less any later sales that
		/// need it, so no later running total goes below zero. Sales are stored with negative
		/// volumes, so the running total is the sum of the volumes. The row being edited is left
		/// out.
		/// </summary>
		private int unitsHeld(DataTable dataTable, DateTime date)
		{
			DataRow editedRow = (m_row == -1) ? null : dataTable.Rows[m_row];
			DataRow[] rows = dataTable.Select("", "Date");
			int total = 0;
			int available = 0;
			bool after = false;
			for (int i = 0; i < rows.Length; i++)
			{
				if (rows[i] == editedRow || rows[i]["Volume"] == DBNull.Value || rows[i]["Date"] == DBNull.Value)
					continue;
				if (!after && (DateTime)rows[i]["Date"] > date)
				{
					available = total;
					after = true;
				}
				total += Convert.ToInt32(rows[i]["Volume"]);
				if (after && total < available)
					available = total;
			}
			return after ? available : total;
		}

		/// <summary>
		/// Keeps the total (the sale proceeds: price times volume less brokerage) up to date once
		/// both price and volume can be read. For example, price 4.00, volume 50 and brokerage 20
		/// give 180.
		/// </summary>
		private void volume_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				float price = Convert.ToSingle(this.sellPrice.Text);
				int vol = Convert.ToInt32(this.volume.Text);
				float brok = (this.brokerage.Text == "") ? 0 : Convert.ToSingle(this.brokerage.Text);
				this.totalPrice.Text = Convert.ToString(price * vol - brok);
			}
			catch
			{
				// Incomplete input: the total waits until the fields can be read.
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		/// <summary>
		/// Fills an empty brokerage box with "0". Volume must parse as an unsigned value, so a
		/// negative volume fails here.
		/// </summary>
		private bool validateForm()
		{
			try
			{
				Convert.ToSingle(this.sellPrice.Text);
				Convert.ToUInt32(this.volume.Text);
				Convert.ToSingle(this.totalPrice.Text);
				if(this.brokerage.Text == "")
				{
					this.brokerage.Text = "0";
				}
				Convert.ToSingle(this.brokerage.Text);
			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}
