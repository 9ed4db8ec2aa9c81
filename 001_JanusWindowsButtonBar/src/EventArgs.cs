using System;
using System.ComponentModel;
using System.Drawing;

namespace Janus.Windows.ButtonBar
{
	public delegate void ItemEventHandler(object sender, ItemEventArgs e);
	public delegate void GroupEventHandler(object sender, GroupEventArgs e);
	public delegate void ItemCancelEventHandler(object sender, ItemCancelEventArgs e);
	public delegate void GroupCancelEventHandler(object sender, GroupCancelEventArgs e);
	public delegate void DrawButtonBarAreaEventHandler(object sender, DrawButtonBarAreaEventArgs e);
	public delegate void DrawButtonBarItemEventHandler(object sender, DrawButtonBarItemEventArgs e);

	public class ItemEventArgs : EventArgs
	{
		private ButtonBarItem item;

		public ItemEventArgs(ButtonBarItem item)
		{
			this.item = item;
		}

		public ButtonBarItem Item
		{
			get { return this.item; }
		}
	}

	public class GroupEventArgs : EventArgs
	{
		private ButtonBarGroup group;

		public GroupEventArgs(ButtonBarGroup group)
		{
			this.group = group;
		}

		public ButtonBarGroup Group
		{
			get { return this.group; }
		}
	}

	/// <summary>
	/// Raised before an item is selected; setting Cancel keeps the current selection.
	/// </summary>
	public class ItemCancelEventArgs : CancelEventArgs
	{
		private ButtonBarItem item;

		public ItemCancelEventArgs(ButtonBarItem item)
		{
			this.item = item;
		}

		public ButtonBarItem Item
		{
			get { return this.item; }
		}
	}

	/// <summary>
	/// Raised before a group is selected; setting Cancel keeps the current group.
	/// </summary>
	public class GroupCancelEventArgs : CancelEventArgs
	{
		private ButtonBarGroup group;

		public GroupCancelEventArgs(ButtonBarGroup group)
		{
			this.group = group;
		}

		public ButtonBarGroup Group
		{
			get { return this.group; }
		}
	}

	/// <summary>
	/// Lets a handler draw an area of the control; setting Handled skips the default drawing.
	/// </summary>
	public class DrawButtonBarAreaEventArgs : HandledEventArgs
	{
		private Graphics graphics;
		private ButtonBar buttonBar;
		private ButtonBarArea area;
		private ButtonBarState state;
		private ButtonBarGroup group;
		private Rectangle bounds;

		public DrawButtonBarAreaEventArgs(Graphics graphics, ButtonBar buttonBar, ButtonBarArea area, ButtonBarState state, ButtonBarGroup group)
		{
			this.graphics = graphics;
			this.buttonBar = buttonBar;
			this.area = area;
			this.state = state;
			this.group = group;
			// Header uses the group's Bounds. Background uses the container's own client area when
			// there is one, else the bar's ItemsArea. Border, or a header with no group, uses the
			// bar's client area, so buttonBar must not be null on those paths. Bounds is fixed
			// here and does not follow later layout.
			if (area == ButtonBarArea.GroupHeader && group != null)
				this.bounds = group.Bounds;
			else if (area == ButtonBarArea.GroupBackground && group != null && group.ContainerControl != null)
				this.bounds = group.ContainerControl.ClientRectangle;
			else if (area == ButtonBarArea.GroupBackground)
				this.bounds = buttonBar.ItemsArea;
			else
				this.bounds = buttonBar.ClientRectangle;
		}

		public Graphics Graphics { get { return this.graphics; } }
		public ButtonBar ButtonBar { get { return this.buttonBar; } }
		public ButtonBarArea Area { get { return this.area; } }
		public ButtonBarState State { get { return this.state; } }
		public ButtonBarGroup Group { get { return this.group; } }
		public Rectangle Bounds { get { return this.bounds; } }
	}

	/// <summary>
	/// Lets a handler draw an item; setting Handled skips the default drawing.
	/// </summary>
	public class DrawButtonBarItemEventArgs : HandledEventArgs
	{
		private Graphics graphics;
		private ButtonBarItem item;
		private Rectangle bounds;
		private ItemState state;

		/// <summary>
		/// Bounds comes from the caller and is not derived from the item here.
		/// </summary>
		public DrawButtonBarItemEventArgs(Graphics graphics, ButtonBarItem item, Rectangle bounds, ItemState state)
		{
			this.graphics = graphics;
			this.item = item;
			this.bounds = bounds;
			this.state = state;
		}

		public Graphics Graphics { get { return this.graphics; } }
		public ButtonBarItem Item { get { return this.item; } }
		public Rectangle Bounds { get { return this.bounds; } }
		public ItemState State { get { return this.state; } }
	}
}
