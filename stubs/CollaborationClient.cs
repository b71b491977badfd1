// Stand-in for the client of the collaboration (posts) server, an outside server that is not
// available. It connects to nothing and has no posts; the program switches collaboration off.
using System;
using System.Collections;

namespace GALVEFEN
{
	public class CollaborationClient
	{
		public CollaborationClient(MasterConfig config) { }
		public void Connect() { }
		public void Disconnect() { }
		public void JoinGroup(string group) { }
		public void LeaveGroup() { }
		public ArrayList GetPosts() { return new ArrayList(); }
	}
}
