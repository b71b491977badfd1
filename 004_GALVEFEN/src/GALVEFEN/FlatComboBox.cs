using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>The program's combo box.</summary>
	public class FlatComboBox : ComboBox
	{
	}
}
