using System;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class PanelSelector : System.Windows.Forms.Form
	{
		public int m_panelIndex = -1;
		public ChartParameterSet m_chartParameterSet;
		public PanelSelector(int numPanels, ChartParameterSet chartParameterSet) { m_chartParameterSet = chartParameterSet; }
	}
}
