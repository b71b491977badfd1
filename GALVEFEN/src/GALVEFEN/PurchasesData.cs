/*
 * Builds a single "Purchases" table and fills it from every "*History.xml" file in the configured
 * data directory, keeping only rows whose date falls inside the range given to the constructor.
 * Each history file holds a serialized DataSet with its own "Purchases" table, and each kept row
 * is copied here with the equity symbol (taken from the file name) put in front. The constructor
 * that sets the date range must be used before AddData for the filter to keep anything.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
namespace GALVEFEN
{
	/// <summary>
	/// Summary description for PurchasesData.
	/// </summary>
	public class PurchasesData : System.Data.DataSet
	{
		/// <summary>
		/// Inclusive lower bound on the "Date" column used by AddData; left at DateTime.MinValue by
		/// the parameterless constructor.
		/// </summary>
		private DateTime m_fromDate;
		/// <summary>
		/// Inclusive upper bound on the "Date" column used by AddData.
		/// </summary>
		private DateTime m_toDate;

		public PurchasesData()
		{
			// The "Equity" column comes first because AddData puts the symbol at index 0 and
			// shifts every source value one place right.
			DataTable purchasesTable = new DataTable("Purchases");
			purchasesTable.Columns.Add(new DataColumn("Equity",System.Type.GetType("System.String")));
			purchasesTable.Columns.Add(new DataColumn("Operation",System.Type.GetType("System.String")));
			purchasesTable.Columns.Add(new DataColumn("Date",System.Type.GetType("System.DateTime")));
			purchasesTable.Columns.Add(new DataColumn("Price",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Volume",System.Type.GetType("System.Int32")));
			purchasesTable.Columns.Add(new DataColumn("Brokerage",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Stop",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Total Price",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Stoped Out",System.Type.GetType("System.Boolean")));
			purchasesTable.Columns.Add(new DataColumn("Current",System.Type.GetType("System.Int32")));
			purchasesTable.Columns.Add(new DataColumn("Average Price",System.Type.GetType("System.Single")));
			this.Tables.Add(purchasesTable);
		}

		/// <summary>
		/// Stores the date range before building the same column layout as the parameterless
		/// constructor.
		/// </summary>
		public PurchasesData(DateTime fromDate, DateTime toDate)
		{
			m_fromDate = fromDate;
			m_toDate = toDate;

			DataTable purchasesTable = new DataTable("Purchases");
			purchasesTable.Columns.Add(new DataColumn("Equity",System.Type.GetType("System.String")));
			purchasesTable.Columns.Add(new DataColumn("Operation",System.Type.GetType("System.String")));
			purchasesTable.Columns.Add(new DataColumn("Date",System.Type.GetType("System.DateTime")));
			purchasesTable.Columns.Add(new DataColumn("Price",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Volume",System.Type.GetType("System.Int32")));
			purchasesTable.Columns.Add(new DataColumn("Brokerage",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Stop",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Total Price",System.Type.GetType("System.Single")));
			purchasesTable.Columns.Add(new DataColumn("Stoped Out",System.Type.GetType("System.Boolean")));
			purchasesTable.Columns.Add(new DataColumn("Current",System.Type.GetType("System.Int32")));
			purchasesTable.Columns.Add(new DataColumn("Average Price",System.Type.GetType("System.Single")));
			this.Tables.Add(purchasesTable);
		}

		public void AddData(MasterConfig masterConfig)
		{
			// Searches only the top level of the data folder under masterHome.
			string[] files = Directory.GetFiles(masterConfig.masterHome+"\\data\\","*History.xml");
			for (int i=0;i<files.Length;i++)
			{
				// Each history file is read as a plain DataSet, so its "Purchases" table has to be
				// found by name.
				XmlSerializer serializer = new XmlSerializer(typeof(System.Data.DataSet));
				System.Data.DataSet ds;
				using(StreamReader reader = new StreamReader(files[i]))
					ds = (System.Data.DataSet)serializer.Deserialize(reader);

				// If a file has no "Purchases" table, the name lookup returns null and the loop
				// throws.
				for (int j=0;j<ds.Tables["Purchases"].Rows.Count;j++)
				{
					// One slot more than the source row, to hold the symbol.
					object [] row = new object[ds.Tables["Purchases"].Rows[j].ItemArray.Length+1];
					// The symbol is the file name before its "History.xml" suffix, e.g.
					// "...\data\BHPHistory.xml" gives "BHP".
					string sym = Path.GetFileName(files[i]);
					sym = sym.Substring(0, sym.LastIndexOf("History.xml"));
					row[0] = sym;
					DateTime date = (DateTime)ds.Tables["Purchases"].Rows[j]["Date"];
					if (date >= m_fromDate && date <= m_toDate)
					{
						// Values are copied by position, not by column name, so source column 0
						// lands in "Operation" (index 1), source column 1 in "Date", and so on.
						for (int k=1;k<ds.Tables["Purchases"].Rows[j].ItemArray.Length+1;k++)
						{
							row[k] = ds.Tables["Purchases"].Rows[j].ItemArray[k-1];
						}
						this.Tables["Purchases"].Rows.Add(row);
					}
				}
			}
		}
	}
}
