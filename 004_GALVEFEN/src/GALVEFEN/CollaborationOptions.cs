using System;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class CollaborationOptions : System.Windows.Forms.Form
	{
		public CollaborationOptions() { }
		public void setMasterConfig(MasterConfig masterConfig) { }
	}
}
