using System;

namespace MelreVex
{
	public class Post
	{
		public string equity;
		public DateTime date;
		public string title;
	}
}
