using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Janus.Windows.ButtonBar.Internal;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// Painting of the ButtonBar: background, headers, items, drop marks and border.
	/// </summary>
	public partial class ButtonBar
	{
		/// <summary>
		/// Paints the whole control. With layout set, a stale layout is computed first (never
		/// while a group animation places the headers).
		/// </summary>
		private void PaintControl(Graphics g, Rectangle clip, bool layout)
		{
			if (layout && groupAnimation == 0)
				EnsureLayout();

			DrawButtonBar(g, ClientRectangle, clip);
			bool items = groupAnimation == 0 && selectedGroup != null && !selectedGroup.Container;
			if (items && IsOwnerDrawn(OwnerDrawnArea.GroupBackground))
			{
				DrawButtonBarAreaEventArgs args = new DrawButtonBarAreaEventArgs(g, this, ButtonBarArea.GroupBackground, State, selectedGroup);
				OnPaintAreaBackground(args);
			}

			foreach (ButtonBarGroup group in groups)
			{
				if (group.Visible && group.bounds.IntersectsWith(clip))
					DrawGroupHeader(g, group);
			}

			if (items)
			{
				g.SetClip(itemsArea);
				foreach (ButtonBarItem item in GetVisibleItems(selectedGroup))
				{
					if (item.bounds.IntersectsWith(itemsArea) && item.bounds.IntersectsWith(clip))
						PaintItem(g, item);
				}
				DrawDropMarks(g);
				g.ResetClip();
			}

			bool handled = false;
			if (IsOwnerDrawn(OwnerDrawnArea.Border))
			{
				DrawButtonBarAreaEventArgs args = new DrawButtonBarAreaEventArgs(g, this, ButtonBarArea.Border, State, null);
				OnDrawControl(args);
				handled = args.Handled;
			}
			if (!handled)
				renderer.DrawBorder(g, ClientRectangle, EffectiveBorderStyle);
		}

		/// <summary>
		/// Fills a background area with the back color and the background image (the selected
		/// group's, or the control's) drawn in its mode.
		/// </summary>
		internal void DrawButtonBar(Graphics g, Rectangle bounds, Rectangle clip)
		{
			Rectangle r = Rectangle.Intersect(bounds, clip);
			if (r.Width <= 0 || r.Height <= 0)
				return;
			using (SolidBrush brush = new SolidBrush(BackColor))
				g.FillRectangle(brush, r);
			Image image = GetBackgroundImage();
			if (image == null)
				return;
			Region old = g.Clip;
			g.SetClip(r);
			switch (GetBackgroundImageDrawMode())
			{
				case ImageDrawMode.Stretch:
					g.DrawImage(image, bounds);
					break;
				case ImageDrawMode.Center:
					g.DrawImage(image, bounds.Left + (bounds.Width - image.Width) / 2, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
					break;
				default:
					using (TextureBrush brush = new TextureBrush(image))
					{
						brush.TranslateTransform(bounds.Left, bounds.Top);
						g.FillRectangle(brush, r);
					}
					break;
			}
			g.Clip = old;
		}

		private static ButtonBarFormatStyle Overlay(ButtonBarFormatStyle style, ButtonBarFormatStyle over)
		{
			ButtonBarFormatStyle result = style.Combine(over);
			if (result != style)
				style.Release();
			return result;
		}

		private void DrawGroupHeader(Graphics g, ButtonBarGroup group)
		{
			Rectangle r = group.bounds;
			if (IsOwnerDrawn(OwnerDrawnArea.GroupHeader))
			{
				DrawButtonBarAreaEventArgs args = new DrawButtonBarAreaEventArgs(g, this, ButtonBarArea.GroupHeader, State, group);
				OnDrawGroup(args);
				if (args.Handled)
					return;
			}

			ButtonBarFormatStyle style = GetGroupFormatStyle(group);
			if (group.state == ItemState.Focus)
			{
				ButtonBarFormatStyle hover = CreateDefaultHoverGroupFormatStyle();
				style = Overlay(Overlay(style, hover), hoverGroupFormatStyle);
				hover.Release();
			}
			try
			{
				bool pressed = group.state == ItemState.Selected;
				if (IsThemed(ThemedArea.Groups) && visualStylesHelper != null)
					visualStylesHelper.DrawHeader(g, r, group.state, group.Selected);
				else
					renderer.DrawHeader(g, r, groupAppearance, pressed, group.state == ItemState.Focus, style.GetBackColor(), style.GetBackColorGradient());

				Rectangle text = Rectangle.Inflate(r, -4, -2);
				if (pressed)
					text.Offset(1, 1);
				using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					Brush brush = (group.Enabled && Enabled) ? style.GetForeBrush() : SystemBrushes.GrayText;
					Font font = style.Font != null ? style.Font : Font;
					if (IsVertical)
						g.DrawString(group.Text, font, brush, text, format);
					else
					{
						// Headers standing upright carry their text turned a quarter clockwise.
						GraphicsState saved = g.Save();
						g.TranslateTransform(text.Right, text.Top);
						g.RotateTransform(90f);
						g.DrawString(group.Text, font, brush, new RectangleF(0, 0, text.Height, text.Width), format);
						g.Restore(saved);
					}
				}
			}
			finally
			{
				style.Release();
			}
		}

		/// <summary>
		/// Draws an item: its frame for the hover (raised), press (sunken) or selection (filled
		/// and sunken), its image (greyed when disabled) and its text.
		/// </summary>
		private void PaintItem(Graphics g, ButtonBarItem item)
		{
			if (IsOwnerDrawn(OwnerDrawnArea.Item))
			{
				DrawButtonBarItemEventArgs args = new DrawButtonBarItemEventArgs(g, item, item.bounds, item.state);
				OnDrawItem(args);
				if (args.Handled)
					return;
			}
			bool large = selectedGroup.View == ButtonBarView.LargeIcons;
			Rectangle frame = item.innerBounds;
			if (!large && selectionArea == SelectionArea.FullItem)
				frame = Rectangle.Inflate(item.bounds, -2, -1);
			bool enabled = item.Enabled && selectedGroup.Enabled && Enabled;

			if (enabled)
			{
				if (item.state == ItemState.Selected)
				{
					using (SolidBrush brush = new SolidBrush(SystemColors.ControlLightLight))
						g.FillRectangle(brush, frame);
					ControlPaint.DrawBorder3D(g, frame, Border3DStyle.SunkenOuter);
				}
				else if (item.state == ItemState.SelectedFocus)
					ControlPaint.DrawBorder3D(g, frame, Border3DStyle.SunkenOuter);
				else if (item.state == ItemState.Focus)
					ControlPaint.DrawBorder3D(g, frame, Border3DStyle.RaisedInner);
			}

			int offset = item.state == ItemState.SelectedFocus ? 1 : 0;
			Image image = GetItemImage(item);
			Rectangle imageRect;
			Rectangle textRect;
			StringFormat format = new StringFormat();
			try
			{
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.LineAlignment = StringAlignment.Center;
				if (large)
				{
					imageRect = new Rectangle(frame.Left + 3 + offset, frame.Top + 3 + offset, LargeImageSize, LargeImageSize);
					textRect = new Rectangle(item.bounds.Left + 2, frame.Bottom + 1, item.bounds.Width - 4, Font.Height + 2);
					format.Alignment = StringAlignment.Center;
					format.FormatFlags = StringFormatFlags.NoWrap;
				}
				else
				{
					imageRect = new Rectangle(item.innerBounds.Left + 4 + offset, item.innerBounds.Top + (item.innerBounds.Height - SmallImageSize) / 2 + offset, SmallImageSize, SmallImageSize);
					textRect = Rectangle.FromLTRB(imageRect.Right + 4, item.innerBounds.Top + offset, item.innerBounds.Right, item.innerBounds.Bottom + offset);
					format.FormatFlags = StringFormatFlags.NoWrap;
				}
				if (image != null)
				{
					if (enabled)
						g.DrawImage(image, imageRect);
					else
					{
						using (Bitmap bitmap = new Bitmap(image, imageRect.Size))
							ControlPaint.DrawImageDisabled(g, bitmap, imageRect.X, imageRect.Y, BackColor);
					}
				}
				ButtonBarFormatStyle style = CreateBaseFormatStyle();
				try
				{
					style.ForeColor = ForeColor;
					Brush brush = enabled ? style.GetForeBrush() : SystemBrushes.GrayText;
					g.DrawString(item.Text, Font, brush, textRect, format);
				}
				finally
				{
					style.Release();
				}
			}
			finally
			{
				format.Dispose();
			}
		}

		#region Drop marks

		private static Color Inverse(Color color)
		{
			return Color.FromArgb(255 - color.R, 255 - color.G, 255 - color.B);
		}

		/// <summary>
		/// Draws the marks of a drag: the group header and the item that would receive the drop,
		/// and the insertion line.
		/// </summary>
		private void DrawDropMarks(Graphics g)
		{
			g.ResetClip();
			if (markedGroupIndex >= 0 && markedGroupIndex < groups.Count)
			{
				using (Pen pen = new Pen(SystemColors.Highlight, 2))
					g.DrawRectangle(pen, Rectangle.Inflate(groups[markedGroupIndex].bounds, -2, -2));
			}
			g.SetClip(itemsArea);
			if (markedItemIndex >= 0 && selectedGroup != null && markedItemIndex < selectedGroup.Items.Count)
			{
				ButtonBarItem item = selectedGroup.Items[markedItemIndex];
				Rectangle r = selectedGroup.View == ButtonBarView.LargeIcons ? item.bounds : item.innerBounds;
				using (Pen pen = new Pen(Inverse(BackColor), 2))
					g.DrawRectangle(pen, Rectangle.Inflate(r, -1, -1));
			}
			if (insertionIndex != -1)
				DrawInsertionLine(g, insertionIndex, markedInsertAfter);
		}

		/// <summary>
		/// Draws the line that shows where a dropped item goes: before (or after) the item at the
		/// index of the selected group, or at the start of an empty group.
		/// </summary>
		private void DrawInsertionLine(Graphics g, int index, bool after)
		{
			if (g == null || selectedGroup == null)
				return;
			int pos = IsVertical ? itemsArea.Top + 2 : itemsArea.Left + 2;
			if (index >= 0 && index < selectedGroup.Items.Count && selectedGroup.Items[index].Visible)
			{
				Rectangle b = selectedGroup.Items[index].bounds;
				if (IsVertical)
					pos = after ? b.Bottom - 1 : b.Top;
				else
					pos = after ? b.Right - 1 : b.Left;
			}
			using (Pen pen = new Pen(Inverse(BackColor), 2))
			{
				if (IsVertical)
				{
					g.DrawLine(pen, itemsArea.Left + 4, pos, itemsArea.Right - 5, pos);
					g.DrawLine(pen, itemsArea.Left + 4, pos - 4, itemsArea.Left + 4, pos + 4);
					g.DrawLine(pen, itemsArea.Right - 5, pos - 4, itemsArea.Right - 5, pos + 4);
				}
				else
				{
					g.DrawLine(pen, pos, itemsArea.Top + 4, pos, itemsArea.Bottom - 5);
					g.DrawLine(pen, pos - 4, itemsArea.Top + 4, pos + 4, itemsArea.Top + 4);
					g.DrawLine(pen, pos - 4, itemsArea.Bottom - 5, pos + 4, itemsArea.Bottom - 5);
				}
			}
		}

		/// <summary>
		/// Marks the insertion point at an item index (-1 clears it), on the side insertAfter
		/// gives. The control repaints only when the mark moved.
		/// </summary>
		private void DrawInsertionMark(Graphics g, int index)
		{
			if (index == insertionIndex && (index == -1 || insertAfter == markedInsertAfter))
				return;
			insertionIndex = index;
			markedInsertAfter = insertAfter;
			Invalidate(itemsArea);
			Update();
		}

		/// <summary>
		/// Marks the item a drop lands on (null clears the mark).
		/// </summary>
		private void DrawItemDropMark(Graphics g, ButtonBarItem item)
		{
			int index = item == null ? -1 : item.displayIndex;
			if (index == markedItemIndex)
				return;
			markedItemIndex = index;
			Invalidate(itemsArea);
			Update();
		}

		/// <summary>
		/// Marks the group header a drop lands on (null clears the mark).
		/// </summary>
		private void DrawGroupDropMark(Graphics g, ButtonBarGroup group)
		{
			int index = group == null ? -1 : group.displayIndex;
			if (index == markedGroupIndex)
				return;
			if (markedGroupIndex >= 0 && markedGroupIndex < groups.Count)
				Invalidate(groups[markedGroupIndex].bounds);
			markedGroupIndex = index;
			if (group != null)
				Invalidate(group.bounds);
			Update();
		}

		#endregion
	}
}
