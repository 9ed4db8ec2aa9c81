using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// An item of a ButtonBarGroup: an image of the ButtonBar's image list and a text.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class ButtonBarItem : Component
	{
		internal ButtonBarItemCollection ownerCollection = null;
		internal int displayIndex = -1;
		internal ItemState state = ItemState.Normal;
		/// <summary>
		/// The whole item cell.
		/// </summary>
		internal Rectangle bounds = Rectangle.Empty;
		/// <summary>
		/// The part holding the image and the text.
		/// </summary>
		internal Rectangle innerBounds = Rectangle.Empty;

		private string text = String.Empty;
		private string key = String.Empty;
		private string toolTipText = String.Empty;
		private int imageIndex = -1;
		private bool visible = true;
		private bool enabled = true;
		private bool selected = false;
		private Cursor cursor = null;
		private object tag = null;

		public ButtonBarItem()
		{
		}

		public ButtonBarItem(string text) : this(text, -1)
		{
		}

		public ButtonBarItem(string text, int imageIndex)
		{
			this.text = text == null ? String.Empty : text;
			this.imageIndex = imageIndex;
		}

		private void Relayout()
		{
			if (this.ButtonBar != null)
				this.ButtonBar.ResetLayout();
		}

		[Browsable(false)]
		public ButtonBarGroup Group
		{
			get { return this.ownerCollection == null ? null : this.ownerCollection.GetGroup(); }
		}

		[Browsable(false)]
		public ButtonBar ButtonBar
		{
			get { return this.Group == null ? null : this.Group.ButtonBar; }
		}

		[Localizable(true), DefaultValue("")]
		public string Text
		{
			get { return this.text; }
			set
			{
				this.text = value == null ? String.Empty : value;
				this.Relayout();
			}
		}

		[DefaultValue("")]
		public string Key
		{
			get { return this.key; }
			set { this.key = value == null ? String.Empty : value; }
		}

		[Localizable(true), DefaultValue("")]
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value == null ? String.Empty : value; }
		}

		/// <summary>
		/// The index of the item's image in the ButtonBar's ImageList (LargeImageList in the
		/// LargeIcons view when one is set).
		/// </summary>
		[DefaultValue(-1)]
		public int ImageIndex
		{
			get { return this.imageIndex; }
			set
			{
				if (value < -1)
					throw new ArgumentOutOfRangeException();
				this.imageIndex = value;
				this.Relayout();
			}
		}

		[DefaultValue(null)]
		public Cursor Cursor
		{
			get { return this.cursor; }
			set { this.cursor = value; }
		}

		[DefaultValue(null)]
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible == value)
					return;
				this.visible = value;
				this.Relayout();
			}
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				this.enabled = value;
				if (this.ButtonBar != null)
					this.ButtonBar.Invalidate();
			}
		}

		[Browsable(false)]
		public bool Selected
		{
			get { return this.selected; }
		}

		internal void SetSelected(bool value)
		{
			this.selected = value;
		}

		/// <summary>
		/// The item's cell in the ButtonBar's client coordinates.
		/// </summary>
		[Browsable(false)]
		public Rectangle Bounds
		{
			get { return this.bounds; }
		}

		internal Rectangle GetBounds()
		{
			return this.bounds;
		}

		internal Rectangle GetInnerBounds()
		{
			return this.innerBounds;
		}

		/// <summary>
		/// The lowest edge the item draws on: the whole cell in LargeIcons view, else the inner part.
		/// </summary>
		internal int GetBottom()
		{
			if (this.Group != null && this.Group.View == ButtonBarView.LargeIcons)
				return this.bounds.Bottom;
			return this.innerBounds.Bottom;
		}

		public override string ToString()
		{
			return this.text;
		}
	}
}
