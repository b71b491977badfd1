// Stand-in for the ToolBoxLib sliding tool box control: tabs, each holding a list of items.
// It draws its tabs and the items of the open tab; a click on an item calls the click delegate,
// a click on a tab opens it and calls the tab-changed delegate.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ToolBoxLib
{
	public class ToolBoxTab
	{
		public string Caption = "";
		public ImageList ImgList;
		public int ImgIndex = -1;
		internal ArrayList m_items = new ArrayList();
	}

	public class ToolBoxItem
	{
		public string Caption = "";
		public int ImageIndex = -1;
	}

	public class ToolBox : Control
	{
		public delegate void OnToolBoxClick(int TabIndex, int ItemIndex);
		public delegate void OnToolBoxStateChanged(int State);
		public delegate void OnToolBoxTabChanged(int TabIndex);

		private OnToolBoxClick m_clickDelegate;
		private OnToolBoxStateChanged m_stateChangedDelegate;
		private OnToolBoxTabChanged m_tabChangedDelegate;
		private ArrayList m_tabs = new ArrayList();
		private int m_rowHeight;
		private int m_selectedTab;
		private int m_delayBeforeRetreat;

		/// <summary>The second argument is taken as the height of a tab or item row.</summary>
		public ToolBox(Size size, int rowHeight, ContextMenu contextMenu)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Size = size;
			m_rowHeight = Math.Max(1, rowHeight);
			ContextMenu = contextMenu;
		}

		public int DelayBeforeRetreat
		{
			get { return m_delayBeforeRetreat; }
			set { m_delayBeforeRetreat = value; }
		}

		public void SetClickDelegate(OnToolBoxClick d)
		{
			m_clickDelegate = d;
		}

		public void SetTabChangedDelegate(OnToolBoxTabChanged d)
		{
			m_tabChangedDelegate = d;
		}

		public void SetStateChangedDelegate(OnToolBoxStateChanged d)
		{
			m_stateChangedDelegate = d;
		}

		public void AddTab(ToolBoxTab tab)
		{
			m_tabs.Add(tab);
			Invalidate();
		}

		public void AddItem(ToolBoxItem item, int tabIndex)
		{
			((ToolBoxTab)m_tabs[tabIndex]).m_items.Add(item);
			Invalidate();
		}

		/// <summary>
		/// One row per tab header, with the items of the open tab under its header; each row is
		/// {tab index, item index}, item index -1 for a header.
		/// </summary>
		private ArrayList layoutRows()
		{
			ArrayList rows = new ArrayList();
			for (int t = 0; t < m_tabs.Count; t++)
			{
				rows.Add(new int[] { t, -1 });
				if (t == m_selectedTab)
				{
					for (int i = 0; i < ((ToolBoxTab)m_tabs[t]).m_items.Count; i++)
						rows.Add(new int[] { t, i });
				}
			}
			return rows;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ArrayList rows = layoutRows();
			for (int r = 0; r < rows.Count; r++)
			{
				int[] row = (int[])rows[r];
				ToolBoxTab tab = (ToolBoxTab)m_tabs[row[0]];
				Rectangle bounds = new Rectangle(0, r * m_rowHeight, Width, m_rowHeight);
				string caption;
				int imageIndex;
				if (row[1] < 0)
				{
					ControlPaint.DrawButton(e.Graphics, bounds, ButtonState.Normal);
					caption = tab.Caption;
					imageIndex = tab.ImgIndex;
				}
				else
				{
					ToolBoxItem item = (ToolBoxItem)tab.m_items[row[1]];
					caption = item.Caption;
					imageIndex = item.ImageIndex;
				}
				int textLeft = 4;
				if (tab.ImgList != null && imageIndex >= 0 && imageIndex < tab.ImgList.Images.Count)
				{
					tab.ImgList.Draw(e.Graphics, 2, bounds.Top + (m_rowHeight - tab.ImgList.ImageSize.Height) / 2, imageIndex);
					textLeft += tab.ImgList.ImageSize.Width + 2;
				}
				TextRenderer.DrawText(e.Graphics, caption, Font, new Rectangle(textLeft, bounds.Top, Width - textLeft, m_rowHeight), ForeColor,
					(row[1] < 0 ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left) | TextFormatFlags.VerticalCenter);
			}
		}

		/// <summary>
		/// A click on a header opens that tab and calls the tab-changed delegate; a click on an
		/// item calls the click delegate with its tab and item index.
		/// </summary>
		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			ArrayList rows = layoutRows();
			int r = e.Y / m_rowHeight;
			if (e.Y < 0 || r >= rows.Count)
				return;
			int[] row = (int[])rows[r];
			if (row[1] < 0)
			{
				m_selectedTab = row[0];
				Invalidate();
				if (m_tabChangedDelegate != null)
					m_tabChangedDelegate(row[0]);
			}
			else if (m_clickDelegate != null)
			{
				m_clickDelegate(row[0], row[1]);
			}
		}
	}
}
