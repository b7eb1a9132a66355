// Stand-in for Renvaren.Controls.CommonControls (TabControl, TabPage, TabItem): a strip of image items (thumbnails)
// of which one is selected by a tap, painted in OnPaint.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.CommonControls
{
	public enum Alignment
	{
		Beginning = 0
	}

	public enum ToolbarItemSizeType
	{
		Custom = 1
	}

	public class SelectionChaningEventArgs : CancelEventArgs
	{
		public SelectionChaningEventArgs(int newIndex)
		{
			NewIndex = newIndex;
		}

		public int NewIndex { get; private set; }
	}

	/// <summary>The item that stands for a page in the strip.</summary>
	public class TabItem
	{
		public Size CustomSize { get; set; }
		public ToolbarItemSizeType ItemSizeType { get; set; }
		public Image ImageDefault { get; set; }
		public bool StretchImage { get; set; }
	}

	public class TabPage : Panel
	{
		readonly TabItem tabItem = new TabItem();

		public TabItem TabItem { get { return tabItem; } }
	}

	public class TabPageCollection : Collection<TabPage>
	{
		readonly TabControl owner;

		internal TabPageCollection(TabControl owner) { this.owner = owner; }

		protected override void InsertItem(int index, TabPage item) { base.InsertItem(index, item); owner.PagesChanged(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); owner.PagesChanged(); }
		protected override void SetItem(int index, TabPage item) { base.SetItem(index, item); owner.PagesChanged(); }
		protected override void ClearItems() { base.ClearItems(); owner.PagesChanged(); }
	}

	public class TabControl : Control, ISupportInitialize
	{
		/// <summary>Designer code brackets its settings with BeginInit/EndInit.</summary>
		public void BeginInit() { SuspendLayout(); }

		public void EndInit()
		{
			ResumeLayout(false);
			Invalidate();
		}

		readonly TabPageCollection pages;
		int selectedIndex = -1;
		int scroll;

		public TabControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
			pages = new TabPageCollection(this);
			TabSpacing = 2;
		}

		public TabPageCollection TabPages { get { return pages; } }
		public Alignment ItemsAlignment { get; set; }
		public int MarginAtBegin { get; set; }
		public int MarginAtEnd { get; set; }
		public bool SelectBeforeScrolling { get; set; }
		public int TabSpacing { get; set; }
		public Size ToolbarSize { get; set; }

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < -1 || value >= pages.Count) value = -1;
				selectedIndex = value;
				EnsureShown(value);
				Invalidate();
			}
		}

		internal void PagesChanged()
		{
			if (selectedIndex >= pages.Count) selectedIndex = pages.Count - 1;
			Invalidate();
		}

		Size ItemSize(TabPage p)
		{
			Size s = p.TabItem.CustomSize;
			if (p.TabItem.ItemSizeType != ToolbarItemSizeType.Custom || s.Width <= 0 || s.Height <= 0)
			{
				Image img = p.TabItem.ImageDefault;
				s = img != null ? img.Size : new Size(ClientSize.Height, ClientSize.Height);
			}
			return s;
		}

		Rectangle ItemBounds(int index)
		{
			int x = MarginAtBegin - scroll;
			for (int i = 0; i < index; i++) x += ItemSize(pages[i]).Width + TabSpacing;
			Size s = ItemSize(pages[index]);
			return new Rectangle(x, (ClientSize.Height - s.Height) / 2, s.Width, s.Height);
		}

		void EnsureShown(int index)
		{
			if (index < 0) return;
			Rectangle r = ItemBounds(index);
			if (r.X < 0) scroll += r.X - MarginAtBegin;
			else if (r.Right > ClientSize.Width - MarginAtEnd) scroll += r.Right - (ClientSize.Width - MarginAtEnd);
			if (scroll < 0) scroll = 0;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			for (int i = 0; i < pages.Count; i++)
			{
				if (ItemBounds(i).Contains(e.Location))
				{
					SelectedIndex = i;
					break;
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			using (SolidBrush b = new SolidBrush(BackColor)) g.FillRectangle(b, ClientRectangle);
			for (int i = 0; i < pages.Count; i++)
			{
				Rectangle r = ItemBounds(i);
				if (r.Right < 0 || r.X > ClientSize.Width) continue;
				TabPage p = pages[i];
				Image img = p.TabItem.ImageDefault;
				if (img != null)
				{
					Rectangle dest = r;
					if (!p.TabItem.StretchImage)
						dest = new Rectangle(r.X + (r.Width - img.Width) / 2, r.Y + (r.Height - img.Height) / 2, img.Width, img.Height);
					try { g.DrawImage(img, dest, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel); }
					catch (ObjectDisposedException) { }
				}
				else
				{
					using (SolidBrush b = new SolidBrush(p.BackColor)) g.FillRectangle(b, r);
				}
				if (i == selectedIndex)
					using (Pen pen = new Pen(SystemColors.Highlight, 2)) g.DrawRectangle(pen, r.X + 1, r.Y + 1, r.Width - 2, r.Height - 2);
			}
			base.OnPaint(e);
		}
	}
}
