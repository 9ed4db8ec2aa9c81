using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Janus.Windows.ButtonBar.Internal;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// Layout, hit tests, scrolling and the group selection animation of the ButtonBar.
	/// </summary>
	public partial class ButtonBar
	{
		private const int LargeImageSize = 32;
		private const int SmallImageSize = 16;

		#region Layout

		private bool IsVertical
		{
			get { return orientation == ButtonBarOrientation.Vertical; }
		}

		private ArrayList GetVisibleGroups()
		{
			ArrayList list = new ArrayList();
			foreach (ButtonBarGroup group in groups)
			{
				if (group.Visible)
					list.Add(group);
			}
			return list;
		}

		private static ArrayList GetVisibleItems(ButtonBarGroup group)
		{
			ArrayList list = new ArrayList();
			if (group == null || group.Container)
				return list;
			foreach (ButtonBarItem item in group.Items)
			{
				if (item.Visible)
					list.Add(item);
			}
			return list;
		}

		private ButtonBarItem GetLastVisibleItem(ButtonBarGroup group)
		{
			ArrayList items = GetVisibleItems(group);
			if (items.Count == 0)
				return null;
			return (ButtonBarItem)items[items.Count - 1];
		}

		private int GetHeaderSize()
		{
			Font font = controlFormatStyle.Font != null ? controlFormatStyle.Font : Font;
			return font.Height + 10;
		}

		private void EnsureLayout()
		{
			if (!groupsLaidOut)
				LayoutGroups(selectedGroup);
			if (!itemsLaidOut)
				LayoutItems();
		}

		/// <summary>
		/// Places the headers: the open group and those before it at the start, the others at the
		/// end, and the items area between them.
		/// </summary>
		private void LayoutGroups(ButtonBarGroup open)
		{
			int border = ButtonBarRenderer.GetBorderWidth(EffectiveBorderStyle);
			Rectangle r = Rectangle.Inflate(ClientRectangle, -border, -border);
			int size = GetHeaderSize();
			ArrayList visible = GetVisibleGroups();
			int openIndex = visible.IndexOf(open);
			int start = IsVertical ? r.Top : r.Left;
			int end = IsVertical ? r.Bottom : r.Right;

			foreach (ButtonBarGroup group in groups)
				group.bounds = Rectangle.Empty;
			for (int i = 0; i <= openIndex; i++)
			{
				((ButtonBarGroup)visible[i]).bounds = IsVertical ? new Rectangle(r.Left, start, r.Width, size) : new Rectangle(start, r.Top, size, r.Height);
				start += size;
			}
			for (int i = visible.Count - 1; i > openIndex; i--)
			{
				end -= size;
				((ButtonBarGroup)visible[i]).bounds = IsVertical ? new Rectangle(r.Left, end, r.Width, size) : new Rectangle(end, r.Top, size, r.Height);
			}
			end = Math.Max(start, end);
			itemsArea = IsVertical ? Rectangle.FromLTRB(r.Left, start, r.Right, end) : Rectangle.FromLTRB(start, r.Top, end, r.Bottom);
			groupsLaidOut = true;
		}

		private ImageList GetImageList(ButtonBarView view)
		{
			if (view == ButtonBarView.LargeIcons && largeImageList != null)
				return largeImageList;
			return smallImageList;
		}

		private Image GetItemImage(ButtonBarItem item)
		{
			ImageList list = GetImageList(item.Group.View);
			if (list == null || item.ImageIndex < 0 || item.ImageIndex >= list.Images.Count)
				return null;
			return list.Images[item.ImageIndex];
		}

		/// <summary>
		/// Places the selected group's visible items one after another from firstVisibleItem;
		/// the items before it lie before the items area.
		/// </summary>
		private void LayoutItems()
		{
			itemsLaidOut = true;
			canScrollUp = false;
			canScrollDown = false;
			ArrayList items = GetVisibleItems(selectedGroup);
			if (items.Count == 0)
			{
				firstVisibleItem = null;
				return;
			}
			if (firstVisibleItem == null || !items.Contains(firstVisibleItem))
				firstVisibleItem = (ButtonBarItem)items[0];
			int first = items.IndexOf(firstVisibleItem);
			bool large = selectedGroup.View == ButtonBarView.LargeIcons;
			Font font = Font;

			Bitmap bitmap = new Bitmap(1, 1);
			Graphics g = Graphics.FromImage(bitmap);
			try
			{
				int[] sizes = new int[items.Count];
				int[] textWidths = new int[items.Count];
				int pos = IsVertical ? itemsArea.Top + 4 : itemsArea.Left + 4;
				for (int i = 0; i < items.Count; i++)
				{
					ButtonBarItem item = (ButtonBarItem)items[i];
					textWidths[i] = (int)Math.Ceiling(g.MeasureString(item.Text, font).Width);
					if (IsVertical)
						sizes[i] = large ? LargeImageSize + font.Height + 16 : Math.Max(SmallImageSize, font.Height) + 10;
					else
						sizes[i] = large ? Math.Max(LargeImageSize, textWidths[i]) + 12 : SmallImageSize + textWidths[i] + 16;
					if (i < first)
						pos -= sizes[i];
				}
				for (int i = 0; i < items.Count; i++)
				{
					SetItemBounds((ButtonBarItem)items[i], pos, sizes[i], textWidths[i], large, font);
					pos += sizes[i];
				}
				canScrollUp = first > 0;
				canScrollDown = IsVertical ? pos - 4 > itemsArea.Bottom : pos - 4 > itemsArea.Right;
			}
			finally
			{
				g.Dispose();
				bitmap.Dispose();
			}
		}

		/// <summary>
		/// The cell of an item and its inner part: in LargeIcons the frame around the image, in
		/// SmallIcons the image and the text.
		/// </summary>
		private void SetItemBounds(ButtonBarItem item, int pos, int size, int textWidth, bool large, Font font)
		{
			Rectangle a = itemsArea;
			if (IsVertical)
				item.bounds = new Rectangle(a.Left, pos, a.Width, size);
			else
				item.bounds = new Rectangle(pos, a.Top, size, a.Height);
			Rectangle b = item.bounds;
			if (large)
			{
				item.innerBounds = new Rectangle(b.Left + (b.Width - LargeImageSize) / 2 - 3, b.Top + 2, LargeImageSize + 6, LargeImageSize + 6);
			}
			else
			{
				int height = Math.Max(SmallImageSize, font.Height) + 6;
				int width = Math.Min(SmallImageSize + textWidth + 12, b.Width - 4);
				item.innerBounds = new Rectangle(b.Left + 2, b.Top + (IsVertical ? 2 : 4), width, height);
			}
		}

		/// <summary>
		/// Shows the scroll buttons at both ends of the items area when the items overflow it.
		/// </summary>
		private void LayoutScrollButtons()
		{
			bool show = groupAnimation == 0 && selectedGroup != null && !selectedGroup.Container
				&& (canScrollUp || canScrollDown) && itemsArea.Width > 20 && itemsArea.Height > 20;
			if (show)
			{
				if (IsVertical)
				{
					scrollUpButton.Location = new Point(itemsArea.Right - 18, itemsArea.Top + 2);
					scrollDownButton.Location = new Point(itemsArea.Right - 18, itemsArea.Bottom - 18);
				}
				else
				{
					scrollUpButton.Location = new Point(itemsArea.Left + 2, itemsArea.Bottom - 18);
					scrollDownButton.Location = new Point(itemsArea.Right - 18, itemsArea.Bottom - 18);
				}
			}
			if (Enabled)
			{
				scrollUpButton.SetEnabled(canScrollUp);
				scrollDownButton.SetEnabled(canScrollDown);
			}
			else
			{
				scrollUpEnabled = canScrollUp;
				scrollDownEnabled = canScrollDown;
			}
			if (scrollUpButton.Visible != show)
				scrollUpButton.Visible = show;
			if (scrollDownButton.Visible != show)
				scrollDownButton.Visible = show;
		}

		/// <summary>
		/// Shows the selected group's container over the items area and hides the others.
		/// </summary>
		private void UpdateContainerControls()
		{
			foreach (ButtonBarGroup group in groups)
			{
				ButtonBarContainerControl container = group.ContainerControl;
				if (container == null)
					continue;
				bool show = group == selectedGroup && group.Visible && groupAnimation == 0;
				if (show && container.Bounds != itemsArea)
				{
					container.layoutEnabled = false;
					container.Bounds = itemsArea;
					container.layoutEnabled = true;
				}
				if (container.Visible != show)
					container.Visible = show;
			}
		}

		#endregion

		#region Hit tests

		/// <summary>
		/// The visible group whose header holds the point, or null.
		/// </summary>
		public ButtonBarGroup GetGroupAt(int x, int y)
		{
			EnsureLayout();
			foreach (ButtonBarGroup group in groups)
			{
				if (group.Visible && group.bounds.Contains(x, y))
					return group;
			}
			return null;
		}

		/// <summary>
		/// The selected group's item under the point, or null. The whole cell answers in LargeIcons
		/// view and with FullItem selection, else only the image and text.
		/// </summary>
		public ButtonBarItem GetItemAt(int x, int y)
		{
			EnsureLayout();
			if (groupAnimation != 0 || !itemsArea.Contains(x, y))
				return null;
			foreach (ButtonBarItem item in GetVisibleItems(selectedGroup))
			{
				Rectangle r = item.innerBounds;
				if (selectedGroup.View == ButtonBarView.LargeIcons || selectionArea == SelectionArea.FullItem)
					r = item.bounds;
				if (r.Contains(x, y))
					return item;
			}
			return null;
		}

		/// <summary>
		/// 1 when the point is in the strip at the start of the items area and the items can
		/// scroll back, 2 in the strip at the end when they can scroll on, else 0.
		/// </summary>
		private int GetScrollZone(int x, int y)
		{
			EnsureLayout();
			int pos = IsVertical ? y : x;
			int start = IsVertical ? itemsArea.Top : itemsArea.Left;
			int end = IsVertical ? itemsArea.Bottom : itemsArea.Right;
			if (canScrollUp && pos < start + 12)
				return 1;
			if (canScrollDown && pos >= end - 12)
				return 2;
			return 0;
		}

		#endregion

		#region Scrolling

		private void ScrollBy(int step)
		{
			EnsureLayout();
			ArrayList items = GetVisibleItems(selectedGroup);
			int index = items.IndexOf(firstVisibleItem) + step;
			if (index < 0 || index >= items.Count || items.IndexOf(firstVisibleItem) < 0)
				return;
			SetHotItem(null);
			firstVisibleItem = (ButtonBarItem)items[index];
			LayoutItems();
			LayoutScrollButtons();
			Invalidate(itemsArea);
		}

		/// <summary>
		/// Scrolls the selected group's items on by one item.
		/// </summary>
		internal void ScrollDown()
		{
			ScrollBy(1);
		}

		/// <summary>
		/// Scrolls the selected group's items back by one item.
		/// </summary>
		internal void ScrollUp()
		{
			ScrollBy(-1);
		}

		#endregion

		#region Hot state

		/// <summary>
		/// Moves the hover look to an item; the item it leaves goes back to Normal, or to Selected
		/// when it is the highlighted selected item.
		/// </summary>
		private void SetHotItem(ButtonBarItem item)
		{
			if (hotItem == item)
				return;
			if (hotItem != null)
			{
				hotItem.state = (hotItem == selectedItem && highlightSelectedItem) ? ItemState.Selected : ItemState.Normal;
				InvalidateItem(hotItem);
			}
			hotItem = item;
			if (hotItem != null)
			{
				if (hotItem.state == ItemState.Normal && hotItem.Enabled)
					hotItem.state = ItemState.Focus;
				InvalidateItem(hotItem);
			}
		}

		private void InvalidateItem(ButtonBarItem item)
		{
			Invalidate(Rectangle.Inflate(item.GetBounds(), 2, 2));
		}

		#endregion

		#region Group animation

		/// <summary>
		/// Slides the headers from their places to those they take with the group open, then
		/// selects it. When SelectingGroup cancels, the headers go back.
		/// </summary>
		private void AnimateGroupSelection(ButtonBarGroup group)
		{
			EnsureLayout();
			ArrayList visible = GetVisibleGroups();
			Rectangle[] from = new Rectangle[visible.Count];
			for (int i = 0; i < visible.Count; i++)
				from[i] = ((ButtonBarGroup)visible[i]).bounds;
			LayoutGroups(group);
			Rectangle[] to = new Rectangle[visible.Count];
			for (int i = 0; i < visible.Count; i++)
				to[i] = ((ButtonBarGroup)visible[i]).bounds;

			const int steps = 8;
			try
			{
				for (int step = 1; step <= steps; step++)
				{
					long ticks = DateTime.Now.Ticks;
					groupAnimation = step;
					for (int i = 0; i < visible.Count; i++)
					{
						Rectangle a = from[i];
						Rectangle b = to[i];
						((ButtonBarGroup)visible[i]).bounds = new Rectangle(a.X + (b.X - a.X) * step / steps, a.Y + (b.Y - a.Y) * step / steps, b.Width, b.Height);
					}
					if (step == 1)
					{
						LayoutScrollButtons();
						UpdateContainerControls();
					}
					Invalidate();
					Update();
					while (!HasElapsedSince(ticks))
						Thread.Sleep(1);
				}
			}
			finally
			{
				groupAnimation = 0;
			}
			SelectedGroup = group;
			if (!groupSelectionCommitted)
				ResetLayout();
		}

		#endregion
	}
}
