using System.IO;
using System.Xml.Serialization;

namespace GALVEFEN
{
	/// <summary>
	/// The parameter set of every indicator, shipped as config\ChartParameters.xml
	/// (root element ChartParameterSets, sets under chartParameterSets).
	/// </summary>
	public class ChartParameterSets
	{
		public ChartParameterSet[] chartParameterSets = new ChartParameterSet[0];

		public ChartParameterSets()
		{
		}

		/// <summary>Reads the file; a missing or broken file throws.</summary>
		public ChartParameterSets load(string filename)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(ChartParameterSets));
			using(StreamReader reader = new StreamReader(filename))
			{
				return (ChartParameterSets)serializer.Deserialize(reader);
			}
		}
	}
}
