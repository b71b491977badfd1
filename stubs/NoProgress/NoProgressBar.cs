// Stand-in for the NoProgress busy-indicator control (NoProgress.NoProgressBar): a marquee that
// moves a run of shapes across the control while work of unknown length goes on.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NoProgress
{
	public enum ElementStyle
	{
		a
	}

	public class NoProgressBar : Control
	{
		private Border3DStyle m_borderStyle = Border3DStyle.Flat;
		private int m_cycleSpeed = 100;
		private int m_shapeSize = 5;
		private int m_shapeSpacing = 5;
		private ElementStyle m_shapeToDraw = ElementStyle.a;
		private Timer m_timer = new Timer();
		private int m_position;

		/// <summary>Number of shapes lit at once in the moving run.</summary>
		private const int RUN_LENGTH = 5;

		public NoProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			m_timer.Interval = m_cycleSpeed;
			m_timer.Tick += new EventHandler(timer_Tick);
			m_timer.Start();
		}

		public Border3DStyle BorderStyle
		{
			get { return m_borderStyle; }
			set { m_borderStyle = value; Invalidate(); }
		}

		public int CycleSpeed
		{
			get { return m_cycleSpeed; }
			set { m_cycleSpeed = value; m_timer.Interval = Math.Max(1, value); }
		}

		public int ShapeSize
		{
			get { return m_shapeSize; }
			set { m_shapeSize = value; Invalidate(); }
		}

		public int ShapeSpacing
		{
			get { return m_shapeSpacing; }
			set { m_shapeSpacing = value; Invalidate(); }
		}

		public ElementStyle ShapeToDraw
		{
			get { return m_shapeToDraw; }
			set { m_shapeToDraw = value; Invalidate(); }
		}

		private int slotCount()
		{
			return Math.Max(1, (Width - m_shapeSpacing) / Math.Max(1, m_shapeSize + m_shapeSpacing));
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			m_position = (m_position + 1) % slotCount();
			Invalidate();
		}

		/// <summary>
		/// Draws the border and a run of round shapes in ForeColor, starting at the current
		/// position and wrapping round to the left edge.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, m_borderStyle);
			int slots = slotCount();
			int top = (Height - m_shapeSize) / 2;
			using (SolidBrush brush = new SolidBrush(ForeColor))
			{
				for (int i = 0; i < Math.Min(RUN_LENGTH, slots); i++)
				{
					int left = m_shapeSpacing + ((m_position + i) % slots) * (m_shapeSize + m_shapeSpacing);
					e.Graphics.FillEllipse(brush, left, top, m_shapeSize, m_shapeSize);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
