using System;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class TTAbout : System.Windows.Forms.Form
	{
		public TTAbout() { }
	}
}
