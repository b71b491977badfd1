using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>The program's combo box, drawn flat.</summary>
	public class FlatComboBox : ComboBox
	{
		public FlatComboBox()
		{
			FlatStyle = FlatStyle.Flat;
		}
	}
}
