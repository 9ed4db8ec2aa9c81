using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// The drop of a dragged item or group, the drag timer, and the clean-up after a drag.
	/// </summary>
	public partial class ButtonBar
	{
		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			if (dragItem == null && dragGroup == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.Move;
			Point p = PointToClient(new Point(e.X, e.Y));
			UpdateDragFeedback(p.X, p.Y);
		}

		/// <summary>
		/// Moves the dragged item or group to the place the marks show for the drop point.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			if (dragMode == DragMode.AutomaticNoMove)
				return;
			Point p = PointToClient(new Point(e.X, e.Y));
			UpdateDragFeedback(p.X, p.Y);
			if (dragItem != null)
				DropItem(p);
			else if (dragGroup != null)
				DropGroup(p);
		}

		/// <summary>
		/// On a header the item goes to the end of that group; in the items area it goes to the
		/// marked item (InvertedRect) or the insertion line, or first in an empty group.
		/// </summary>
		private void DropItem(Point p)
		{
			ButtonBarGroup group;
			int index;
			if (!itemsArea.Contains(p))
			{
				group = GetGroupAt(p.X, p.Y);
				if (group == null || group.Container)
					return;
				index = group.Items.Count;
			}
			else
			{
				group = selectedGroup;
				if (group == null || group.Container)
					return;
				if (dragStyle == DragStyle.InvertedRect && markedItemIndex != -1)
					index = markedItemIndex;
				else if (dragStyle == DragStyle.Automatic && insertionIndex != -1)
					index = insertionIndex + (insertAfter ? 1 : 0);
				else if (GetLastVisibleItem(group) == null)
					index = 0;
				else
					return;
			}
			if (dragItem.ownerCollection == group.Items && dragItem.displayIndex < index)
				index--;
			group.Items.Move(dragItem, index);
			ResetLayout();
		}

		/// <summary>
		/// A group dropped on another header takes that group's place.
		/// </summary>
		private void DropGroup(Point p)
		{
			ButtonBarGroup target = GetGroupAt(p.X, p.Y);
			if (target == null || target == dragGroup)
				return;
			groups.Move(dragGroup, target.displayIndex);
		}

		/// <summary>
		/// Opens the group held under a dragged item, or scrolls the items while the cursor stays
		/// in a scroll zone.
		/// </summary>
		private void dragTimer_Tick(object sender, EventArgs e)
		{
			if (groupHoverActive)
			{
				dragTimer.Stop();
				ButtonBarGroup group = hoverTargetGroup;
				groupHoverActive = false;
				hoverTargetGroup = null;
				if (group != null && group.Enabled)
				{
					dragFeedbackSuspended = true;
					try
					{
						SelectedGroup = group;
						Update();
					}
					finally
					{
						dragFeedbackSuspended = false;
					}
				}
			}
			else if (autoScrollDown && canScrollDown)
				ScrollDown();
			else if (autoScrollUp && canScrollUp)
				ScrollUp();
			else
			{
				dragTimer.Stop();
				autoScrollActive = false;
				autoScrollDown = false;
				autoScrollUp = false;
			}
		}

		/// <summary>
		/// Clears every mark, timer and drag reference once a drag has ended.
		/// </summary>
		private void RestoreDragState()
		{
			dragTimer.Stop();
			autoScrollActive = false;
			autoScrollDown = false;
			autoScrollUp = false;
			groupHoverActive = false;
			hoverTargetGroup = null;
			markedGroupIndex = -1;
			markedItemIndex = -1;
			insertionIndex = -1;
			if (dragItem != null && (dragItem != selectedItem || !highlightSelectedItem))
				dragItem.state = ItemState.Normal;
			if (dragGroup != null && dragGroup.state == ItemState.Selected)
				dragGroup.state = ItemState.Normal;
			dragItem = null;
			dragGroup = null;
			pressedItem = null;
			Invalidate();
		}
	}
}
