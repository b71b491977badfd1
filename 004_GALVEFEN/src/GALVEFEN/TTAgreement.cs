using System;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class TTAgreement : System.Windows.Forms.Form
	{
		public TTAgreement() { }
	}
}
