using System;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// How colors are drawn: as they are, not at all, or with the Alpha level.
	/// </summary>
	public enum AlphaMode
	{
		Empty,
		Opaque,
		Transparent,
		UseAlpha
	}

	/// <summary>
	/// Whether the user can drag items and groups, and whether a drop moves them.
	/// </summary>
	public enum DragMode
	{
		Automatic,
		AutomaticNoMove
	}

	/// <summary>
	/// How a drop target is shown while an item is dragged.
	/// </summary>
	public enum DragStyle
	{
		Automatic,
		InvertedRect
	}

	public enum ButtonBarOrientation
	{
		Vertical,
		Horizontal
	}

	public enum ButtonBarView
	{
		LargeIcons,
		SmallIcons
	}

	/// <summary>
	/// The part of an item that answers the mouse and shows the selection.
	/// </summary>
	public enum SelectionArea
	{
		ImageAndText,
		FullItem
	}

	public enum ItemState
	{
		Normal,
		Focus,
		Selected,
		SelectedFocus
	}

	public enum GroupAppearance
	{
		Flat,
		Light3D,
		Raised3D
	}

	public enum BorderStyle
	{
		None,
		Flat,
		Light3D,
		Sunken3D,
		Raised3D
	}

	public enum ImageDrawMode
	{
		Tile,
		Stretch,
		Center
	}

	public enum VisualStyle
	{
		Standard,
		Office2003
	}

	public enum ButtonBarState
	{
		Normal,
		Disabled
	}

	public enum ButtonBarArea
	{
		Border,
		GroupBackground,
		GroupHeader
	}

	[Flags]
	public enum ThemedArea
	{
		None = 0,
		Border = 1,
		Groups = 2,
		All = 3
	}

	[Flags]
	public enum OwnerDrawnArea
	{
		None = 0,
		Border = 1,
		GroupBackground = 2,
		GroupHeader = 4,
		Item = 8,
		All = 15
	}
}
