// Stand-in for the TD.SandBar toolkit (menus, tool bars, container bars, renderers): tool bars,
// the menu bar, the docking containers, the manager and the captioned container bar, built on
// Windows Forms (a ToolStrip/MenuStrip inside each bar).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	public class ToolBar : Control
	{
		internal ToolStrip m_strip;
		internal bool m_shown = true;
		private ToolbarItemCollection m_items;
		private int m_dockLine;
		private Guid m_guid;
		public event ToolBarItemEventHandler ButtonClick;

		public ToolBar()
		{
			m_strip = createStrip();
			m_strip.Dock = DockStyle.Fill;
			m_strip.GripStyle = ToolStripGripStyle.Hidden;
			m_strip.ItemClicked += new ToolStripItemClickedEventHandler(strip_ItemClicked);
			m_items = new ToolbarItemCollection(m_strip, null);
			Controls.Add(m_strip);
			RendererBase.Default.applyTo(this);
		}

		internal virtual ToolStrip createStrip() { return new ToolStrip(); }

		public ToolbarItemCollection Items { get { return m_items; } }
		/// <summary>The same collection as Items.</summary>
		public ToolbarItemCollection Buttons { get { return m_items; } }
		/// <summary>The row (or column) of its ToolBarContainer that the bar sits on.</summary>
		public int DockLine { get { return m_dockLine; } set { m_dockLine = value; if (Parent != null) Parent.PerformLayout(); } }
		public Guid Guid { get { return m_guid; } set { m_guid = value; } }

		protected override Size DefaultSize { get { return new Size(100, 25); } }

		public override Size GetPreferredSize(Size proposedSize) { return m_strip.GetPreferredSize(Size.Empty); }

		internal void setVertical(bool vertical)
		{
			ToolStripLayoutStyle style = vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
			if (m_strip.LayoutStyle != style)
				m_strip.LayoutStyle = style;
		}

		protected override void SetVisibleCore(bool value)
		{
			m_shown = value;
			base.SetVisibleCore(value);
			if (Parent != null)
				Parent.PerformLayout();
		}

		private void strip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolbarItemBase item = e.ClickedItem.Tag as ToolbarItemBase;
			if (item != null)
				OnButtonClick(new ToolBarItemEventArgs(item));
		}

		protected virtual void OnButtonClick(ToolBarItemEventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(this, e);
		}
	}

	/// <summary>A tool bar of MenuBarItems that open drop-down menus; it takes a whole row of its container.</summary>
	public class MenuBar : ToolBar
	{
		private Form m_ownerForm;
		internal override ToolStrip createStrip() { return new MenuStrip(); }
		public Form OwnerForm { get { return m_ownerForm; } set { m_ownerForm = value; } }
	}

	/// <summary>A docked strip of the form that lines up its tool bars and container bars in rows
	/// (docked top/bottom) or columns (docked left/right) and sizes itself to them.</summary>
	public class ToolBarContainer : Control
	{
		private Guid m_guid;
		private SandBarManager m_manager;

		public ToolBarContainer() { RendererBase.Default.applyTo(this); }

		public Guid Guid { get { return m_guid; } set { m_guid = value; } }
		public SandBarManager Manager { get { return m_manager; } set { m_manager = value; } }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (m_manager != null && m_manager.Renderer != null)
				m_manager.Renderer.applyTo(e.Control);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
			// Lines by DockLine for tool bars; each container bar has a line of its own.
			SortedDictionary<int, List<Control>> lines = new SortedDictionary<int, List<Control>>();
			for (int idx = 0; idx < Controls.Count; idx++)
			{
				Control c = Controls[idx];
				ToolBar bar = c as ToolBar;
				ContainerBar containerBar = c as ContainerBar;
				if ((bar != null && !bar.m_shown) || (containerBar != null && !containerBar.m_shown) || (bar == null && containerBar == null))
					continue;
				int key = bar != null ? bar.DockLine : 1000 + idx;
				if (!lines.ContainsKey(key))
					lines[key] = new List<Control>();
				lines[key].Add(c);
			}
			int across = vertical ? Height : Width;
			int offset = 0;
			foreach (List<Control> line in lines.Values)
			{
				int thickness = 0;
				foreach (Control c in line)
				{
					if (c is ToolBar)
						((ToolBar)c).setVertical(vertical);
					Size preferred = c is ToolBar ? c.GetPreferredSize(Size.Empty) : c.Size;
					thickness = Math.Max(thickness, vertical ? preferred.Width : preferred.Height);
				}
				int along = 0;
				foreach (Control c in line)
				{
					Size preferred = c is ToolBar ? c.GetPreferredSize(Size.Empty) : Size.Empty;
					int length = (c is MenuBar || c is ContainerBar) ? across - along : Math.Min(vertical ? preferred.Height : preferred.Width, across - along);
					if (vertical)
						c.SetBounds(offset, along, thickness, length);
					else
						c.SetBounds(along, offset, length, thickness);
					along += length;
				}
				offset += thickness;
			}
			if (vertical && Width != offset)
				Width = offset;
			else if (!vertical && Height != offset)
				Height = offset;
		}
	}

	/// <summary>Holds the look (Renderer) of the bars of one form.</summary>
	public class SandBarManager : Component
	{
		private Form m_ownerForm;
		private RendererBase m_renderer;

		public SandBarManager() { }
		public SandBarManager(IContainer container) : this() { container.Add(this); }

		public Form OwnerForm { get { return m_ownerForm; } set { m_ownerForm = value; } }

		/// <summary>Setting it repaints every bar, container and menu of the owner form with the new look.</summary>
		public RendererBase Renderer
		{
			get { return m_renderer; }
			set
			{
				m_renderer = value;
				if (m_renderer != null && m_ownerForm != null)
					m_renderer.applyTo(m_ownerForm);
			}
		}
	}

	/// <summary>A panel with a caption (Text) over its ContainerBarClientPanel.</summary>
	public class ContainerBar : Control
	{
		private const int CaptionHeight = 20;
		internal RendererBase m_renderer;
		internal bool m_shown = true;
		private Guid m_guid;

		public ContainerBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			RendererBase.Default.applyTo(this);
		}

		public Guid Guid { get { return m_guid; } set { m_guid = value; } }

		protected override Size DefaultSize { get { return new Size(200, 300); } }

		public override Rectangle DisplayRectangle
		{
			get { return new Rectangle(1, CaptionHeight, Math.Max(0, Width - 2), Math.Max(0, Height - CaptionHeight - 1)); }
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is ContainerBarClientPanel)
				e.Control.Dock = DockStyle.Fill;
		}

		protected override void SetVisibleCore(bool value)
		{
			m_shown = value;
			base.SetVisibleCore(value);
			if (Parent != null)
				Parent.PerformLayout();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			m_renderer.paintCaption(e.Graphics, new Rectangle(0, 0, Width, CaptionHeight), Text, Font);
			using (Pen pen = new Pen(m_renderer.m_border))
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}
	}

	public class ContainerBarClientPanel : Panel
	{
	}
}
