using System.Data;
using System.IO;
using System.Xml.Serialization;

namespace GALVEFEN
{
	/// <summary>
	/// The sectors: table Sectors with the sector's name (Sector) and the equity of its index
	/// (SectorIndex), kept in config\Sectors.xml under the home folder.
	/// </summary>
	public class Sectors
	{
		public DataSet sectors;
		private MasterConfig masterConfig;

		public Sectors()
		{
			masterConfig = new MasterConfig().load();
		}

		private string fileName()
		{
			return masterConfig.masterHome + "\\config\\Sectors.xml";
		}

		/// <summary>Reads the file; without one the table starts empty.</summary>
		public void load()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
			if(File.Exists(fileName()))
			{
				StreamReader reader = new StreamReader(fileName());
				sectors = (DataSet)serializer.Deserialize(reader);
				reader.Close();
			}
			else
			{
				sectors = new DataSet();
				DataTable table = sectors.Tables.Add("Sectors");
				table.Columns.Add("Sector", typeof(string));
				table.Columns.Add("SectorIndex", typeof(string));
			}
		}

		public void save()
		{
			XmlSerializer serializer = new XmlSerializer(typeof(DataSet));
			StreamWriter writer = new StreamWriter(fileName());
			serializer.Serialize(writer, sectors);
			writer.Close();
		}
	}
}
