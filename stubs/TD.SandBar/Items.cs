// Stand-in for the TD.SandBar toolkit (menus, tool bars, container bars, renderers): the items of
// tool bars and menus, their collection and event arguments, built on Windows Forms ToolStrip items.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	public delegate void ToolBarItemEventHandler(object sender, ToolBarItemEventArgs e);
	public delegate void MenuPopupEventHandler(object sender, MenuPopupEventArgs e);

	public class ToolBarItemEventArgs : EventArgs
	{
		private ToolbarItemBase m_item;
		public ToolBarItemEventArgs(ToolbarItemBase item) { m_item = item; }
		public ToolbarItemBase Item { get { return m_item; } }
	}

	public class MenuPopupEventArgs : EventArgs
	{
	}

	/// <summary>Common base of tool bar buttons and menu items: each wraps one ToolStripItem.</summary>
	public abstract class ToolbarItemBase : Component
	{
		internal ToolStripItem m_item;
		internal ToolbarItemCollection m_collection;
		private bool m_beginGroup;
		public event EventHandler Activate;

		protected ToolbarItemBase(ToolStripItem item)
		{
			m_item = item;
			m_item.Tag = this;
			m_item.Click += new EventHandler(item_Click);
		}

		public string Text { get { return m_item.Text; } set { m_item.Text = value; } }
		public bool Enabled { get { return m_item.Enabled; } set { m_item.Enabled = value; } }
		public bool Visible { get { return m_item.Available; } set { m_item.Available = value; changed(); } }
		public string ToolTipText { get { return m_item.ToolTipText; } set { m_item.ToolTipText = value; } }
		public Image Image { get { return m_item.Image; } set { m_item.Image = value; } }
		/// <summary>Puts a separator line before the item.</summary>
		public bool BeginGroup { get { return m_beginGroup; } set { m_beginGroup = value; changed(); } }

		private void changed()
		{
			if (m_collection != null)
				m_collection.rebuild();
		}

		private void item_Click(object sender, EventArgs e)
		{
			// An item that opens a sub-menu is not activated by the click that opens it.
			ToolStripDropDownItem dropDownItem = m_item as ToolStripDropDownItem;
			if (dropDownItem != null && dropDownItem.HasDropDownItems)
				return;
			OnActivate(e);
		}

		protected virtual void OnActivate(EventArgs e)
		{
			if (Activate != null)
				Activate(this, e);
		}
	}

	public class ButtonItem : ToolbarItemBase
	{
		public ButtonItem() : base(new ToolStripButton()) { }
		public ButtonItem(string text) : this() { Text = text; }
		public bool Checked { get { return ((ToolStripButton)m_item).Checked; } set { ((ToolStripButton)m_item).Checked = value; } }
	}

	/// <summary>An item that opens a drop-down menu (MenuItems) and raises BeforePopup just before it shows.</summary>
	public abstract class MenuItemBase : ToolbarItemBase
	{
		private ToolbarItemCollection m_menuItems;
		public event MenuPopupEventHandler BeforePopup;

		protected MenuItemBase() : base(new ToolStripMenuItem())
		{
			m_menuItems = new ToolbarItemCollection(null, (ToolStripMenuItem)m_item);
			((ToolStripMenuItem)m_item).DropDownOpening += new EventHandler(item_DropDownOpening);
		}

		public ToolbarItemCollection MenuItems { get { return m_menuItems; } }

		private void item_DropDownOpening(object sender, EventArgs e)
		{
			OnBeforePopup(new MenuPopupEventArgs());
			// The drop-down takes the look of the bar that the menu hangs from.
			ToolStripItem top = m_item;
			while (top.OwnerItem != null)
				top = top.OwnerItem;
			if (top.Owner != null)
				((ToolStripMenuItem)m_item).DropDown.Renderer = top.Owner.Renderer;
		}

		protected virtual void OnBeforePopup(MenuPopupEventArgs e)
		{
			if (BeforePopup != null)
				BeforePopup(this, e);
		}
	}

	public class MenuButtonItem : MenuItemBase
	{
		public MenuButtonItem() { }
		public MenuButtonItem(string text) { Text = text; }
		public MenuButtonItem(string text, EventHandler activate) : this(text) { Activate += activate; }
		public bool Checked { get { return ((ToolStripMenuItem)m_item).Checked; } set { ((ToolStripMenuItem)m_item).Checked = value; } }
	}

	public class MenuBarItem : MenuItemBase
	{
		public MenuBarItem() { }
		public MenuBarItem(string text) { Text = text; }
		/// <summary>The same collection as MenuItems.</summary>
		public ToolbarItemCollection Items { get { return MenuItems; } }
	}

	/// <summary>The items of a tool bar or of a menu; every change is mirrored into the ToolStrip items.</summary>
	public class ToolbarItemCollection : CollectionBase
	{
		private ToolStrip m_strip;
		private ToolStripDropDownItem m_menu;

		internal ToolbarItemCollection(ToolStrip strip, ToolStripDropDownItem menu)
		{
			m_strip = strip;
			m_menu = menu;
		}

		public ToolbarItemBase this[int index] { get { return (ToolbarItemBase)List[index]; } }
		public int Add(ToolbarItemBase item) { return List.Add(item); }
		public void AddRange(ToolbarItemBase[] items) { foreach (ToolbarItemBase item in items) List.Add(item); }

		protected override void OnInsertComplete(int index, object value) { ((ToolbarItemBase)value).m_collection = this; rebuild(); }
		protected override void OnRemoveComplete(int index, object value) { ((ToolbarItemBase)value).m_collection = null; rebuild(); }
		protected override void OnSetComplete(int index, object oldValue, object newValue) { ((ToolbarItemBase)newValue).m_collection = this; rebuild(); }
		protected override void OnClear() { foreach (ToolbarItemBase item in List) item.m_collection = null; }
		protected override void OnClearComplete() { rebuild(); }

		internal void rebuild()
		{
			ToolStripItemCollection target = m_strip != null ? m_strip.Items : m_menu.DropDownItems;
			if (m_strip != null)
				m_strip.SuspendLayout();
			target.Clear();
			bool anyShown = false;
			foreach (ToolbarItemBase item in List)
			{
				if (item.BeginGroup && anyShown && item.m_item.Available)
					target.Add(new ToolStripSeparator());
				target.Add(item.m_item);
				anyShown |= item.m_item.Available;
			}
			if (m_strip != null)
				m_strip.ResumeLayout(true);
		}
	}
}
