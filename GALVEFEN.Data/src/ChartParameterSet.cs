/*
 * Holds a serializable chart setup: parallel arrays of parameter names, types, defaults and
 * current values, all empty at first, plus a price-panel flag that starts true.
 */
using System;

namespace GALVEFEN
{
	[Serializable]
	public class ChartParameterSet
	{
		public string ChartName;

		public string[] parameters;
		public ParameterTypes_e[] parameterTypes;
		public string[] defaultParameterValues;
		public string[] parameterValues;
		public bool PricePanel;

		public ChartParameterSet()
		{
			ChartName = "";
			parameters = new string[0];
			parameterTypes = new ParameterTypes_e[0];
			parameterValues = new string[0];
			defaultParameterValues = new string[0];
			PricePanel = true;
		}
	}
}
