// Stand-in for the MediaPlayer renderer add-on of the TD.SandBar toolkit: a dark media-player look.
using System.Drawing;

namespace MediaPlayerRenderer
{
	public class MediaPlayerRenderer : TD.SandBar.RendererBase
	{
		public MediaPlayerRenderer()
		{
			setColors(Color.FromArgb(96, 102, 112), Color.FromArgb(24, 26, 30), Color.FromArgb(44, 46, 52), Color.FromArgb(70, 110, 170), Color.FromArgb(150, 200, 255),
				Color.FromArgb(40, 80, 140), Color.FromArgb(52, 54, 60), Color.FromArgb(80, 84, 92), Color.FromArgb(60, 62, 70), Color.Black, Color.White);
		}
	}
}
