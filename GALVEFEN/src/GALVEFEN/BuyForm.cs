/*
 * Collects one purchase of an equity and writes it into the "Purchases" table behind a DataGrid,
 * either as a new row or by editing an existing one. One of the setDataGrid overloads must be
 * called before OK is pressed, since it supplies the grid, the row index (-1 for a new row), the
 * alerts grid, the equity name and the config that OK_Click reads. While the price, volume and
 * brokerage boxes change, the total is recomputed as price × volume + brokerage. On save, a
 * non-zero stop can add a "Close Less Than" alert row and rewrite the whole alerts table to
 * Alerts.xml.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class BuyForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		
		/// <summary>
		/// Its DataSource must be a DataSet holding a "Purchases" table, because both OK_Click and
		/// the edit overload of setDataGrid cast it that way.
		/// </summary>
		private System.Windows.Forms.DataGrid m_dataGrid;
		/// <summary>
		/// Its DataSource is cast straight to a DataTable when a stop alert is added.
		/// </summary>
		private System.Windows.Forms.DataGrid m_alertGrid;
		private String m_equity;
		private MasterConfig m_masterConfig;
		/// <summary>
		/// Index into the Purchases rows of the row being edited, or -1 when OK should append a new
		/// row.
		/// </summary>
		private int m_row;
		private System.Windows.Forms.TextBox purchasePrice;
		private System.Windows.Forms.TextBox stopPrice;
		private System.Windows.Forms.TextBox totalPrice;
		private System.Windows.Forms.TextBox volume;
		private System.Windows.Forms.Label purchaseDateLabel;
		private System.Windows.Forms.DateTimePicker purchaseDate;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox brokerage;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox purchaseType;
		private System.ComponentModel.Container components = null;

		public BuyForm()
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
			this.purchasePrice = new System.Windows.Forms.TextBox();
			this.stopPrice = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.volume = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.totalPrice = new System.Windows.Forms.TextBox();
			this.purchaseDateLabel = new System.Windows.Forms.Label();
			this.purchaseDate = new System.Windows.Forms.DateTimePicker();
			this.label5 = new System.Windows.Forms.Label();
			this.brokerage = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.purchaseType = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// purchasePrice
			// 
			this.purchasePrice.Location = new System.Drawing.Point(104, 56);
			this.purchasePrice.Name = "purchasePrice";
			this.purchasePrice.Size = new System.Drawing.Size(104, 20);
			this.purchasePrice.TabIndex = 12;
			this.purchasePrice.Text = "";
			this.purchasePrice.TextChanged += new System.EventHandler(this.purchasePrice_TextChanged);
			// 
			// stopPrice
			// 
			this.stopPrice.Location = new System.Drawing.Point(104, 80);
			this.stopPrice.Name = "stopPrice";
			this.stopPrice.Size = new System.Drawing.Size(104, 20);
			this.stopPrice.TabIndex = 13;
			this.stopPrice.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Purchase Price";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Stop Price";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(136, 184);
			this.button1.Name = "button1";
			this.button1.TabIndex = 16;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.OK_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(136, 216);
			this.button2.Name = "button2";
			this.button2.TabIndex = 17;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "Volume";
			// 
			// volume
			// 
			this.volume.Location = new System.Drawing.Point(104, 104);
			this.volume.Name = "volume";
			this.volume.Size = new System.Drawing.Size(104, 20);
			this.volume.TabIndex = 14;
			this.volume.Text = "";
			this.volume.TextChanged += new System.EventHandler(this.volume_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 9;
			this.label4.Text = "Total Price";
			// 
			// totalPrice
			// 
			this.totalPrice.Location = new System.Drawing.Point(104, 152);
			this.totalPrice.Name = "totalPrice";
			this.totalPrice.Size = new System.Drawing.Size(104, 20);
			this.totalPrice.TabIndex = 16;
			this.totalPrice.Text = "";
			// 
			// purchaseDateLabel
			// 
			this.purchaseDateLabel.Location = new System.Drawing.Point(16, 32);
			this.purchaseDateLabel.Name = "purchaseDateLabel";
			this.purchaseDateLabel.Size = new System.Drawing.Size(88, 16);
			this.purchaseDateLabel.TabIndex = 10;
			this.purchaseDateLabel.Text = "Purchase Date";
			// 
			// purchaseDate
			// 
			this.purchaseDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.purchaseDate.Location = new System.Drawing.Point(104, 32);
			this.purchaseDate.Name = "purchaseDate";
			this.purchaseDate.Size = new System.Drawing.Size(104, 20);
			this.purchaseDate.TabIndex = 11;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 128);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 29;
			this.label5.Text = "Brokerage";
			// 
			// brokerage
			// 
			this.brokerage.Location = new System.Drawing.Point(104, 128);
			this.brokerage.Name = "brokerage";
			this.brokerage.Size = new System.Drawing.Size(104, 20);
			this.brokerage.TabIndex = 15;
			this.brokerage.Text = "";
			this.brokerage.TextChanged += new System.EventHandler(this.brokerage_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 30;
			this.label6.Text = "Type";
			// 
			// purchaseType
			// 
			this.purchaseType.Items.AddRange(new object[] {
															  "New Purchase",
															  "Rights Issue",
															  "Installment"});
			this.purchaseType.Location = new System.Drawing.Point(104, 8);
			this.purchaseType.Name = "purchaseType";
			this.purchaseType.Size = new System.Drawing.Size(104, 21);
			this.purchaseType.TabIndex = 10;
			this.purchaseType.Text = "New Purchase";
			this.purchaseType.SelectedIndexChanged += new System.EventHandler(this.purchaseType_SelectedIndexChanged);
			// 
			// BuyForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(224, 248);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.purchaseType,
																		  this.label6,
																		  this.label5,
																		  this.brokerage,
																		  this.purchaseDate,
																		  this.purchaseDateLabel,
																		  this.label4,
																		  this.totalPrice,
																		  this.volume,
																		  this.stopPrice,
																		  this.purchasePrice,
																		  this.label3,
																		  this.button2,
																		  this.button1,
																		  this.label2,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "BuyForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Buy";
			this.Load += new System.EventHandler(this.BuyForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Any exception inside the body is told in a message box, and the dialog is disposed
		/// whether or not the row was written.
		/// </summary>
		private void OK_Click(object sender, System.EventArgs e)
		{
			try
			{
				//validate form
				if (!validateForm())
				{
					MessageBox.Show("The purchase information you have entered could not be read.\r\nPlease ensure all fields are filled in and\r\n monetary amounts do not contain any characters including $");
					// Returning inside the try skips the Dispose at the end, so the dialog stays
					// open and the user can correct the fields.
					return;
				}

				//create a purchase portfolio using the dataset containing the history for this equity.
				DataTable dataTable = ((DataSet)m_dataGrid.DataSource).Tables["Purchases"];
				DataRow row = null;
				if (m_row == -1)
				{
					row = dataTable.NewRow();
					// Added unbound: Mono's read-only DataGrid, bound to a list that grows from
					// empty, fails to move to the first row and from then on keeps its current row.
					object source = m_dataGrid.DataSource;
					m_dataGrid.SetDataBinding(null, "");
					dataTable.Rows.Add(row);
					m_dataGrid.SetDataBinding(source, "Purchases");
				}
				else
				{
					// In edit mode the row at m_row is overwritten in place.
					row = ((DataSet)m_dataGrid.DataSource).Tables["Purchases"].Rows[m_row];
				}
		
				//set appropriate row values
				row["Date"] = Convert.ToDateTime(purchaseDate.Value.ToShortDateString());
				row["Price"] = Convert.ToSingle(this.purchasePrice.Text);
				// ToUInt32 matches validateForm, which has already rejected negative or
				// non-integer volumes.
				row["Volume"] = Convert.ToUInt32(this.volume.Text);
				// The total is taken as shown in its box, so a hand-edited total is stored as
				// typed.
				row["Total Price"] = Convert.ToSingle(this.totalPrice.Text);
				row["Brokerage"] = Convert.ToSingle(this.brokerage.Text);

				// validateForm lets only the texts of the list through, so one of these cases sets
				// "Operation".
				switch(purchaseType.Text)
				{
					// Only "New Purchase" is renamed, to "Bought"; setDataGrid maps it back when a
					// row is edited.
					case("New Purchase"):
						row["Operation"] = "Bought";
						break;
					case("Rights Issue"):
						row["Operation"] = "Rights Issue";
						break;
					case("Installment"):
						row["Operation"] = "Installment";
						break;
				}

				// Every save, including an edit, clears the stopped-out flag.
				row["Stopped Out"] = false;
				if(stopPrice.Text == "")
				{
					row["Stop"] = 0;
				}
				else
				{
					// A blank stop was already turned into "0" by validateForm, so it arrives here
					// and stores 0.
					row["Stop"] = Convert.ToSingle(stopPrice.Text);
				}

				//Check whether to add alert for stop
				if((float)row["Stop"] != 0)
				{
					DialogResult result = MessageBox.Show("Would you like to create an alert for your stop price?","Create Alert", MessageBoxButtons.YesNo);
					if(result == DialogResult.Yes)
					{
						//create alert in alerts and alerts dataset				
						DataTable alertTable = (DataTable)(m_alertGrid.DataSource);
						DataRow alertRow = alertTable.NewRow();
						// The alert row compares the equity's Close with the stop, taken as a
						// fixed value, using "Less Than".
						alertRow["Equity"] = m_equity;
						alertRow["Left Attribute"] = "Close";
						alertRow["Left Value"] = "";
						alertRow["Operator"] = "Less Than";
						alertRow["Right Attribute"] = "Value";
						alertRow["Right Value"] = (float)row["Stop"];
						alertTable.Rows.Add(alertRow);
		
						//now write changed data
						try
						{
							DataSet outputSet = new DataSet("AlertSet");
							// Copy lets the table join this new DataSet even if it already belongs
							// to another one, which Tables.Add would refuse. The whole table, not
							// just the new row, overwrites the file.
							outputSet.Tables.Add(alertTable.Copy());
							outputSet.WriteXml(m_masterConfig.masterHome+"\\config\\Alerts.xml");
						}
						catch(Exception e2)
						{
							// A failed write is reported on its own, and the purchase row and the
							// in-memory alert row stay.
							MessageBox.Show("Could not save alerts : " + e2.Message+"\r\nContact "+TTBuildInfo.CYNENOR_SUPPORT_EMAIL);
						}
					}
				}
			}
			catch (Exception e3)
			{
				// Values already written to the row before the failure are kept.
				MessageBox.Show("Could not save the purchase : " + e3.Message);
			}
			//destroy form
			this.Dispose();
		}

		/// <summary>
		/// Edit mode fills the fields from the row at index row. Each Text assignment fires
		/// TextChanged, so the total is recomputed once brokerage is set. For price 2.5, volume
		/// 1000 and brokerage 20 the box ends at "2520", whatever total the row held.
		/// </summary>
		public void setDataGrid(DataGrid dataGrid, int row, DataGrid alertGrid, String equity, MasterConfig masterConfig)
		{
			m_dataGrid = dataGrid;
			m_row = row;
			m_alertGrid = alertGrid;
			m_equity = equity;
			m_masterConfig = masterConfig;

			//set values in edit boxes;
			DataRow dataRow = ((DataSet)dataGrid.DataSource).Tables["Purchases"].Rows[m_row];

			// An operation not listed here leaves the type box at "New Purchase".
			switch((string)dataRow["Operation"])
			{
				case("Bought"):
					purchaseType.Text = "New Purchase";
					break;
				case("Rights Issue"):
					purchaseType.Text = "Rights Issue";
					break;
				case("Installment"):
					purchaseType.Text = "Installment";
					break;
			}
			purchaseDate.Value = (DateTime)dataRow["Date"];
			purchasePrice.Text = Convert.ToString((float)dataRow["Price"]);
			volume.Text = Convert.ToString((int)dataRow["Volume"]);
			totalPrice.Text = Convert.ToString((float)dataRow["Total Price"]);
			brokerage.Text = Convert.ToString((float)dataRow["Brokerage"]);
			stopPrice.Text = Convert.ToString((float)dataRow["Stop"]);
		}


		/// <summary>
		/// New-purchase mode. An m_row of -1 makes OK_Click append a row, and the fields keep their
		/// designer defaults.
		/// </summary>
		public void setDataGrid(DataGrid dataGrid, DataGrid alertGrid, String equity, MasterConfig masterConfig)
		{
			//new buy dialog
			m_dataGrid = dataGrid;
			m_row = -1;
			m_alertGrid = alertGrid;
			m_equity = equity;
			m_masterConfig = masterConfig;
		}

		private void purchasePrice_TextChanged(object sender, System.EventArgs e)
		{
			volume_TextChanged(sender, e);
		}

		/// <summary>
		/// All three amount boxes share this handler. Nothing happens until both price and volume
		/// are filled, and an unreadable amount shows the message and leaves the total as it was.
		/// Volume is read as Int32 here, so a negative volume still gives a total, but validateForm
		/// rejects it on save.
		/// </summary>
		private void volume_TextChanged(object sender, System.EventArgs e)
		{
			if(this.purchasePrice.Text != "" && this.volume.Text != "")
			{
				try
				{
					Convert.ToSingle(this.purchasePrice.Text);
					Convert.ToInt32(this.volume.Text);
				}
				catch
				{
					MessageBox.Show("The purchase information you have entered could not be read.\r\nPlease ensure all fields are filled in and\r\n monetary amounts do not contain any characters including $");
					return;
				}

				// A blank brokerage counts as 0.
				float brokerage = 0;
				if(this.brokerage.Text != "")
				{
					try
					{
						brokerage = Convert.ToSingle(this.brokerage.Text);
					}
					catch
					{
						MessageBox.Show("The purchase information you have entered could not be read.\r\nPlease ensure all fields are filled in and\r\n monetary amounts do not contain any characters including $");
						return;
					}
				}

				float purchPrice = Convert.ToSingle(this.purchasePrice.Text);
				int vol = Convert.ToInt32(this.volume.Text);

				this.totalPrice.Text = Convert.ToString(purchPrice * vol + brokerage);
			}
		}

		/// <summary>
		/// Closes the dialog without touching any table.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}


		/// <summary>
		/// Every amount must parse, with volume as an unsigned integer, and the type must be one of
		/// the list's items. Blank stop and brokerage boxes are first set to "0", a side effect
		/// that shows in the saved row.
		/// </summary>
		private bool validateForm()
		{
			try
			{
				Convert.ToSingle(this.purchasePrice.Text);
				Convert.ToUInt32(this.volume.Text);
				Convert.ToSingle(this.totalPrice.Text);
				if(this.stopPrice.Text == "")
				{
					this.stopPrice.Text = "0";
				}
				Convert.ToSingle(this.stopPrice.Text);
				if(this.brokerage.Text == "")
				{
					this.brokerage.Text = "0";
				}
				Convert.ToSingle(this.brokerage.Text);
				// Only a type of the list can be saved as an operation.
				if(!this.purchaseType.Items.Contains(this.purchaseType.Text))
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		private void brokerage_TextChanged(object sender, System.EventArgs e)
		{
			volume_TextChanged(sender, e);
		}

		private void BuyForm_Load(object sender, System.EventArgs e)
		{
		
		}

		private void purchaseType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
	}
}
