// Stand-in for the TD.SandBar toolkit (menus, tool bars, container bars, renderers): the renderers.
// Each is a set of colours; the bars, menus and container bars are painted with them through a
// ToolStripRenderer.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>The look of the bars: a tool bar gradient, the container background, the colours of
	/// hot, pressed and checked items, of the menus and their image margin, of borders and text.</summary>
	public abstract class RendererBase
	{
		internal static readonly RendererBase Default = new Office2003Renderer();
		internal Color m_barBegin, m_barEnd, m_background, m_highlight, m_highlightBorder, m_pressed;
		internal Color m_menuBack, m_marginBegin, m_marginEnd, m_border, m_text;
		private ToolStripRenderer m_stripRenderer;

		protected void setColors(Color barBegin, Color barEnd, Color background, Color highlight, Color highlightBorder,
			Color pressed, Color menuBack, Color marginBegin, Color marginEnd, Color border, Color text)
		{
			m_barBegin = barBegin; m_barEnd = barEnd; m_background = background;
			m_highlight = highlight; m_highlightBorder = highlightBorder; m_pressed = pressed;
			m_menuBack = menuBack; m_marginBegin = marginBegin; m_marginEnd = marginEnd;
			m_border = border; m_text = text;
		}

		/// <summary>Gives the control and every SandBar control inside it this look.</summary>
		internal void applyTo(Control control)
		{
			if (m_stripRenderer == null)
				m_stripRenderer = new SandBarStripRenderer(this);
			ToolBar bar = control as ToolBar;
			if (bar != null)
			{
				bar.m_strip.Renderer = m_stripRenderer;
				bar.BackColor = m_background;
				bar.m_strip.Invalidate(true);
				return;
			}
			if (control is ToolBarContainer)
				control.BackColor = m_background;
			ContainerBar containerBar = control as ContainerBar;
			if (containerBar != null)
			{
				containerBar.m_renderer = this;
				containerBar.BackColor = m_background;
				containerBar.ForeColor = m_text;
				containerBar.Invalidate();
			}
			foreach (Control child in control.Controls)
				applyTo(child);
		}

		internal void paintCaption(Graphics g, Rectangle bounds, string text, Font font)
		{
			using (LinearGradientBrush brush = new LinearGradientBrush(bounds, m_barBegin, m_barEnd, LinearGradientMode.Vertical))
				g.FillRectangle(brush, bounds);
			Font bold = new Font(font, FontStyle.Bold);
			TextRenderer.DrawText(g, text, bold, new Rectangle(bounds.X + 4, bounds.Y, bounds.Width - 8, bounds.Height), m_text,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			bold.Dispose();
		}
	}

	public class Office2003Renderer : RendererBase
	{
		public enum Office2003ColorScheme { LunaBlue, LunaOlive, LunaSilver, Standard }
		private Office2003ColorScheme m_colorScheme;

		public Office2003Renderer() { ColorScheme = Office2003ColorScheme.LunaBlue; }

		public Office2003ColorScheme ColorScheme
		{
			get { return m_colorScheme; }
			set
			{
				m_colorScheme = value;
				Color hot = Color.FromArgb(255, 238, 194), pressed = Color.FromArgb(254, 128, 62), menu = Color.FromArgb(246, 246, 246);
				switch (value)
				{
					case Office2003ColorScheme.LunaOlive:
						setColors(Color.FromArgb(255, 255, 237), Color.FromArgb(181, 196, 143), Color.FromArgb(217, 217, 167), hot, Color.FromArgb(63, 93, 56),
							pressed, menu, Color.FromArgb(255, 255, 237), Color.FromArgb(184, 199, 146), Color.FromArgb(96, 128, 88), Color.Black);
						break;
					case Office2003ColorScheme.LunaSilver:
						setColors(Color.FromArgb(249, 249, 255), Color.FromArgb(147, 145, 176), Color.FromArgb(215, 215, 229), hot, Color.FromArgb(75, 75, 111),
							pressed, menu, Color.FromArgb(232, 233, 242), Color.FromArgb(172, 170, 194), Color.FromArgb(124, 124, 148), Color.Black);
						break;
					case Office2003ColorScheme.Standard:
						setColors(Color.FromArgb(250, 250, 250), Color.FromArgb(212, 208, 200), Color.FromArgb(236, 233, 216), Color.FromArgb(182, 189, 210), Color.FromArgb(10, 36, 106),
							Color.FromArgb(133, 146, 181), Color.FromArgb(252, 252, 249), Color.FromArgb(250, 250, 250), Color.FromArgb(212, 208, 200), Color.FromArgb(128, 128, 128), Color.Black);
						break;
					default:
						setColors(Color.FromArgb(227, 239, 255), Color.FromArgb(123, 164, 224), Color.FromArgb(158, 190, 245), hot, Color.FromArgb(0, 0, 128),
							pressed, menu, Color.FromArgb(227, 239, 255), Color.FromArgb(135, 173, 228), Color.FromArgb(59, 97, 156), Color.Black);
						break;
				}
			}
		}
	}

	/// <summary>The flat Office XP look.</summary>
	public class Office2002Renderer : RendererBase
	{
		public Office2002Renderer()
		{
			setColors(Color.FromArgb(239, 237, 222), Color.FromArgb(239, 237, 222), Color.FromArgb(212, 208, 200), Color.FromArgb(193, 210, 238), Color.FromArgb(49, 106, 197),
				Color.FromArgb(152, 181, 226), Color.FromArgb(252, 252, 249), Color.FromArgb(239, 237, 222), Color.FromArgb(239, 237, 222), Color.FromArgb(138, 134, 122), Color.Black);
		}
	}

	/// <summary>The Visual Studio 2005 look.</summary>
	public class WhidbeyRenderer : RendererBase
	{
		public WhidbeyRenderer()
		{
			setColors(Color.FromArgb(250, 250, 247), Color.FromArgb(222, 219, 204), Color.FromArgb(229, 229, 215), Color.FromArgb(193, 210, 238), Color.FromArgb(49, 106, 197),
				Color.FromArgb(152, 181, 226), Color.FromArgb(252, 252, 249), Color.FromArgb(254, 254, 251), Color.FromArgb(196, 195, 172), Color.FromArgb(165, 164, 146), Color.Black);
		}
	}

	/// <summary>Paints tool strips and their drop-downs with the colours of one RendererBase.</summary>
	internal class SandBarStripRenderer : ToolStripProfessionalRenderer
	{
		private RendererBase m_r;

		public SandBarStripRenderer(RendererBase r) { m_r = r; }

		private static void fill(Graphics g, Rectangle bounds, Color begin, Color end, LinearGradientMode mode)
		{
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;
			using (LinearGradientBrush brush = new LinearGradientBrush(bounds, begin, end, mode))
				g.FillRectangle(brush, bounds);
		}

		private void highlight(Graphics g, Rectangle bounds, Color back)
		{
			using (SolidBrush brush = new SolidBrush(back))
				g.FillRectangle(brush, bounds);
			using (Pen pen = new Pen(m_r.m_highlightBorder))
				g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
		}

		protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
		{
			Rectangle bounds = new Rectangle(Point.Empty, e.ToolStrip.Size);
			if (e.ToolStrip is ToolStripDropDown)
				fill(e.Graphics, bounds, m_r.m_menuBack, m_r.m_menuBack, LinearGradientMode.Vertical);
			else if (e.ToolStrip is MenuStrip)
				fill(e.Graphics, bounds, m_r.m_background, m_r.m_background, LinearGradientMode.Vertical);
			else
				fill(e.Graphics, bounds, m_r.m_barBegin, m_r.m_barEnd, e.ToolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal);
		}

		protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
		{
			using (Pen pen = new Pen(m_r.m_border))
			{
				if (e.ToolStrip is ToolStripDropDown)
					e.Graphics.DrawRectangle(pen, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
				else if (!(e.ToolStrip is MenuStrip))
					e.Graphics.DrawLine(pen, 0, e.ToolStrip.Height - 1, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
			}
		}

		protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
		{
			fill(e.Graphics, e.AffectedBounds, m_r.m_marginBegin, m_r.m_marginEnd, LinearGradientMode.Horizontal);
		}

		protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
		{
			Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
			ToolStripMenuItem menuItem = e.Item as ToolStripMenuItem;
			if (!e.Item.IsOnDropDown && menuItem != null && menuItem.HasDropDownItems && menuItem.DropDown.Visible)
				highlight(e.Graphics, bounds, m_r.m_marginBegin);
			else if (e.Item.Selected && e.Item.Enabled)
				highlight(e.Graphics, e.Item.IsOnDropDown ? new Rectangle(2, 0, bounds.Width - 4, bounds.Height) : bounds, m_r.m_highlight);
		}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			ToolStripButton button = e.Item as ToolStripButton;
			Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);
			if (e.Item.Pressed || (button != null && button.Checked && e.Item.Selected))
				highlight(e.Graphics, bounds, m_r.m_pressed);
			else if (e.Item.Selected && e.Item.Enabled)
				highlight(e.Graphics, bounds, m_r.m_highlight);
			else if (button != null && button.Checked)
				highlight(e.Graphics, bounds, m_r.m_marginBegin);
		}

		protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
		{
			Rectangle box = new Rectangle(e.ImageRectangle.X, e.ImageRectangle.Y, Math.Max(e.ImageRectangle.Width, 16), Math.Max(e.ImageRectangle.Height, 16));
			highlight(e.Graphics, box, m_r.m_highlight);
			// A tick drawn as two strokes.
			using (Pen pen = new Pen(Color.Black, 2))
			{
				int x = box.X + box.Width / 2 - 4, y = box.Y + box.Height / 2;
				e.Graphics.DrawLines(pen, new Point[] { new Point(x, y), new Point(x + 3, y + 3), new Point(x + 8, y - 3) });
			}
		}

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			e.TextColor = e.Item.Enabled ? m_r.m_text : SystemColors.GrayText;
			base.OnRenderItemText(e);
		}

		protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
		{
			using (Pen pen = new Pen(m_r.m_border))
			{
				if (e.Vertical)
					e.Graphics.DrawLine(pen, e.Item.Width / 2, 4, e.Item.Width / 2, e.Item.Height - 4);
				else
					e.Graphics.DrawLine(pen, e.Item.IsOnDropDown ? 30 : 4, e.Item.Height / 2, e.Item.Width - 4, e.Item.Height / 2);
			}
		}
	}
}
