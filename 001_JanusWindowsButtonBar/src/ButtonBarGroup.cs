using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// A group of the ButtonBar: a header and, when selected, its items or its container control.
	/// </summary>
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class ButtonBarGroup : Component
	{
		internal ButtonBarGroupCollection ownerCollection = null;
		internal int displayIndex = -1;
		internal ItemState state = ItemState.Normal;
		internal Rectangle bounds = Rectangle.Empty;

		private ButtonBarItemCollection items;
		private string text = String.Empty;
		private string key = String.Empty;
		private string toolTipText = String.Empty;
		private bool visible = true;
		private bool enabled = true;
		private bool selected = false;
		private bool container = false;
		private ButtonBarView view = ButtonBarView.LargeIcons;
		private ButtonBarContainerControl containerControl = null;
		private Image backgroundImage = null;
		private ImageDrawMode backgroundImageDrawMode = ImageDrawMode.Tile;
		private ButtonBarFormatStyle formatStyle = new ButtonBarFormatStyle();
		private Cursor cursor = null;
		private object tag = null;

		public ButtonBarGroup()
		{
			this.items = new ButtonBarItemCollection(this);
			// Any FormatStyle change relays out the owning bar.
			this.formatStyle.Changed += new EventHandler(this.formatStyle_Changed);
		}

		public ButtonBarGroup(string text) : this()
		{
			this.text = text;
		}

		private void formatStyle_Changed(object sender, EventArgs e)
		{
			this.Relayout();
		}

		private void Relayout()
		{
			if (this.ButtonBar != null)
				this.ButtonBar.ResetLayout();
		}

		[Browsable(false)]
		public ButtonBar ButtonBar
		{
			// This is null before the group is added and after it is removed.
			get { return this.ownerCollection == null ? null : this.ownerCollection.GetButtonBar(); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonBarItemCollection Items
		{
			get { return this.items; }
		}

		[Localizable(true), DefaultValue("")]
		public string Text
		{
			get { return this.text; }
			set
			{
				// Null is stored as an empty string, so Text is never null.
				this.text = value == null ? String.Empty : value;
				this.Relayout();
			}
		}

		[DefaultValue("")]
		public string Key
		{
			get { return this.key; }
			// Keys are compared with ==, so null is stored as an empty string.
			set { this.key = value == null ? String.Empty : value; }
		}

		[Localizable(true), DefaultValue("")]
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value == null ? String.Empty : value; }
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

		/// <summary>
		/// Hiding the selected group selects the first other visible group.
		/// </summary>
		[DefaultValue(true)]
		public bool Visible
		{
			get { return this.visible; }
			set
			{
				// An unchanged value returns early, so there is no reselection or relayout.
				if (this.visible == value)
					return;
				this.visible = value;
				ButtonBar bar = this.ButtonBar;
				if (bar == null)
					return;
				// The selection passes to the first other visible group in collection order. With
				// none, the hidden group stays selected.
				if (!value && this.selected)
				{
					foreach (ButtonBarGroup group in this.ownerCollection)
					{
						if (group != this && group.Visible)
						{
							bar.SelectedGroup = group;
							break;
						}
					}
				}
				bar.ResetLayout();
			}
		}

		/// <summary>
		/// This only sets the flag, with no reselection and no relayout.
		/// </summary>
		internal void SetVisible(bool value)
		{
			this.visible = value;
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; this.Relayout(); }
		}

		[Browsable(false)]
		public bool Selected
		{
			get { return this.selected; }
		}

		/// <summary>
		/// This only sets the flag. The bar's SelectedGroup is not changed here.
		/// </summary>
		internal void SetSelected(bool value)
		{
			this.selected = value;
		}

		[DefaultValue(ButtonBarView.LargeIcons)]
		public ButtonBarView View
		{
			get { return this.view; }
			set { this.view = value; this.Relayout(); }
		}

		/// <summary>
		/// A container group shows a ButtonBarContainerControl, which hosts child controls, in
		/// place of its items.
		/// </summary>
		[DefaultValue(false)]
		public bool Container
		{
			get { return this.container; }
			set
			{
				if (this.container == value)
					return;
				this.container = value;
				// Without a bar, the container control is set up when the group is inserted,
				// because OnInsertComplete calls UpdateContainerControl.
				if (this.ButtonBar != null)
					this.ButtonBar.UpdateContainerControl(this);
			}
		}

		[Browsable(false)]
		public ButtonBarContainerControl ContainerControl
		{
			get { return this.containerControl; }
			internal set { this.containerControl = value; }
		}

		[DefaultValue(null)]
		public Image BackgroundImage
		{
			get { return this.backgroundImage; }
			set { this.backgroundImage = value; this.Relayout(); }
		}

		[DefaultValue(ImageDrawMode.Tile)]
		public ImageDrawMode BackGroundImageDrawMode
		{
			get { return this.backgroundImageDrawMode; }
			set { this.backgroundImageDrawMode = value; this.Relayout(); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonBarFormatStyle FormatStyle
		{
			get { return this.formatStyle; }
		}

		public bool ShouldSerializeFormatStyle()
		{
			return this.formatStyle.ShouldSerialize();
		}

		public void ResetFormatStyle()
		{
			this.formatStyle.Reset();
		}

		/// <summary>
		/// The header's bounds in the ButtonBar's client coordinates.
		/// </summary>
		[Browsable(false)]
		public Rectangle Bounds
		{
			get { return this.bounds; }
		}

		public override string ToString()
		{
			return this.text;
		}
	}
}
