using System;
using System.IO;
using System.Xml.Serialization;

namespace GALVEFEN
{
	/// <summary>
	/// Portfolio, for storing lists of holdings, saving and restoring
	/// </summary>
	public class Portfolio
	{
		/// <summary>
		/// Symbol holdings
		/// </summary>
		public string[] holdings;
		
		/// <summary>
		/// Number of holdings
		/// </summary>
		public int numHoldings;

		

		/// <summary>
		/// name of the portfolio, used for filename
		/// </summary>
		public string m_name;


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name"></param>
		public Portfolio(string name)
		{
			// Starts as an empty array rather than null so the loops and CopyTo in addHolding work
			// on the first call.
			holdings = new string[0];
			numHoldings = 0;
			m_name = name;
		}

		/// <summary>
		/// empty constructor, needed for serialization
		/// </summary>
		public Portfolio()
		{
			holdings = new string[0];
			numHoldings = 0;
			m_name = "";
		}

		/// <summary>
		/// add a holding
		/// </summary>
		/// <param name="holding"></param>
		public void addHolding(string holding)
		{
			// numHoldings always matches the length of holdings. A value already present leaves
			// both unchanged.
			bool found = false;
			for ( int i=0; i<numHoldings; i++ )
			{
				if ( holdings[i].CompareTo(holding)==0 )
				{
					found = true;
					break;
				}
			}

			if ( !found )
			{
				// Each new holding reallocates the array one larger and appends at the end,
				// keeping insertion order.
				numHoldings++;
				string[] tmp = new string[numHoldings];
				holdings.CopyTo( tmp, 0 );
				tmp[numHoldings-1] = holding;
				holdings = tmp;
			}
		}

		/// <summary>
		/// remove a holding
		/// </summary>
		/// <param name="holding"></param>
		public void removeHolding(string holding)
		{
			// Only the first match is removed. An absent value leaves the portfolio unchanged.
			int index = -1;

			for ( int i=0; i<numHoldings; i++ )
			{
				if ( holdings[i]==holding )
				{
					index = i;
					break;
				}
			}
			if ( index != -1 )
			{
				numHoldings--;
				string[] tmp = new string[numHoldings];
				// Entries before index are copied as they are and later ones shift down one, so
				// removing B from A,B,C gives A,C.
				for ( int i=0; i<index; i++ )
				{
					tmp[i] = holdings[i];
				}
						
				for ( int i=index; i<numHoldings; i++ )
				{
					tmp[i] = holdings[i+1];
				}
						
				holdings = tmp;
			}
		}

		/// <summary>
		/// serialize the portfolio to master_home/name.xml
		/// </summary>
		/// <param name="masterConfig"></param>
		public void save( MasterConfig masterConfig )
		{
			// The path is masterHome followed directly by the name, so masterHome needs its
			// trailing separator.
			if ( File.Exists(masterConfig.masterHome + m_name + ".xml") )
			{
					File.Delete(masterConfig.masterHome + m_name + ".xml");
			}

			// XmlSerializer writes the public fields, so holdings, numHoldings and m_name all go
			// into the file.
			XmlSerializer serializer = new XmlSerializer(typeof (Portfolio));
			StreamWriter wrStreamWriter = new System.IO.StreamWriter(masterConfig.masterHome + m_name + ".xml");
			serializer.Serialize(wrStreamWriter, this);
			wrStreamWriter.Close();
		}

		/// <summary>
		/// deserialize a Portfolio from master_home/name.xml
		/// </summary>
		/// <param name="masterConfig"></param>
		/// <returns></returns>
		public Portfolio load( MasterConfig masterConfig )
		{
			Portfolio p;

			// Any failure, such as a missing file or bad XML, yields an empty portfolio under this
			// name. This instance is never changed.
			try
			{
				XmlSerializer deserializer = new XmlSerializer(typeof(Portfolio));
				using(StreamReader reader = new System.IO.StreamReader(masterConfig.masterHome + m_name + ".xml"))
					p = (Portfolio)deserializer.Deserialize(reader);
			}
			catch
			{
				p = new Portfolio(m_name);
			}

			return (p);
		}

	}
}
