using System;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class ConfigWizard : System.Windows.Forms.Form
	{
		public ConfigWizard(bool firstRun) { }
	}
}
