using System;
using System.Windows.Forms;

namespace GALVEFEN
{
	public class NewPost : System.Windows.Forms.Form
	{
		public NewPost(bool viewOnly) { }
		public void setClient(CollaborationClient client) { }
		public void setCharts(SavedCharts charts) { }
		public void setPost(MelreVex.Post post) { }
	}
}
