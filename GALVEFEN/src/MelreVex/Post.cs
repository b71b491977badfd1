using System;

namespace MelreVex
{
	/// <summary>
	/// One post of a collaboration group, as listed by Form1: the equity it is about, its date
	/// and its title.
	/// </summary>
	public class Post
	{
		public string equity;
		public DateTime date;
		public string title;
	}
}
