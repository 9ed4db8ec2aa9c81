using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.ButtonBar.Internal;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// The ButtonBar's fields, constructor, events and the properties the other partial files use.
	/// </summary>
	public partial class ButtonBar
	{
		#region Fields

		private ButtonBarGroupCollection groups;
		private ButtonBarGroup selectedGroup = null;
		private ButtonBarItem selectedItem = null;
		private ButtonBarGroup hotGroup = null;
		private ButtonBarItem hotItem = null;
		private ButtonBarItem pressedItem = null;
		/// <summary>
		/// The first item drawn at the start of the items area; the items before it are scrolled out.
		/// </summary>
		private ButtonBarItem firstVisibleItem = null;
		/// <summary>
		/// Set by LayoutGroups. Items, hit tests, scroll buttons and containers all read it.
		/// </summary>
		private Rectangle itemsArea = Rectangle.Empty;
		/// <summary>
		/// False marks that part as stale; EnsureLayout redoes only the stale part.
		/// </summary>
		private bool groupsLaidOut = false;
		private bool itemsLaidOut = false;
		/// <summary>
		/// Set by LayoutItems from the current first item and the overflow.
		/// </summary>
		private bool canScrollUp = false;
		private bool canScrollDown = false;

		private ButtonBarOrientation orientation = ButtonBarOrientation.Vertical;
		private SelectionArea selectionArea = SelectionArea.ImageAndText;
		private GroupAppearance groupAppearance = GroupAppearance.Light3D;
		private BorderStyle borderStyle = BorderStyle.Light3D;
		private Color flatBorderColor = SystemColors.ControlDark;
		private ImageDrawMode backgroundImageDrawMode = ImageDrawMode.Tile;
		private VisualStyle visualStyle = VisualStyle.Standard;
		private ThemedArea themedAreas = ThemedArea.All;
		private OwnerDrawnArea ownerDrawnArea = OwnerDrawnArea.None;
		private bool useThemes = false;
		private float defaultBlend = 0f;
		private bool highlightSelectedItem = true;
		private bool showToolTips = true;
		private bool suspendGroupAnimation = false;
		/// <summary>
		/// The running step of a group selection animation; 0 when none runs.
		/// </summary>
		private int groupAnimation = 0;
		/// <summary>
		/// Read after the animation's SelectedGroup call to tell whether the new group was kept.
		/// </summary>
		private bool groupSelectionCommitted = true;
		private ImageList smallImageList = null;
		private ImageList largeImageList = null;

		/// <summary>
		/// The header images of the themed look, handed to the VisualStylesHelper.
		/// </summary>
		private ImageList imageList;
		private VisualStylesHelper visualStylesHelper = null;
		private ButtonBarRenderer renderer = new ButtonBarRenderer();
		private ButtonBarScrollButton scrollUpButton;
		private ButtonBarScrollButton scrollDownButton;
		/// <summary>
		/// Hold the scroll states while the control is disabled, in place of the buttons' own
		/// state.
		/// </summary>
		private bool scrollUpEnabled = false;
		private bool scrollDownEnabled = false;
		private ToolTip toolTip = null;
		private int itemToolTipIndex = -1;
		private int groupToolTipIndex = -1;
		private Cursor savedCursor = null;
		private TextBox renameTextBox;
		private IPopup activePopup = null;
		private Point lastMousePoint = Point.Empty;

		private ButtonBarFormatStyle controlFormatStyle = new ButtonBarFormatStyle();
		private ButtonBarFormatStyle hoverGroupFormatStyle = new ButtonBarFormatStyle();
		private int alpha = -1;
		/// <summary>
		/// Never Empty, since the setter rejects it; the per-color modes fall back to it.
		/// </summary>
		private AlphaMode alphaMode = AlphaMode.Opaque;
		/// <summary>
		/// Empty means the background follows AlphaMode.
		/// </summary>
		private AlphaMode backColorAlphaMode = AlphaMode.Empty;
		private AlphaMode foreColorAlphaMode = AlphaMode.Empty;

		// Drag and drop.
		private DragMode dragMode = DragMode.Automatic;
		private DragStyle dragStyle = DragStyle.Automatic;
		private bool allowDragGroups = true;
		private Point dragStartPoint = Point.Empty;
		private ButtonBarItem dragItem = null;
		private ButtonBarGroup dragGroup = null;
		private bool cancelDrag = false;
		private bool dragFeedbackSuspended = false;
		private Timer dragTimer;
		private bool autoScrollActive = false;
		private bool autoScrollUp = false;
		private bool autoScrollDown = false;
		private bool groupHoverActive = false;
		private ButtonBarGroup hoverTargetGroup = null;
		/// <summary>
		/// -1 means no mark. RestoreDragState puts all three back to -1, and DropItem ignores a -1
		/// index.
		/// </summary>
		private int markedGroupIndex = -1;
		private int markedItemIndex = -1;
		private int insertionIndex = -1;
		private bool insertAfter = false;
		private bool markedInsertAfter = false;

		#endregion

		#region Constructor

		public ButtonBar()
		{
			// The control paints itself fully in WM_PAINT with double buffering and repaints
			// entirely on resize.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);

			// The collection is created before the styles and buttons, with this control as its
			// owner.
			groups = new ButtonBarGroupCollection(this);
			// A change to either style lays the control out again, since the header size depends
			// on the font.
			controlFormatStyle.Changed += new EventHandler(formatStyle_Changed);
			hoverGroupFormatStyle.Changed += new EventHandler(formatStyle_Changed);
			imageList = VisualStylesHelper.CreateHeaderImages();

			scrollUpButton = new ButtonBarScrollButton(this, true);
			scrollDownButton = new ButtonBarScrollButton(this, false);
			// As child controls, the scroll buttons are placed by LayoutScrollButtons and are
			// disposed with the control.
			Controls.Add(scrollUpButton);
			Controls.Add(scrollDownButton);

			renameTextBox = new TextBox();
			renameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			// No Interval is set here, so the Timer's default applies.
			dragTimer = new Timer();
			dragTimer.Tick += new EventHandler(dragTimer_Tick);
		}

		private void formatStyle_Changed(object sender, EventArgs e)
		{
			ResetLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The scroll buttons are not disposed here; as child controls they are disposed by
				// base.Dispose.
				dragTimer.Dispose();
				imageList.Dispose();
				renameTextBox.Dispose();
				if (toolTip != null)
				{
					toolTip.Dispose();
					toolTip = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region ISupportInitialize

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			// Layout runs once after designer initialization ends, not on each property set during
			// it.
			ResetLayout();
		}

		#endregion

		#region Events

		[Description("Occurs when an item is clicked.")]
		public event ItemEventHandler ItemClick;
		[Description("Occurs when a group header is clicked.")]
		public event GroupEventHandler GroupClick;
		[Description("Occurs before an item is selected; the selection can be cancelled.")]
		public event ItemCancelEventHandler SelectingItem;
		[Description("Occurs after the selected item changed.")]
		public event EventHandler ItemSelected;
		[Description("Occurs before a group is selected; the selection can be cancelled.")]
		public event GroupCancelEventHandler SelectingGroup;
		[Description("Occurs after the selected group changed.")]
		public event EventHandler GroupSelected;

		/// <summary>
		/// Stored in the Events list under its own static key, not in a field.
		/// </summary>
		public event GroupEventHandler GroupAdded
		{
			add { Events.AddHandler(EventGroupAdded, value); }
			remove { Events.RemoveHandler(EventGroupAdded, value); }
		}

		public event GroupEventHandler GroupRemoved
		{
			add { Events.AddHandler(EventGroupRemoved, value); }
			remove { Events.RemoveHandler(EventGroupRemoved, value); }
		}

		[Description("Occurs when an item needs to be drawn and OwnerDrawnArea includes Item.")]
		public event DrawButtonBarItemEventHandler DrawItem
		{
			add { Events.AddHandler(EventDrawItem, value); }
			remove { Events.RemoveHandler(EventDrawItem, value); }
		}

		[Description("Occurs when a group header needs to be drawn and OwnerDrawnArea includes GroupHeader.")]
		public event DrawButtonBarAreaEventHandler DrawGroup
		{
			add { Events.AddHandler(EventDrawGroup, value); }
			remove { Events.RemoveHandler(EventDrawGroup, value); }
		}

		[Description("Occurs when a group's background needs to be drawn and OwnerDrawnArea includes GroupBackground.")]
		public event DrawButtonBarAreaEventHandler DrawArea
		{
			add { Events.AddHandler(EventDrawArea, value); }
			remove { Events.RemoveHandler(EventDrawArea, value); }
		}

		[Description("Occurs when the control's border needs to be drawn and OwnerDrawnArea includes Border.")]
		public event DrawButtonBarAreaEventHandler DrawControl
		{
			add { Events.AddHandler(EventDrawControl, value); }
			remove { Events.RemoveHandler(EventDrawControl, value); }
		}

		protected virtual void OnItemClick(ItemEventArgs e)
		{
			if (ItemClick != null)
				ItemClick(this, e);
		}

		protected virtual void OnGroupClick(GroupEventArgs e)
		{
			if (GroupClick != null)
				GroupClick(this, e);
		}

		protected virtual void OnSelectingItem(ItemCancelEventArgs e)
		{
			if (SelectingItem != null)
				SelectingItem(this, e);
		}

		protected virtual void OnItemSelected(EventArgs e)
		{
			if (ItemSelected != null)
				ItemSelected(this, e);
		}

		protected virtual void OnSelectingGroup(GroupCancelEventArgs e)
		{
			if (SelectingGroup != null)
				SelectingGroup(this, e);
		}

		protected virtual void OnGroupSelected(EventArgs e)
		{
			if (GroupSelected != null)
				GroupSelected(this, e);
		}

		internal void OnGroupAdded(GroupEventArgs e)
		{
			GroupEventHandler handler = (GroupEventHandler)Events[EventGroupAdded];
			if (handler != null)
				handler(this, e);
		}

		internal void OnGroupRemoved(GroupEventArgs e)
		{
			GroupEventHandler handler = (GroupEventHandler)Events[EventGroupRemoved];
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnDrawItem(DrawButtonBarItemEventArgs e)
		{
			DrawButtonBarItemEventHandler handler = (DrawButtonBarItemEventHandler)Events[EventDrawItem];
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnDrawGroup(DrawButtonBarAreaEventArgs e)
		{
			DrawButtonBarAreaEventHandler handler = (DrawButtonBarAreaEventHandler)Events[EventDrawGroup];
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Raises DrawArea for a group's background, in the items area or in a group container.
		/// </summary>
		protected internal virtual void OnPaintAreaBackground(DrawButtonBarAreaEventArgs e)
		{
			DrawButtonBarAreaEventHandler handler = (DrawButtonBarAreaEventHandler)Events[EventDrawArea];
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnDrawControl(DrawButtonBarAreaEventArgs e)
		{
			DrawButtonBarAreaEventHandler handler = (DrawButtonBarAreaEventHandler)Events[EventDrawControl];
			if (handler != null)
				handler(this, e);
		}

		#endregion

		#region Properties

		[Browsable(false)]
		public ButtonBarState State
		{
			// The state follows Enabled only.
			get { return Enabled ? ButtonBarState.Normal : ButtonBarState.Disabled; }
		}

		internal Rectangle ItemsArea
		{
			get { return itemsArea; }
		}

		[DefaultValue(ButtonBarOrientation.Vertical)]
		[Description("Whether groups and items are laid out top to bottom or left to right.")]
		public ButtonBarOrientation Orientation
		{
			get { return orientation; }
			set
			{
				if (orientation != value)
				{
					orientation = value;
					ResetLayout();
				}
			}
		}

		[DefaultValue(SelectionArea.ImageAndText)]
		[Description("The part of an item that answers the mouse and shows the selection.")]
		public SelectionArea SelectionArea
		{
			get { return selectionArea; }
			set
			{
				// This resets the layout even when the value is unchanged.
				selectionArea = value;
				ResetLayout();
			}
		}

		[DefaultValue(DragStyle.Automatic)]
		public DragStyle DragStyle
		{
			get { return dragStyle; }
			set { dragStyle = value; }
		}

		[DefaultValue(true)]
		[Description("Whether the selected item stays drawn as selected.")]
		public bool HighlightSelectedItem
		{
			get { return highlightSelectedItem; }
			set
			{
				// Turning highlighting off puts the selected item back to Normal, even if it is
				// hot; turning it on makes it Selected.
				highlightSelectedItem = value;
				if (selectedItem != null)
					selectedItem.state = value ? ItemState.Selected : ItemState.Normal;
				Invalidate();
			}
		}

		[DefaultValue(false)]
		[Description("Whether a click on a group header selects the group at once, without the animation.")]
		public bool SuspendGroupAnimation
		{
			get { return suspendGroupAnimation; }
			set { suspendGroupAnimation = value; }
		}

		[DefaultValue(null)]
		[Description("The images of the items in the SmallIcons view (and in LargeIcons when no LargeImageList is set).")]
		public ImageList SmallImageList
		{
			get { return smallImageList; }
			set
			{
				smallImageList = value;
				ResetLayout();
			}
		}

		[DefaultValue(null)]
		[Description("The images of the items in the LargeIcons view.")]
		public ImageList LargeImageList
		{
			get { return largeImageList; }
			set
			{
				largeImageList = value;
				ResetLayout();
			}
		}

		[DefaultValue(ImageDrawMode.Tile)]
		public ImageDrawMode BackgroundImageDrawMode
		{
			get { return backgroundImageDrawMode; }
			set
			{
				backgroundImageDrawMode = value;
				Invalidate();
			}
		}

		[DefaultValue(VisualStyle.Standard)]
		[Description("The look of the ThemedAreas: the system's visual styles or Office2003.")]
		public VisualStyle VisualStyle
		{
			get { return visualStyle; }
			set
			{
				if (visualStyle != value)
				{
					visualStyle = value;
					ResetLayout();
				}
			}
		}

		[Description("The ButtonBarFormatStyle object used to draw the groups' headers.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonBarFormatStyle FormatStyle
		{
			get { return controlFormatStyle; }
		}

		public bool ShouldSerializeFormatStyle()
		{
			return controlFormatStyle.ShouldSerialize();
		}

		public void ResetFormatStyle()
		{
			controlFormatStyle.Reset();
		}

		#endregion

		/// <summary>
		/// Forgets an item that left its group.
		/// </summary>
		internal void ForgetItem(ButtonBarItem item)
		{
			if (item == selectedItem)
			{
				selectedItem.SetSelected(false);
				selectedItem.state = ItemState.Normal;
				selectedItem = null;
			}
			if (item == hotItem)
				hotItem = null;
			if (item == pressedItem)
				pressedItem = null;
			if (item == dragItem)
				dragItem = null;
			// Always cleared, so the next LayoutItems starts again at the first visible item.
			firstVisibleItem = null;
		}

		/// <summary>
		/// Forgets a group that left the ButtonBar; when it was selected the first other visible
		/// group is selected.
		/// </summary>
		internal void ForgetGroup(ButtonBarGroup group)
		{
			if (group == hotGroup)
				hotGroup = null;
			if (group == dragGroup)
				dragGroup = null;
			// The items are forgotten before the selection moves, so no selected, hot, pressed or
			// dragged reference stays on them.
			foreach (ButtonBarItem item in group.Items)
				ForgetItem(item);
			if (group == selectedGroup)
			{
				group.SetSelected(false);
				// The selection is cleared first. Groups outside the collection or hidden are
				// skipped, and if none is left selectedGroup stays null.
				selectedGroup = null;
				foreach (ButtonBarGroup other in groups)
				{
					if (other != group && other.ownerCollection != null && other.Visible)
					{
						SelectedGroup = other;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Makes a hidden group visible, laying the control out again when asked.
		/// </summary>
		private void ShowGroup(ButtonBarGroup group, bool layout)
		{
			group.SetVisible(true);
			if (layout)
				ResetLayout();
		}

		/// <summary>
		/// A themed area takes the chosen visual style; every other area is drawn plain.
		/// </summary>
		internal VisualStyle GetVisualStyle(ThemedArea area)
		{
			if (IsThemed(area))
				return visualStyle;
			return VisualStyle.Standard;
		}

		/// <summary>
		/// The style every header style is combined over: the system colors, the control's font
		/// and blend, and its alpha settings.
		/// </summary>
		private ButtonBarFormatStyle CreateBaseFormatStyle()
		{
			ButtonBarFormatStyle style = new ButtonBarFormatStyle();
			// The base style takes the resolved background and foreground modes, never Empty.
			style.SetValues(alpha, AlphaModeBackground, AlphaModeForeground);
			style.BackColor = SystemColors.Control;
			style.ForeColor = SystemColors.ControlText;
			style.BlendColor = SystemColors.Window;
			style.Blend = defaultBlend;
			// The control's Font at the time of the call; a later font change needs a new base
			// style.
			style.Font = Font;
			return style;
		}
	}
}
