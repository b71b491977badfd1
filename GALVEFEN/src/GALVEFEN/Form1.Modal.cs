using System;
using System.Windows.Forms;

namespace GALVEFEN
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// The program's dialogs close themselves with Dispose() while ShowDialog runs. Mono
		/// disables every other window during ShowDialog but enables them again only when the
		/// dialog closes with a DialogResult, so the main window (or a dialog that opened another)
		/// would stay disabled. As .NET does, a disabled window is enabled again as soon as no
		/// other modal dialog is open.
		/// </summary>
		static Form1()
		{
			Application.Idle += new EventHandler(enableAfterModalDialogs);
		}

		private static void enableAfterModalDialogs(object sender, EventArgs e)
		{
			Form[] forms = new Form[Application.OpenForms.Count];
			for (int i = 0; i < forms.Length; i++)
				forms[i] = Application.OpenForms[i];
			foreach (Form form in forms)
			{
				if (form.Enabled || form.IsDisposed)
					continue;
				bool modalAbove = false;
				foreach (Form other in forms)
					modalAbove |= other != form && other.Modal && other.Visible && !other.IsDisposed;
				if (!modalAbove)
					form.Enabled = true;
			}
		}
	}
}
