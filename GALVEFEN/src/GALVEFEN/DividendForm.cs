/*
 * A dialog that edits one row of the "Dividends" table in a DataSet that is bound to a DataGrid.
 * setDataGrid must be called before the dialog is shown: it stores the grid and the row index,
 * adds any missing optional columns, and, when the index is not -1, copies the row's values into
 * the date picker, text boxes and checkbox. OK_Click calls validateForm, which cleans up and
 * checks the text, then writes every field into the existing row or a newly added one and closes
 * the form. Cancel closes the form without touching the table.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Dialog for entering or editing a dividend row.
	/// </summary>
	public class DividendForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.DateTimePicker dividendDate;
		private System.Windows.Forms.TextBox dividendAmount;
		/// <summary>
		/// Starts disabled in InitializeComponent and is enabled only while Reinvested is checked,
		/// through Reinvested_CheckedChanged.
		/// </summary>
		private System.Windows.Forms.TextBox IssuePrice;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox Reinvested;
		/// <summary>
		/// Starts disabled like IssuePrice and must hold a whole number, because validateForm and
		/// OK_Click parse it with Convert.ToInt32.
		/// </summary>
		private System.Windows.Forms.TextBox NumberIssued;
		/// <summary>
		/// Its DataSource is cast to a DataSet holding a "Dividends" table in both setDataGrid and
		/// OK_Click, so any other source makes those casts throw.
		/// </summary>
		private System.Windows.Forms.DataGrid m_dataGrid;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox frankedAmount;
		private System.Windows.Forms.TextBox taxWithheld;
		private System.Windows.Forms.TextBox unfrankedAmount;
		private System.Windows.Forms.TextBox foreignTaxCredit;
		private System.Windows.Forms.TextBox propertyTaxFree;
		private System.Windows.Forms.TextBox propertyTaxDeferred;
		private System.Windows.Forms.TextBox imputedCredit;
		private System.Windows.Forms.TextBox propertyTaxable;
		private System.Windows.Forms.TabControl tab1;
		private System.Windows.Forms.TextBox foreignIncome;
		/// <summary>
		/// Index into the Dividends rows, or -1 when OK should append a new row; set by setDataGrid
		/// and read by OK_Click.
		/// </summary>
		private int m_row;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DividendForm()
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
			// OK_Click and Cancel_Click both close the dialog by calling Dispose(), which arrives
			// here with disposing true.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dividendDate = new System.Windows.Forms.DateTimePicker();
			this.Cancel = new System.Windows.Forms.Button();
			this.OK = new System.Windows.Forms.Button();
			this.dividendAmount = new System.Windows.Forms.TextBox();
			this.Reinvested = new System.Windows.Forms.CheckBox();
			this.IssuePrice = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.NumberIssued = new System.Windows.Forms.TextBox();
			this.tab1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.taxWithheld = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.imputedCredit = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.unfrankedAmount = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.frankedAmount = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.foreignTaxCredit = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.foreignIncome = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.propertyTaxable = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.propertyTaxFree = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.propertyTaxDeferred = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.tab1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Dividend Date";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Dividend Amount";
			// 
			// dividendDate
			// 
			this.dividendDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dividendDate.Location = new System.Drawing.Point(128, 8);
			this.dividendDate.Name = "dividendDate";
			this.dividendDate.Size = new System.Drawing.Size(88, 20);
			this.dividendDate.TabIndex = 1;
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(160, 328);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 9;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(160, 296);
			this.OK.Name = "OK";
			this.OK.TabIndex = 8;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// dividendAmount
			// 
			this.dividendAmount.Location = new System.Drawing.Point(128, 32);
			this.dividendAmount.Name = "dividendAmount";
			this.dividendAmount.Size = new System.Drawing.Size(88, 20);
			this.dividendAmount.TabIndex = 2;
			this.dividendAmount.Text = "";
			// 
			// Reinvested
			// 
			this.Reinvested.Location = new System.Drawing.Point(40, 216);
			this.Reinvested.Name = "Reinvested";
			this.Reinvested.TabIndex = 4;
			this.Reinvested.Text = "Reinvested";
			this.Reinvested.CheckedChanged += new System.EventHandler(this.Reinvested_CheckedChanged);
			// 
			// IssuePrice
			// 
			this.IssuePrice.Enabled = false;
			this.IssuePrice.Location = new System.Drawing.Point(152, 240);
			this.IssuePrice.Name = "IssuePrice";
			this.IssuePrice.Size = new System.Drawing.Size(88, 20);
			this.IssuePrice.TabIndex = 5;
			this.IssuePrice.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(40, 240);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 22;
			this.label4.Text = "Issue Price";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(40, 264);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 16);
			this.label5.TabIndex = 24;
			this.label5.Text = "Number Issued";
			// 
			// NumberIssued
			// 
			this.NumberIssued.Enabled = false;
			this.NumberIssued.Location = new System.Drawing.Point(152, 264);
			this.NumberIssued.Name = "NumberIssued";
			this.NumberIssued.Size = new System.Drawing.Size(88, 20);
			this.NumberIssued.TabIndex = 7;
			this.NumberIssued.Text = "";
			// 
			// tab1
			// 
			this.tab1.Controls.Add(this.tabPage1);
			this.tab1.Controls.Add(this.tabPage2);
			this.tab1.Controls.Add(this.tabPage3);
			this.tab1.Location = new System.Drawing.Point(8, 64);
			this.tab1.Name = "tab1";
			this.tab1.SelectedIndex = 0;
			this.tab1.Size = new System.Drawing.Size(240, 144);
			this.tab1.TabIndex = 31;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.taxWithheld);
			this.tabPage1.Controls.Add(this.label8);
			this.tabPage1.Controls.Add(this.imputedCredit);
			this.tabPage1.Controls.Add(this.label7);
			this.tabPage1.Controls.Add(this.unfrankedAmount);
			this.tabPage1.Controls.Add(this.label6);
			this.tabPage1.Controls.Add(this.frankedAmount);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(232, 118);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Australia";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.foreignIncome);
			this.tabPage2.Controls.Add(this.label10);
			this.tabPage2.Controls.Add(this.foreignTaxCredit);
			this.tabPage2.Controls.Add(this.label9);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(232, 118);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "International";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.propertyTaxDeferred);
			this.tabPage3.Controls.Add(this.label13);
			this.tabPage3.Controls.Add(this.propertyTaxFree);
			this.tabPage3.Controls.Add(this.label12);
			this.tabPage3.Controls.Add(this.propertyTaxable);
			this.tabPage3.Controls.Add(this.label11);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(232, 118);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "Property Trust";
			// 
			// taxWithheld
			// 
			this.taxWithheld.Location = new System.Drawing.Point(128, 88);
			this.taxWithheld.Name = "taxWithheld";
			this.taxWithheld.Size = new System.Drawing.Size(88, 20);
			this.taxWithheld.TabIndex = 38;
			this.taxWithheld.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 88);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 37;
			this.label8.Text = "Tax Withheld";
			// 
			// imputedCredit
			// 
			this.imputedCredit.Location = new System.Drawing.Point(128, 64);
			this.imputedCredit.Name = "imputedCredit";
			this.imputedCredit.Size = new System.Drawing.Size(88, 20);
			this.imputedCredit.TabIndex = 36;
			this.imputedCredit.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 64);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(112, 16);
			this.label7.TabIndex = 35;
			this.label7.Text = "Imputed Credit";
			// 
			// unfrankedAmount
			// 
			this.unfrankedAmount.Location = new System.Drawing.Point(128, 40);
			this.unfrankedAmount.Name = "unfrankedAmount";
			this.unfrankedAmount.Size = new System.Drawing.Size(88, 20);
			this.unfrankedAmount.TabIndex = 34;
			this.unfrankedAmount.Text = "";
			this.unfrankedAmount.TextChanged += new System.EventHandler(this.unfrankedAmount_TextChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(112, 16);
			this.label6.TabIndex = 33;
			this.label6.Text = "Unfranked Amount";
			// 
			// frankedAmount
			// 
			this.frankedAmount.Location = new System.Drawing.Point(128, 16);
			this.frankedAmount.Name = "frankedAmount";
			this.frankedAmount.Size = new System.Drawing.Size(88, 20);
			this.frankedAmount.TabIndex = 32;
			this.frankedAmount.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 31;
			this.label3.Text = "Franked Amount";
			// 
			// foreignTaxCredit
			// 
			this.foreignTaxCredit.Location = new System.Drawing.Point(128, 40);
			this.foreignTaxCredit.Name = "foreignTaxCredit";
			this.foreignTaxCredit.Size = new System.Drawing.Size(88, 20);
			this.foreignTaxCredit.TabIndex = 34;
			this.foreignTaxCredit.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 40);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(112, 16);
			this.label9.TabIndex = 33;
			this.label9.Text = "Tax Credit";
			// 
			// foreignIncome
			// 
			this.foreignIncome.Location = new System.Drawing.Point(128, 16);
			this.foreignIncome.Name = "foreignIncome";
			this.foreignIncome.Size = new System.Drawing.Size(88, 20);
			this.foreignIncome.TabIndex = 36;
			this.foreignIncome.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(112, 16);
			this.label10.TabIndex = 35;
			this.label10.Text = "Income";
			// 
			// propertyTaxable
			// 
			this.propertyTaxable.Location = new System.Drawing.Point(128, 16);
			this.propertyTaxable.Name = "propertyTaxable";
			this.propertyTaxable.Size = new System.Drawing.Size(88, 20);
			this.propertyTaxable.TabIndex = 34;
			this.propertyTaxable.Text = "";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(112, 16);
			this.label11.TabIndex = 33;
			this.label11.Text = "Taxable";
			// 
			// propertyTaxFree
			// 
			this.propertyTaxFree.Location = new System.Drawing.Point(128, 40);
			this.propertyTaxFree.Name = "propertyTaxFree";
			this.propertyTaxFree.Size = new System.Drawing.Size(88, 20);
			this.propertyTaxFree.TabIndex = 36;
			this.propertyTaxFree.Text = "";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 40);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(112, 16);
			this.label12.TabIndex = 35;
			this.label12.Text = "Tax Free";
			// 
			// propertyTaxDeferred
			// 
			this.propertyTaxDeferred.Location = new System.Drawing.Point(128, 64);
			this.propertyTaxDeferred.Name = "propertyTaxDeferred";
			this.propertyTaxDeferred.Size = new System.Drawing.Size(88, 20);
			this.propertyTaxDeferred.TabIndex = 38;
			this.propertyTaxDeferred.Text = "";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 64);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(112, 16);
			this.label13.TabIndex = 37;
			this.label13.Text = "Tax Deferred";
			// 
			// DividendForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(266, 360);
			this.Controls.Add(this.tab1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.NumberIssued);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.IssuePrice);
			this.Controls.Add(this.Reinvested);
			this.Controls.Add(this.dividendAmount);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.dividendDate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "DividendForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Dividend";
			this.tab1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Requires a DataSet source whose Dividends table already has Date, Dividend and Franking
		/// columns; the optional columns below are added on demand.
		/// </summary>
		public void setDataGrid(System.Windows.Forms.DataGrid dataGrid, int rowNumber)
		{
			m_dataGrid  = dataGrid;
			m_row       = rowNumber;
			System.Data.DataTable dividendTable = 
				((System.Data.DataSet)m_dataGrid.DataSource).Tables["Dividends"];
			// Each Contains check is needed because Columns.Add throws on a duplicate name, so
			// calling this method again does no harm. A newly added column is DBNull in existing
			// rows, which is why the loads below test for DBNull.
			if (!dividendTable.Columns.Contains("Reinvested"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("Reinvested", 
				System.Type.GetType("System.Boolean")));
			}
			if (!dividendTable.Columns.Contains("IssuePrice"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("IssuePrice", 
					System.Type.GetType("System.Single")));
			}
			if (!dividendTable.Columns.Contains("NumberIssued"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("NumberIssued", 
					System.Type.GetType("System.Int32")));
			}

			if (!dividendTable.Columns.Contains("Unfranked"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("Unfranked", 
					System.Type.GetType("System.Single")));
			}
			if (!dividendTable.Columns.Contains("ImputedCredit"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("ImputedCredit", 
					System.Type.GetType("System.Single")));
			}
			if (!dividendTable.Columns.Contains("TaxWithheld"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("TaxWithheld", 
					System.Type.GetType("System.Single")));
			}
			
			if (!dividendTable.Columns.Contains("ForeignIncome"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("ForeignIncome", 
					System.Type.GetType("System.Single")));
			}
			if (!dividendTable.Columns.Contains("ForeignTaxCredit"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("ForeignTaxCredit", 
					System.Type.GetType("System.Single")));
			}
			
			if (!dividendTable.Columns.Contains("PropertyTaxable"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("PropertyTaxable", 
					System.Type.GetType("System.Single")));
			}
			if (!dividendTable.Columns.Contains("PropertyTaxFree"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("PropertyTaxFree", 
					System.Type.GetType("System.Single")));
			}
			if (!dividendTable.Columns.Contains("PropertyTaxDeferred"))
			{
				dividendTable.Columns.Add(new System.Data.DataColumn("PropertyTaxDeferred", 
					System.Type.GetType("System.Single")));
			}

			// Get the dividend row to load from the dataGrid.
			if (rowNumber != -1)
			{
				// Each column is cast straight to float, int or bool, so a column stored as
				// another type, such as Double, throws InvalidCastException here.
				System.Data.DataRow dividendRow = 
					((System.Data.DataSet)dataGrid.DataSource).Tables["Dividends"].Rows[m_row];
				// Date is read without a DBNull check, so an edited row must already have a date.
				dividendDate.Value     = (System.DateTime)dividendRow["Date"];
				if (dividendRow["Dividend"] != System.DBNull.Value)
				{
					dividendAmount.Text = System.Convert.ToString((float)dividendRow["Dividend"]);
				}
				if (dividendRow["Franking"] != System.DBNull.Value)
				{
					frankedAmount.Text  = System.Convert.ToString((float)dividendRow["Franking"]);
				}
				if (dividendRow["Unfranked"] != System.DBNull.Value)
				{
					unfrankedAmount.Text  = System.Convert.ToString((float)dividendRow["Unfranked"]);
				}
				if (dividendRow["ImputedCredit"] != System.DBNull.Value)
				{
					imputedCredit.Text  = System.Convert.ToString((float)dividendRow["ImputedCredit"]);
				}
				if (dividendRow["TaxWithheld"] != System.DBNull.Value)
				{
					taxWithheld.Text  = System.Convert.ToString((float)dividendRow["TaxWithheld"]);
				}

				if (dividendRow["ForeignIncome"] != System.DBNull.Value)
				{
					foreignIncome.Text  = System.Convert.ToString((float)dividendRow["ForeignIncome"]);
				}

				if (dividendRow["ForeignTaxCredit"] != System.DBNull.Value)
				{
					foreignTaxCredit.Text = 
						System.Convert.ToString((float)dividendRow["ForeignTaxCredit"]);
				}

				if (dividendRow["PropertyTaxable"] != System.DBNull.Value)
				{
					propertyTaxable.Text = 
						System.Convert.ToString((float)dividendRow["PropertyTaxable"]);
				}

				if (dividendRow["PropertyTaxFree"] != System.DBNull.Value)
				{
					propertyTaxFree.Text = 
						System.Convert.ToString((float)dividendRow["PropertyTaxFree"]);
				}

				if (dividendRow["PropertyTaxDeferred"] != System.DBNull.Value)
				{
					propertyTaxDeferred.Text = 
						System.Convert.ToString((float)dividendRow["PropertyTaxDeferred"]);
				}

				// Reset first so that a DBNull Reinvested leaves the box unchecked. Setting it to
				// true fires Reinvested_CheckedChanged, which enables the issue boxes.
				Reinvested.Checked = false;
				if (dividendRow["Reinvested"] != System.DBNull.Value)
				{
					Reinvested.Checked = (bool)dividendRow["Reinvested"];
				}

				// Issue values load only for reinvested rows; otherwise the zeros that OK_Click
				// stores stay out of the disabled boxes.
				if (Reinvested.Checked)
				{
					if (dividendRow["IssuePrice"]   != System.DBNull.Value)
					{
						IssuePrice.Text     = System.Convert.ToString((float)dividendRow["IssuePrice"]);
					}
					if (dividendRow["NumberIssued"]  != System.DBNull.Value)
					{
						NumberIssued.Text = 
							System.Convert.ToString((int)dividendRow["NumberIssued"]);
					}
				}
			}
		}
		
		private void OK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// validateForm also rewrites the boxes by stripping symbols and filling blanks
				// with "0", so the conversions below see the same text it checked.
				if (validateForm() == false)
				{
					MessageBox.Show("The dividend information you have entered could not be read.\r\n" +
						"Please ensure all fields are filled in and\r\n " +
						"monetary amounts do not contain any characters including $");
					return;
				}

				System.Data.DataTable dividendTable = 
					((System.Data.DataSet)m_dataGrid.DataSource).Tables["Dividends"];
				// Only these three columns are ensured here. The other optional columns written
				// below depend on setDataGrid having added them, and a missing one makes the
				// assignment throw into the catch.
				if (!dividendTable.Columns.Contains("Reinvested"))
				{
					dividendTable.Columns.Add(new System.Data.DataColumn("Reinvested", 
						System.Type.GetType("System.Boolean")));
				}
				if (!dividendTable.Columns.Contains("IssuePrice"))
				{
					dividendTable.Columns.Add(new System.Data.DataColumn("IssuePrice", 
						System.Type.GetType("System.Single")));
				}
				if (!dividendTable.Columns.Contains("NumberIssued"))
				{
					dividendTable.Columns.Add(new System.Data.DataColumn("NumberIssued", 
						System.Type.GetType("System.Int32")));
				}
		
                System.Data.DataRow dividendRow;

                // A row index other than -1 edits that row in place; -1 builds a new row and
                // appends it.
                if (m_row != -1)
                {
                    dividendRow = dividendTable.Rows[m_row];
                }
                else
                {
                    dividendRow = dividendTable.NewRow();
                    // Added unbound: Mono's read-only DataGrid, bound to a list that grows from
                    // empty, fails to move to the first row and from then on keeps its current row.
                    object source = m_dataGrid.DataSource;
                    m_dataGrid.SetDataBinding(null, "");
                    dividendTable.Rows.Add(dividendRow);
                    m_dataGrid.SetDataBinding(source, "Dividends");
                }

                // The round trip through ToShortDateString drops the time of day, so a picker
                // value of 14:30 on some day is stored as midnight of that same day.
                dividendRow["Date"]                 = Convert.ToDateTime(dividendDate.Value.ToShortDateString());
                dividendRow["Dividend"]             = Convert.ToSingle(dividendAmount.Text);
                dividendRow["Franking"]             = Convert.ToSingle(frankedAmount.Text);
                dividendRow["Reinvested"]           = Reinvested.Checked;
                dividendRow["Unfranked"]            = Convert.ToSingle(unfrankedAmount.Text);
                dividendRow["ImputedCredit"]        = Convert.ToSingle(imputedCredit.Text);
                dividendRow["TaxWithheld"]          = Convert.ToSingle(taxWithheld.Text);
                dividendRow["ForeignIncome"]        = Convert.ToSingle(foreignIncome.Text);
                dividendRow["ForeignTaxCredit"]     = Convert.ToSingle(foreignTaxCredit.Text);
                dividendRow["PropertyTaxable"]      = Convert.ToSingle(propertyTaxable.Text);
                dividendRow["PropertyTaxFree"]      = Convert.ToSingle(propertyTaxFree.Text);
                dividendRow["PropertyTaxDeferred"]  = Convert.ToSingle(propertyTaxDeferred.Text);

                // A non-reinvested row gets 0 rather than DBNull, so later reads of these columns
                // see a number.
                if (Reinvested.Checked)
                {
                    dividendRow["IssuePrice"]   = Convert.ToSingle(IssuePrice.Text);
                    dividendRow["NumberIssued"] = Convert.ToInt32(NumberIssued.Text);
                }
                else
                {
                    dividendRow["IssuePrice"]   = 0;
                    dividendRow["NumberIssued"] = 0;
                }
			}
			catch (Exception e3)
			{
				// Any parse, cast or missing-column error lands here. The fields assigned before
				// the error keep their new values.
				MessageBox.Show("Could not save the dividend : " + e3.Message);
			}
			// Dispose runs whether or not the row was written, so a failure while writing is told
			// and leaves the dialog closed and the row possibly half filled.
			Dispose();
		}

		/// <summary>
		/// Returns false as soon as any Convert call throws; the parsed results are discarded, and
		/// only the exception matters. "$" is stripped only from the amount and "%" only from the
		/// franked box, so "$12.50" becomes "12.50", while "$5" in the unfranked box fails. An
		/// empty box becomes "0", but text made only of spaces is not empty and fails the parse.
		/// </summary>
		private bool validateForm()
		{
			try
			{
				dividendAmount.Text  = dividendAmount.Text.Replace("$", "");
				frankedAmount.Text   = frankedAmount.Text.Replace("%", "");
				
				if (dividendAmount.Text != "")
				    System.Convert.ToSingle(dividendAmount.Text);
				else dividendAmount.Text = "0";

                if (frankedAmount.Text != "")
                    System.Convert.ToSingle(frankedAmount.Text);
                else frankedAmount.Text = "0";

                if (unfrankedAmount.Text != "")
                    System.Convert.ToSingle(unfrankedAmount.Text);
                else unfrankedAmount.Text = "0";

                if (imputedCredit.Text != "")
                    System.Convert.ToSingle(imputedCredit.Text);
                else imputedCredit.Text = "0";

                if (taxWithheld.Text != "")
                    System.Convert.ToSingle(taxWithheld.Text);
                else taxWithheld.Text = "0";

                if (foreignIncome.Text != "")
                    System.Convert.ToSingle(foreignIncome.Text);
                else foreignIncome.Text = "0";

                if (foreignTaxCredit.Text != "")
                    System.Convert.ToSingle(foreignTaxCredit.Text);
                else foreignTaxCredit.Text = "0";

                if (propertyTaxable.Text != "")
                    System.Convert.ToSingle(propertyTaxable.Text);
                else propertyTaxable.Text = "0";

                if (propertyTaxFree.Text != "")
                    System.Convert.ToSingle(propertyTaxFree.Text);
                else propertyTaxFree.Text = "0";

                if (propertyTaxDeferred.Text != "")
                    System.Convert.ToSingle(propertyTaxDeferred.Text);
                else propertyTaxDeferred.Text = "0";


				// Issue fields are checked only when Reinvested is ticked, matching OK_Click,
				// which ignores their text otherwise.
				if (Reinvested.Checked)
				{
					IssuePrice.Text   = IssuePrice.Text.Replace("$", "");
					// Validate the IssuePrice and NumberIssued
                    if (IssuePrice.Text != "")
                        System.Convert.ToSingle(IssuePrice.Text);
                    else IssuePrice.Text = "0";
                    // ToInt32 rejects fractions, so "10.5" makes the whole form invalid.
                    if (NumberIssued.Text != "")
                        System.Convert.ToInt32(NumberIssued.Text);
                    else NumberIssued.Text = "0";
				}

			}
			catch
			{
				// Boxes rewritten before the failing field keep their rewritten text, for example
				// a stripped "$" or an inserted "0".
				return false;
			}

			return true;
		}

		/// <summary>
		/// No row has been added at this point, because new rows are appended only in OK_Click, so
		/// closing here leaves the table unchanged.
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Also runs when setDataGrid sets Checked to true, so a loaded reinvested row opens with
		/// its issue boxes editable.
		/// </summary>
		private void Reinvested_CheckedChanged(object sender, System.EventArgs e)
		{
			IssuePrice.Enabled = Reinvested.Checked;
			NumberIssued.Enabled = Reinvested.Checked;
		}

		/// <summary>
		/// Subscribed to unfrankedAmount.TextChanged in InitializeComponent, so removing this
		/// method also means removing that subscription.
		/// </summary>
		private void unfrankedAmount_TextChanged(object sender, System.EventArgs e)
		{
		
		}

	}
}
