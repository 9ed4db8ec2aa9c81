/*
 * Runs the ButtonBar's mouse handling, drag-and-drop feedback, in-place renaming, tooltips, cursor
 * switching and several appearance properties. A left press records dragStartPoint in screen
 * coordinates and marks a pressed item or group. OnMouseMove either starts a blocking DoDragDrop
 * once the cursor leaves the threshold rectangle, or updates the hot item, hot group, cursor and
 * tooltip. OnMouseUp raises the click events and changes the selection. While a drag is running,
 * OnQueryContinueDrag calls UpdateDragFeedback, which draws insertion and drop marks and uses
 * dragTimer for autoscroll and group hover. Most property setters end in ResetLayout or Invalidate
 * so the next paint reflects the change.
 */
using System;
using System.ComponentModel ;
using System.Diagnostics ;
using System.Drawing ;
using System.Drawing.Design ;
using System.Drawing.Drawing2D ;
using System.Windows.Forms;
using Janus.Windows.ButtonBar.Design;
using Janus.Windows.ButtonBar.Internal;
using System.Drawing.Imaging;
using Janus.Windows.Common ;
using Janus.Windows.Common.Layouts ;

namespace Janus.Windows.ButtonBar
{
	public partial class ButtonBar : System.Windows.Forms.Control, ISupportInitialize, IJanusXmlLayoutsSupport, IJanusControl
	{
		private void UpdateDragFeedback(int x, int y)
		{
			// With DragMode.AutomaticNoMove, or while feedback is suspended, the method leaves
			// every mark and timer untouched.
			if (dragMode == DragMode.AutomaticNoMove || dragFeedbackSuspended)
			{
				return;
			}
			var p1 = new Point(x, y);

			#region Cuando el mouse esta fuera de la zona de items
			// Outside itemsArea the cursor can only be over a group header or outside both areas,
			// so item marks are cleared and only group marks are considered.
			if (!itemsArea.Contains(p1))
			{
                // Leaving the items area ends autoscroll. All scroll and hover flags are cleared
                // together so no stale direction or target group survives into the next timer run.
                if (autoScrollActive && dragTimer.Enabled)
				{
					dragTimer.Stop();
					dragTimer.Dispose();

					autoScrollActive = false;
					groupHoverActive = false;
					autoScrollDown = false;
					autoScrollUp = false;
					hoverTargetGroup = null;
				}


                var group = GetGroupAt(p1.X, p1.Y);
				var g = CreateGraphics();

                // A null target removes the item mark drawn for the items area, because no item
                // can be a drop target out here.
                DrawItemDropMark(g, null);

				#region Process Group Drag-Drop	

				// When an item is dragged over a header other than the selected group's, that
				// header is marked. The hover is recorded in hoverTargetGroup and
				// groupHoverActive, and the timer runs at 400 ms, slower than the 100 ms
				// autoscroll interval.
				if (dragItem != null && dragMode == DragMode.Automatic)
				{
                    if (group != selectedGroup && group != null)
					{
						// Comparing against markedGroupIndex keeps the same header from being
						// redrawn on every mouse move.
						if (markedGroupIndex != group.displayIndex)
						{
							DrawGroupDropMark(g, group);
						}

						dragTimer.Interval = 400;
						hoverTargetGroup = group;
						groupHoverActive = true;
						dragTimer.Start();
					}
				}

				#endregion

				#region Cargar evento MouseOver

				else if(dragGroup != null && dragGroup != group && group != null)
				{
					// When a group is dragged over another header, that header is marked as the
					// drop position unless it already is.
					if (group.displayIndex != markedGroupIndex)
					{
						DrawGroupDropMark(g, group);
					}
				}

				else if (dragGroup == group && markedGroupIndex != -1)
				{
                    // When the cursor returns to the header of the group being dragged, the group
                    // mark is cleared, since dropping there changes nothing.
                    DrawGroupDropMark(g, null);
				}

				#endregion

				// Graphics from CreateGraphics belongs to this method and is disposed before
				// returning.
				g.Dispose();
				g = null;
				return;
			}

			#endregion

			#region Cuando el mouse esta dentro de la zona de items

	        // Item feedback inside the items area applies only to item drags into a group that is
	        // not a Container group, which instead holds a ButtonBarContainerControl. Other cases
	        // fall through to clearing the group mark.
	        if (dragItem != null && !selectedGroup.Container)
	        {

				// Moving from a header into the items area cancels a pending group hover, so the
				// timer cannot switch groups after the cursor has left the header.
				if(dragTimer.Enabled && groupHoverActive)
				{
					DrawItemDropMark(null, null);

					dragTimer.Stop();
					dragTimer.Dispose();

					autoScrollActive = false;
					groupHoverActive = false;
					autoScrollDown = false;
					autoScrollUp = false;
					hoverTargetGroup = null;
				}

				// GetScrollZone returns 2 near the end that scrolls down and 1 near the end that
				// scrolls up. The 100 ms timer is started only if it is not already running, so
				// further moves inside the zone do not restart it.
				int scrollZone = GetScrollZone(p1.X, p1.Y);
				if (scrollZone == 2)
				{
					if (!dragTimer.Enabled)
					{
                        DrawItemDropMark(null, null);

						dragTimer.Interval = 100;
						autoScrollDown = true;
						autoScrollActive = true;
						dragTimer.Start();			
					}
				}
				else if(scrollZone == 1)
				{
					if (!dragTimer.Enabled)
					{
						DrawItemDropMark(null, null);					

						dragTimer.Interval = 100;
						autoScrollUp = true;
						autoScrollActive = true;
						dragTimer.Start();		
					}
				}
				else if (dragTimer.Enabled)
				{
					autoScrollActive = false;
					groupHoverActive = false;
					autoScrollDown = false;
					autoScrollUp = false;
					dragTimer.Stop();
					dragTimer.Dispose();			
				}

				// When no item is under the cursor, the last visible item becomes the target only
				// if the cursor is past its end. That means below its inner bottom when vertical,
				// or right of its right edge when horizontal (full bounds in LargeIcons). Example:
				// last inner bottom 120, cursor y 130 gives target lastItem; cursor y 100 leaves
				// target null.
				var target = GetItemAt(p1.X, p1.Y);
				var lastItem = GetLastVisibleItem(selectedGroup);
	
				// Si el item es null y el grupo actual tiene items.
				if(target == null && lastItem != null)
				{
					target = lastItem;
					if (orientation == ButtonBarOrientation.Vertical)
					{
                        if (p1.Y < target.GetInnerBounds().Bottom) target = null;
					}
					else
					{
						int right = target.GetInnerBounds().Right;
                        if (selectedGroup.View == ButtonBarView.LargeIcons)
						{
                            right = target.GetBounds().Right;
						}
                        if (p1.X < right)
						{
							target = null;
						}
					}
				}

				var g = CreateGraphics();

                // While the cursor is over the items, the selected group's header is marked as the
                // receiving group.
                if (markedGroupIndex != selectedGroup.displayIndex)
				{
                    DrawGroupDropMark(g, selectedGroup);
				}

                // Si el item no es nulo y no es el item que se esta moviendo
				if(target != null && target != dragItem)
				{
					// The bottom edge uses full bounds for LargeIcons or FullItem selection, so a
					// line is drawn only for items whose visible extent fits inside itemsArea.
					int bottom = target.GetInnerBounds().Bottom;
					if (selectedGroup.View == ButtonBarView.LargeIcons || selectionArea == SelectionArea.FullItem)
					{
						bottom = target.GetBounds().Bottom;
					}

					// InvertedRect highlights the whole target item instead of drawing an
					// insertion line.
					if (dragStyle == DragStyle.InvertedRect)
					{
						if (target.displayIndex != markedItemIndex)
						{
                            DrawItemDropMark(g, target);
						}
					}
					else if (bottom <= itemsArea.Bottom)
					{
                        var index = target.displayIndex;
					    // A target directly after the dragged item in the same group is skipped,
					    // because inserting before it keeps the order. Example: dragItem index 3,
					    // target index 4 in the same group falls to the branches below.
					    if (index != dragItem.displayIndex + 1 || selectedGroup != dragItem.ownerCollection.GetGroup())
					    {
					        // On the last item the cursor's half decides before or after. Example:
					        // top 100, bottom 140 gives halfHeight 20, so cursor y 125 > 120 sets
					        // insertAfter.
					        if(target == lastItem)
					        {
					            if (orientation == ButtonBarOrientation.Vertical)
					            {
					                var halfHeight = (bottom - target.GetBounds().Top) / 2;
					                if (p1.Y > target.GetBounds().Top + halfHeight)
					                {
					                    insertAfter = true;
					                    DrawInsertionMark(g, index);
					                }
					                else
					                {
					                    insertAfter = false;
					                    DrawInsertionMark(g, index);
					                }
					            }
					            else
					            {
					                // Horizontally the same split uses half of the full width.
					                // Example: left 0, width 80 means x above 40 inserts after.
					                var halfWidth = target.GetBounds().Width/2;
					                if (p1.X > target.GetBounds().Left + halfWidth)
					                {
					                    insertAfter = true;
					                    DrawInsertionMark(g, index);
					                }
					                else
					                {
					                    insertAfter = false;
					                    DrawInsertionMark(g, index);
					                }
					            }

					        }
					        else
					        {
					            // Every target that is not the last item gets the line before it.
					            insertAfter = false;
					            DrawInsertionMark(g, index);
					        }
					    }
					    else if(target.displayIndex == lastItem.displayIndex)
					    {
					        insertAfter = true;
					        DrawInsertionMark(g, index);
					    }
						else if (insertionIndex != -1)
						{
                            DrawInsertionMark(g, -1);
						}
					}
				}
                // Si el item no existe dibujar la linea indicadora al inicio o al final de la lista del grupo selecionado
				else
				{
                    // Si no existe ningún item dentro del grupo seleccionado colocar un índice en 0
                    if (lastItem == null)
                    {
                        // An empty group has no item to anchor to, so the line is placed at
                        // position 0.
                        DrawInsertionLine(g, 0, false);
                    }
					else if(this.DragStyle == DragStyle.Automatic)
					{
                        DrawInsertionMark(g, -1);
					}

					// Cuando el DragStyle es rectángular invalidar la pintura del rectángulo del ultimo item guardado
                    if (this.DragStyle == DragStyle.InvertedRect)
					{
                        DrawItemDropMark(g, null);	
					}
				}
				g.Dispose();
				return;
			}

            #endregion

            // Group drags, and item drags into Container groups, inside the items area leave no
            // group mark behind.
            if (markedGroupIndex != -1)
	        {
	            DrawGroupDropMark(null, null);
	        }
		}

        /// <summary>
        /// Both dragStartPoint and the checked point are screen coordinates from Cursor.Position.
        /// The rectangle is twice SystemInformation.DragSize and centred on the start. Example:
        /// DragSize 4x4 and start (100,100) give a rectangle covering x 96 to 103, so x 104 counts
        /// as beyond.
        /// </summary>
        private bool IsBeyondDragThreshold(int x, int y)
		{
			Size dragSize = SystemInformation.DragSize;
			var r1 = new Rectangle(dragStartPoint.X - dragSize.Width, dragStartPoint.Y  - dragSize.Height, dragSize.Width*2, dragSize.Height*2);

			// Si el punto del mouse no esta dentro de los límites del rectangulo.
			if(!r1.Contains(x, y))
			{
				return true;
			}
			return false;
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			// Any data entering the control is offered as a Move, whatever its type.
			e.Effect = DragDropEffects.Move;

			base.OnDragEnter (e);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			// When the drag ends by drop or cancel, the dragged item goes back to Normal unless it
			// is the selected item being kept highlighted. pressedItem is cleared so the following
			// mouse up raises no click.
			if(e.Action != DragAction.Continue && dragItem != null)
			{
				if(dragItem != selectedItem || !highlightSelectedItem)
				{
					dragItem.state = ItemState.Normal;
				}
                pressedItem = null; 
				return;
			}

			base.OnQueryContinueDrag (e);

			// Feedback is driven from here using the current cursor position converted to client
			// coordinates, so marks update on each query during the drag.
			var pt = Cursor.Position;
			pt = PointToClient(pt);
            UpdateDragFeedback(pt.X,pt.Y);

			// cancelDrag lets other code abort the drag at the next query.
			if(cancelDrag)
			{
				e.Action = DragAction.Cancel;
				return;
			}
			// On Escape every visible insertion, item and group mark is removed before cancelling,
			// so nothing stays drawn on the control.
			if (e.EscapePressed)
			{
				if(insertionIndex != -1)
				{
					DrawInsertionMark(null, -1);
				}
				if(markedItemIndex != -1)
				{
                    DrawItemDropMark(null, null);
				}
				if(markedGroupIndex != -1)
				{
                    DrawGroupDropMark(null, null);
				}
				e.Action = DragAction.Cancel;
			}
		}
		            
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
            // Leaving the control clears both hover states, so no item or header stays drawn as
            // hot.
            SetHotItem(null);
            HotGroup = null;
		}

		/// <summary>
		/// Muestra los tooltips.
		/// </summary>
        private void ShowToolTip(string text)
		{
            // A tooltip is shown only when the control has no form or its form contains the focus.
            // The previous ToolTip is disposed and a new one is created for each new text.
            Form form = FindForm();
            if (form == null || form.ContainsFocus)
            {
                if (showToolTips)
                {
                    if (toolTip != null)
                    {
                        toolTip.Dispose();
                        toolTip = null;
                    }

                    toolTip = new ToolTip();
                    toolTip.SetToolTip(this, text);
                }
            }
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			// Disabling saves each scroll button's enabled state before forcing both off, and
			// enabling restores those saved states. Reversing that order would save false and
			// leave both buttons disabled.
			if(Enabled)
			{
				scrollDownButton.SetEnabled(scrollDownEnabled);
				scrollUpButton.SetEnabled(scrollUpEnabled);	
			}
			else
			{
				scrollDownEnabled = scrollDownButton.IsButtonEnabled();
				scrollUpEnabled = scrollUpButton.IsButtonEnabled();
				scrollDownButton.SetEnabled(false);
				scrollUpButton.SetEnabled(false);
			}
		}

		#region Properties

		[Description("Indicates whether a ToolTip is shown when the mouse passes over a group or item.")]
		[DefaultValue(true)]
		public bool ShowToolTips
		{
			get { return showToolTips; }
			set
			{
				showToolTips =value;
			}
		}     

		#endregion

        /// <summary>
        /// savedCursor keeps the cursor from before the first override only, and null restores it.
        /// Example: Arrow, then Hand, then IBeam leaves savedCursor at Arrow, and a null call
        /// returns to Arrow.
        /// </summary>
        private void SetCursor(Cursor cursor)
		{
			// Retornar el cursor anterior.
			if (cursor == null)
			{
			    if (savedCursor !=null)
                {
                    Cursor = savedCursor;
                    savedCursor = null;
                }
			}
			else if (cursor != Cursor)
			{
				if (savedCursor==null)
				{
					savedCursor=Cursor;
				}
				Cursor = cursor;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

            // Verificar si el objeto fue arrastrado fuera de la celda.
			if(e.Button == MouseButtons.Left && dragStartPoint != Point.Empty && dragMode != DragMode.AutomaticNoMove)
			{
				var p1 = Cursor.Position;
				// Comprobar si la nueva posición del mouse sigue dentro del área segura.
				if (IsBeyondDragThreshold(p1.X,p1.Y))
				{
					#region Drag-Drop Services

					// Antes de arrastrar y soltar guardar la antigua propiedad y volver a cargarla cuando termine.
					if (dragItem != null)
					{
						// AllowDrop is forced on so the control receives drag events for its own
						// drag, then restored. DoDragDrop blocks until the drop or cancel, so the
						// cleanup after it runs once the drag is over.
						var allowDrop = AllowDrop;
						AllowDrop = true;
						// Arrastrar y Soltar items
						DoDragDrop(dragItem, DragDropEffects.All);
                        RestoreDragState();
						AllowDrop = allowDrop;
						dragStartPoint = Point.Empty;
						cancelDrag = false;
						return;
					}
                    // Arrastrar y soltar grupos
					if (dragGroup != null && allowDragGroups)
                    {
                        var allowDrop = AllowDrop;
                        AllowDrop = true;
                        DoDragDrop(dragGroup, DragDropEffects.All);
                        RestoreDragState();
                        AllowDrop = allowDrop;
                        dragStartPoint = Point.Empty;
                        cancelDrag = false;
                    }

					#endregion
				}
				return;
			}

			#region Pintar el color del borde y cambio del cursor

			// Hallar si el punto del mouse esta dentro del rectangulo
			if (itemsArea.Contains(e.X, e.Y))
			{
			    var item = GetItemAt(e.X, e.Y);
			    HotGroup = null;
				if(item != null)
				{
					// Hover effects apply with no left button, or over the item being pressed, so
					// pressing and sliding onto another item does not light it up.
					if (e.Button != MouseButtons.Left || item == dragItem)
					{
                        SetCursor(item.Cursor);

						// Activar los ToolTip.
						if (item.ToolTipText != string.Empty && itemToolTipIndex != item.displayIndex)
						{
							itemToolTipIndex = item.displayIndex;
							ShowToolTip(item.ToolTipText);
						}
						else if (itemToolTipIndex != item.displayIndex && toolTip != null)
						{
							toolTip.Dispose();
							toolTip = null;
							itemToolTipIndex = -1;
							groupToolTipIndex = -1;
						}

                        SetHotItem(item);
						return;
					}
				}

                // Empty space in the items area, or a different item while pressing, restores the
                // cursor, drops the tooltip and clears the hot item.
                SetCursor(null);
				// Retirar los ToolTip.
				if (toolTip != null)
				{
					toolTip.Dispose();
					toolTip = null;
					itemToolTipIndex = -1;
					groupToolTipIndex = -1;
				}
                SetHotItem(null);
				return;
			}

			var group = GetGroupAt(e.X,e.Y);
			// Headers follow the same rules as items, using groupToolTipIndex and HotGroup
			// instead.
			if(group != null && (e.Button != MouseButtons.Left || group == dragGroup))
			{
                SetCursor(group.Cursor);

				// Activar los ToolTip.
				if (group.ToolTipText != string.Empty && groupToolTipIndex != group.displayIndex)
				{
					groupToolTipIndex = group.displayIndex;
					ShowToolTip(group.ToolTipText);
				}
				else if (groupToolTipIndex != group.displayIndex && toolTip != null)
				{
					toolTip.Dispose();
					toolTip = null;
					itemToolTipIndex = -1;
					groupToolTipIndex = -1;
				}

                HotGroup = group;
			}
			else
			{
                SetCursor(null);

				// Retirar los ToolTip.
				if (toolTip != null)
				{
					toolTip.Dispose();
					toolTip = null;
					itemToolTipIndex = -1;
					groupToolTipIndex = -1;
				}
				HotGroup = null;
			}

            #endregion

            // Over headers or outside both areas, no item can be hot.
            SetHotItem(null);
		}

		[Description("Indicates whether the user can drag groups to change their position in the ButtonBar.")]
		[DefaultValue(true)]
		public bool AllowDragGroups
		{
			get { return allowDragGroups; }
			set
			{
				allowDragGroups = value;
			}
		}

		public void RenameItem(ButtonBarItem item)
		{
            // Update paints any pending invalid region before the item bounds are read, and an
            // edit already in progress is committed before a new one begins.
            Update();

			if (Controls.Contains(renameTextBox))
			{
				CommitRename();
			}

			if (item == null)
				return;

			renameTextBox.Tag = item;
			renameTextBox.Text = item.Text;

			// In LargeIcons the editor covers the full bounds, and with FullItem selection the
			// inner bounds grow 6 px taller. Both then shrink 2 px on each side. Example:
			// (10,50,100,20) with FullItem becomes (10,50,100,26) and then (12,52,96,22).
			var bounds = item.GetInnerBounds();

            if (selectedGroup.View == ButtonBarView.LargeIcons)
			{
                bounds = item.GetBounds();
			}
            else if (selectionArea == SelectionArea.FullItem)
			{
				bounds.Height += 6;
			}
            else if (orientation == ButtonBarOrientation.Horizontal)
            {
                CreateGraphics().Dispose();
            }
			bounds.Inflate (-2,-2);

			renameTextBox.Bounds = bounds;

			// Para que el TextBox muestre el final del texto.
			renameTextBox.SelectionStart = item.Text.Length;
			renameTextBox.ScrollToCaret();

			// The textbox is added as a child only while editing, and CommitRename detects an
			// active edit through Controls.Contains.
			Controls.Add(renameTextBox);
			renameTextBox.Focus();
		}

		public void RenameGroup(ButtonBarGroup group)
		{
			Update();

			if (Controls.Contains(renameTextBox))
			{
				CommitRename();
			}

			if (group == null)
				return;

			// Group renaming uses the header bounds shrunk by 2 px on every side. The Tag records
			// whether the edit targets a group or an item.
			renameTextBox.Tag = group;
			renameTextBox.Text = group.Text;

			var bounds = group.Bounds;

			bounds.Inflate (-2,-2);
			renameTextBox.Bounds = bounds;

			// Para que el TextBox muestre el final del texto.
			renameTextBox.SelectionStart = group.Text.Length;
			renameTextBox.ScrollToCaret();

			Controls.Add (renameTextBox);
			renameTextBox.Focus();
		}

		#region Flags

		// Para retirar textbox cuando se pierde el focus
		protected override void OnLeave (EventArgs e)
		{
			// Focus leaving the ButtonBar, which contains the textbox, commits the edit instead of
			// discarding it.
			CommitRename ();
		    base.OnLeave (e);
		}

        #endregion

		#region Modificadores de Textbox

		/// <summary>
		/// The Tag's exact runtime type selects whether an item or a group receives the text. The
		/// text is written even if the textbox is not shown, and the Tag is cleared on every path.
		/// The method returns true only when a visible editor was removed, which is what lets Enter
		/// be consumed.
		/// </summary>
		private bool CommitRename()
		{
			if (renameTextBox.Tag != null)
			{
				if (renameTextBox.Tag.GetType()== typeof(ButtonBarItem))
				{
					var item = (ButtonBarItem)renameTextBox.Tag;
					item.Text = renameTextBox.Text;

					if (Controls.Contains(renameTextBox))
					{
						renameTextBox.Tag = null;
						Controls.Remove (renameTextBox);				
						return true;
					}
				}
				if (renameTextBox.Tag.GetType()== typeof(ButtonBarGroup))
				{
					var group = (ButtonBarGroup) renameTextBox.Tag;
					group.Text = renameTextBox.Text;

					if (Controls.Contains(renameTextBox))
					{
						renameTextBox.Tag = null;
						Controls.Remove (renameTextBox);				
						return true;
					}
				}
				
				#region Set Null
				renameTextBox.Tag = null;
				#endregion
			}
			return false;
		}
		#endregion

		protected override bool ProcessDialogKey (Keys key)
		{

			if (key == Keys.Enter)
			{
				// Si es positivo retornar true sino el control seguirá procesando el evento.
				if (CommitRename ())
				return true;
			}
			// Escape discards the edit by clearing the Tag without writing the text back, and
			// consumes the key only if an editor was open.
			if (key == Keys.Escape)
			{
				renameTextBox.Tag = null;

				if (Controls.Contains(renameTextBox))
				{
					Controls.Remove (renameTextBox);
				    return true;
				}

			    return base.ProcessDialogKey (key);
			}
                return base.ProcessDialogKey (key);
		}

        private ButtonBarFormatStyle GetGroupFormatStyle(ButtonBarGroup group) 
		{
            // Styles are layered from base to control to group. An intermediate style is released
            // only when Combine returned a different object, so the returned groupStyle is never
            // released here. Example: if Combine hands back controlStyle itself, controlStyle is
            // kept.
            var baseStyle = CreateBaseFormatStyle();
			var controlStyle = baseStyle.Combine(controlFormatStyle);

			var groupStyle = controlStyle.Combine(group.FormatStyle);
			if(controlStyle != groupStyle)
			{
				controlStyle.Release ();
			}
			if(baseStyle != groupStyle)
			{
				baseStyle.Release();
			}

			return groupStyle;
		}

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (Created)
            {
                if(ClientRectangle.Width > 0)
                {
                    if(ClientRectangle.Height > 0)
                    {
                        // Each wheel message scrolls by at most one step, whatever its size. Delta
                        // -240 still calls ScrollDown once, and only if that button is visible and
                        // enabled.
                        if (e.Delta < 0)
                        {
                            if (scrollDownButton != null && scrollDownButton.Visible && scrollDownButton.IsButtonEnabled())
                            {
                                ScrollDown();
                            }
                        }
                        else if (e.Delta > 0)
                        {
                            // Si el botón no esta visible no podrá desplazarse hacia arriba.
                            if (scrollUpButton != null && scrollUpButton.Visible && scrollUpButton.IsButtonEnabled())
                            {
                                ScrollUp();
                            }
                        }
                    }
                }
            }
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // A new font changes text measurements, so both items and groups are laid out again.
            ResetLayout();
        }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			// Taking focus and committing first means clicking anywhere on the bar ends an open
			// rename.
			Focus();
			CommitRename();
			dragStartPoint = Cursor.Position;

			if(e.Button == MouseButtons.Left)
			{
				if (itemsArea.Contains(e.X,e.Y))
				{
                    var item = GetItemAt(e.X,e.Y);

                    if(item != null && item.Enabled && selectedGroup.Enabled)
					{
	                    // Enviar como null para limpiar los ultimos cálculos
                        SetHotItem(null);

					    item.state = ItemState.SelectedFocus;
                        pressedItem = item;
                        SetHotItem(item);
						dragItem = item;
					}
				}
				else
				{
                    var group = GetGroupAt(e.X, e.Y);
                    if(group != null && group.Enabled)
                    {
                        // The header is marked Selected and assigned to hotGroup directly.
                        // OnMouseUp raises GroupClick only for a header still in this state, and
                        // dragGroup becomes the candidate for a group drag.
                        group.state = ItemState.Selected;
						hotGroup = group;

                        Invalidate(group.Bounds);
                        dragItem = null;
                        dragGroup = group;
                    }
				}
			}
		}

        internal bool IsOwnerDrawn(OwnerDrawnArea area) 
		{
			// Returns true when any bit of area is set in OwnerDrawnArea. Example: a value holding
			// two flags matches a query for either one.
			if((ownerDrawnArea & area) != OwnerDrawnArea.None)
			{				
				return true;
			}
			return false;
		}

		#region Propiedades del ButtonBar

		[Editor(typeof(FlagsEnumEditor), typeof(UITypeEditor))]
		[DefaultValue(OwnerDrawnArea.None)]
		[Description("Gets or sets a value specifying which area of a ButtonBar control needs to be drawn manually.")]
		[TypeConverter(typeof (FlagsEnumConverter))]
		public OwnerDrawnArea OwnerDrawnArea
		{
			get { return ownerDrawnArea; }
			set { 
					ownerDrawnArea = value;
			}
		}

			
		[Editor(typeof(FlagsEnumEditor), typeof(UITypeEditor))]
		[DefaultValue(ThemedArea.All)]
		[Description("Gets or sets a value specifying which parts of the ButtonBar will be drawn using Windows XP Visual Styles.")]
		[TypeConverter(typeof(FlagsEnumConverter))]
		public ThemedArea ThemedAreas
		{
			get {	return themedAreas;	}
			set
			{
				if (themedAreas != value)
				{
					// Only a change in the Groups flag resets the layout; changing other flags
					// only repaints.
					if ((themedAreas & ThemedArea.Groups) != (value & ThemedArea.Groups))
					{
						ResetLayout();
					}
					themedAreas = value;
					Invalidate( ) ;
				}
			}
		}
		#endregion
		
        internal bool HasElapsedSince(long ticks)
		{
			// DateTime ticks are 100 ns each, so 150000 ticks is 15 ms.
			var elapsed = DateTime.Now.Ticks - ticks;

			if(elapsed >= 150000)
			{
				return true;
			}
			return false;
		}


		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

            //Cancelar el estado del mouse como primer proceso.
            dragStartPoint = Point.Empty;

		    if (!itemsArea.Contains(e.X, e.Y))
			{
				var group = GetGroupAt(e.X,e.Y);
				// A group click needs the header to be released while it is still in the Selected
				// state set by the press.
				if(group != null && group.state == ItemState.Selected)
				{
					var args = new GroupEventArgs(group);
					OnGroupClick(args);

                    group.state = ItemState.Normal;
                    Invalidate(group.Bounds);
                    Update();

					// Switching groups is animated only when animation is not suspended, the items
					// area has a positive size and groupAnimation is 0. Otherwise the selection is
					// set directly.
					if(group != selectedGroup)
					{
						firstVisibleItem = null;
                        SetHotItem(null);

						if (!suspendGroupAnimation && itemsArea.Height > 0 && itemsArea.Width > 0 && groupAnimation == 0)
						{
							AnimateGroupSelection(group);
						}
						else 
						{
							SelectedGroup = group;
						}
                    }
				}
			}
			else
			{
				var item = GetItemAt(e.X,e.Y);

				if(item != null)
				{
					#region Item Click
					// A click needs the release on the same item that was pressed. Any active
					// popup is closed and released before selection and the ItemClick event.
					if (item == pressedItem)
					{
                        var args = new ItemEventArgs(item);

						if(activePopup != null)
						{
							activePopup.ClosePopup();
							activePopup.ReleasePopup();
							activePopup = null;
						}

                        SelectedItem = item;

						pressedItem = null;
                        // Lanzo el evento Click sobre el item.
						OnItemClick(args);
						Invalidate();
					}
					#endregion

                    #region Click on another item to disable the focus state
					else if(pressedItem != null)
					{
						pressedItem.state = ItemState.Normal;
						InvalidateItem(pressedItem);
						pressedItem = null;
					}
					#endregion
				}
				else if(pressedItem != null)
				{
                    pressedItem.state = ItemState.Normal;
					InvalidateItem(pressedItem);
					pressedItem = null;
				}
			}

            // Both drag candidates are cleared after every release, so the next move cannot start
            // a drag without a new press.
            dragGroup = null;
            dragItem = null;

            #region Recover the state of the item

            // A selected item that is not highlighted but not Normal is passed to SetHotItem and
            // then back to null, the path hovering uses to reset an item's state.
            if (selectedItem != null && selectedItem.state != ItemState.Normal && !highlightSelectedItem)
		    {
		        SetHotItem(selectedItem);
		        SetHotItem(null);
		    }
            
			#endregion
		}


        #region Métodos Wrapper
        /// <summary>
        /// Lets code outside the control's own mouse handling raise ItemClick with standard
        /// arguments.
        /// </summary>
        internal void RaiseItemClick(ButtonBarItem item)
		{
			var args = new ItemEventArgs(item);
			OnItemClick(args);
		}
        #endregion 

		#region Collection
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonBarGroupCollection Groups
		{
			get
			{
				return groups; 
			}
		}

		/// <summary>
		/// Replacing the whole collection forces a full layout and repaint.
		/// </summary>
		internal void SetGroups(ButtonBarGroupCollection collection)
		{
			groups = collection;
			ResetLayout();
		}
		#endregion   

        internal void InvalidateGroups()
		{
			groupsLaidOut = false;
			Invalidate();	
		}

		internal void UpdateContainerControl(ButtonBarGroup group)
		{
			// A group that is not a Container disposes and drops its container control.
			if(!group.Container)
			{
                if (group.ContainerControl !=null)
                {
                    group.ContainerControl.Dispose();
                    group.ContainerControl = null;
                }
			}
            else if (group.ContainerControl == null)
            {
                // A Container group gets a new ButtonBarContainerControl. Its bounds are set to
                // empty with layoutEnabled off so that assignment runs no layout, and it joins the
                // IContainer when the bar is sited as well as Controls.
                var container = new ButtonBarContainerControl(this, group);
                group.ContainerControl = container;
                container.layoutEnabled = false;
                container.Bounds = Rectangle.Empty;
                container.layoutEnabled = true;

                if (Container != null)
                {
                    Container.Add(container);
                }
                Controls.Add(container);
            }
            else if (group.ContainerControl.group == null)
            {
                group.ContainerControl.group = group;
                group.ContainerControl.buttonBar = this;
            }
            ResetLayout();
		}

        /// <summary>
        /// Clears the hot item, the scroll position (firstVisibleItem) and both layout flags, then
        /// invalidates the client area including child controls.
        /// </summary>
        internal void ResetLayout()
        {
            SetHotItem(null);
            firstVisibleItem = null;
            itemsLaidOut = false;
            groupsLaidOut = false;
            Invalidate(ClientRectangle, true);
        }

        internal void Redraw()
		{
			Invalidate();
		}

		#region FlatBorderColor property
		[Description("The color of the border of the control and headers when its border style is flat.")]
		public Color FlatBorderColor
		{
			get { return flatBorderColor; }
			set
			{
				// The color is passed to the main renderer and to both scroll buttons so every
				// border matches.
				if (flatBorderColor != value)
				{
					flatBorderColor = value;
					renderer.SetBorderColor(value);

					if (scrollDownButton != null)
					{
						scrollDownButton.renderer.SetBorderColor(value);
						scrollDownButton.Invalidate ();
					}
					if (scrollUpButton != null)
					{
						scrollUpButton.renderer.SetBorderColor(value);
						scrollUpButton.Invalidate ();
					}
					Invalidate(ClientRectangle);
				}
			}
		}

		/// <summary>
		/// Serialization and reset follow the designer's ShouldSerialize/Reset pattern with
		/// SystemColors.ControlDark as the default.
		/// </summary>
		public bool ShouldSerializeFlatBorderColor()
		{
			return !flatBorderColor.Equals(SystemColors.ControlDark);
		}

		public void ResetFlatBorderColor()
		{
			FlatBorderColor = SystemColors.ControlDark;
		}
		#endregion

        private ButtonBarGroup HotGroup
		{
			get { return hotGroup; }
			set
			{
				// The old hot header goes back to Normal and is repainted. The new one becomes
				// Focus unless it is pressed and Selected, so a press is not overwritten by hover.
				if(hotGroup != value)
				{
					if(hotGroup != null)
					{
						hotGroup.state  = ItemState.Normal;
						Invalidate(hotGroup.Bounds);
					}
					hotGroup = value;
					if(hotGroup != null)
					{
						if(hotGroup.state != ItemState.Selected)
						{
							hotGroup.state = ItemState.Focus;
						}
						Invalidate(hotGroup.Bounds);
					}
				}
			}
		}

        private ButtonBarItem HotItem
		{
			get { return hotItem; }
		}

		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The ButtonBarItem object currently selected.")]
        public ButtonBarItem SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // SelectingItem can veto the change. A vetoed item is reset to Normal and
                // unselected, and selectedItem keeps its old value.
                if (selectedItem != value)
                {
                    var cancelArgs = new ItemCancelEventArgs(value);
                    OnSelectingItem(cancelArgs);

                    if (cancelArgs.Cancel)
                    {
                        if (value != null)
                        {
                            value.state = ItemState.Normal;
                            value.SetSelected(false);    // Desactivar el estado de selección
                        }
                        Invalidate();
                        return;
                    }

                    if (selectedItem != null)
                    {
                        selectedItem.state = ItemState.Normal;
                        selectedItem.SetSelected(false);
                        // The old item's area is repainted 4 px larger than its bounds and painted
                        // at once, before the new selection is applied.
                        Invalidate(Rectangle.Inflate(selectedItem.GetBounds(), 4, 4));
                        Update();
                    }

                    selectedItem = value;

                    if (selectedItem != null)
                    {
                        selectedItem.SetSelected(true);
                    }

                    var args = new EventArgs();
                    OnItemSelected(args);

                    if (selectedItem != null)
                    {
                        // Selecting an item in another group first switches SelectedGroup, then
                        // scrolls the item into view.
                        if (selectedItem.ownerCollection.GetGroup() != selectedGroup)
                        {
                            SelectedGroup = selectedItem.ownerCollection.GetGroup();
                            Update();
                        }
                        if (highlightSelectedItem)
                        {
                            selectedItem.state = ItemState.Selected;
                        }
                        EnsureVisible(selectedItem);
                    }
                    Invalidate();
                }
            }
		}

		[DefaultValue(DragMode.Automatic)]
		public DragMode DragMode
		{
			get { return dragMode; }
			set
			{
				 dragMode = value;
			}
		}

		public void EnsureVisible(ButtonBarItem item)
		{
			// Nothing happens before layout has set firstVisibleItem, or for hidden or foreign
			// items.
			if (!Visible || !item.Visible || item.ButtonBar != this || !item.Group.Visible || firstVisibleItem == null)
			{
				return;
			}
			if (selectedGroup != item.Group)
			{
				SelectedGroup = item.Group;
				Update();
			}
            if(orientation == ButtonBarOrientation.Vertical)
            {
                // Scrolling down stops once the item is the first visible one, so an item larger
                // than the area cannot loop forever.
                while (item.GetBottom() > itemsArea.Bottom && item != firstVisibleItem)
                {
                    ScrollDown();
                }
                while (item.GetBounds().Top < itemsArea.Top)
                {
                    ScrollUp();
                }
            }
            else
            {
                while (item.GetBounds().Right > itemsArea.Right && item != firstVisibleItem)
                {
                    ScrollDown();
                }
                while (item.GetBounds().Left < itemsArea.Left)
                {
                    ScrollUp();
                }
            }
			Invalidate();
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("The ButtonBarGroup object currently selected.")]
        public ButtonBarGroup SelectedGroup
        {
            get { return selectedGroup; }
            set
            {
                if (value != selectedGroup)
                {
                    // Null is accepted only when there are no groups.
                    if (value == null && groups.Count > 0)
                    {
                        throw new ArgumentNullException();
                    }
                    var cancelArgs = new GroupCancelEventArgs(value);
                    OnSelectingGroup(cancelArgs);

                    // A vetoed change sets groupSelectionCommitted to false and leaves the
                    // selection as it was.
                    if (cancelArgs.Cancel)
                    {
                        groupSelectionCommitted = false;
                        return;
                    }
                    groupSelectionCommitted = true;

                    if (selectedGroup != null)
                    {
                        selectedGroup.SetSelected(false);
                    }
                    selectedGroup = value;
                    var args = new EventArgs();

                    if (selectedGroup != null)
                    {
                        selectedGroup.SetSelected(true);
                    }
                    // A new group discards the hot item and the scroll position, shows itself if
                    // hidden, and is laid out again.
                    SetHotItem(null);
                    firstVisibleItem = null;
                    OnGroupSelected(args);

                    if (selectedGroup != null && !selectedGroup.Visible)
                    {
                        ShowGroup(selectedGroup, false);
                    }
                    ResetLayout();
                }
            }
        }

		[Description("Determines the appearance of the groups' headers in the ButtonBar.")]
		[DefaultValue(GroupAppearance.Light3D)]
		public GroupAppearance GroupAppearance
		{
			get { return groupAppearance; }
			set
			{
				if (groupAppearance != value)
				{
					groupAppearance = value;
					// Both scroll buttons share the header appearance, so they are updated along
					// with the layout.
					if (scrollDownButton != null)
					{
						scrollDownButton.SetGroupAppearance(value);
					}
					if (scrollUpButton != null)
					{
						scrollUpButton.SetGroupAppearance(value);
					}
					ResetLayout();
				}
			}
		}

		internal BorderStyle EffectiveBorderStyle
		{
			get
			{
				// None stays None. Otherwise an Office2003 visual style on the border area turns
				// any style into Flat.
				if (this.BorderStyle == BorderStyle.None)
				{
					return this.BorderStyle;
				}
				if (GetVisualStyle(ThemedArea.Border) == VisualStyle.Office2003)
				{
					return BorderStyle.Flat;
				}
				return this.BorderStyle;
			}
		}

		[DefaultValue(BorderStyle.Light3D)]
		[Description("The ButtonBar's border style.")]
		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				if (borderStyle != value)
				{
					borderStyle = value;
					if (scrollDownButton != null)
					{
						scrollDownButton.SetBorderStyle(value);
					}
					if (scrollUpButton != null)
					{
						scrollUpButton.SetBorderStyle(value);
					}
					ResetLayout();
				}
			}
		}


		private Image GetBackgroundImage()
		{
			// A selected group's own background image overrides the control's.
			if ((selectedGroup != null) && (selectedGroup.BackgroundImage != null))
			{
				return selectedGroup.BackgroundImage;
			}
			if (BackgroundImage != null)
			{
				return BackgroundImage;
			}
			return null;
		}

		private ImageDrawMode GetBackgroundImageDrawMode()
		{
			// The draw mode follows the same rule as GetBackgroundImage, so image and mode always
			// come from the same source.
			if ((selectedGroup != null) && (SelectedGroup.BackgroundImage != null))
			{
				return selectedGroup.BackGroundImageDrawMode;
			}
			return backgroundImageDrawMode;
		}


		internal bool IsThemed(ThemedArea area)
		{
			// Both conditions are required: themes must be active and the area's flag must be set
			// in ThemedAreas.
			if (useThemes && ((themedAreas & area) != ThemedArea.None))
			{
				return true;
			}
			return false;
		}

		private bool UseThemes
		{
			get { return useThemes; }
			set
			{
				// OnPaint sets this on every paint, and only an actual change triggers a relayout.
				if (useThemes != value)
				{
					useThemes = value;          
					ResetLayout();
				}
			}
		}


		[DefaultValue(0f)]
		[Description("Indicates the default percentage of the BlendColor to use with the ButtonBarFormatStyle objects associated with this ButtonBar.")]
		public float DefaultBlend
		{
			get { return defaultBlend; }
			set
			{
				// The range 0 to 1 is inclusive. Example: 0.5 is accepted and 1.2 throws.
				if ((value < 0f) || (value > 1f))
				{
					throw new ArgumentOutOfRangeException();
				}
				if (value != defaultBlend)
				{
					defaultBlend = value;
					Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
		    // An empty clip rectangle has nothing to draw, so the whole pass is skipped.
		    if (e.ClipRectangle == Rectangle.Empty) return;

			if(themedAreas != ThemedArea.None && VisualStylesHelper.IsThemeActive(this.VisualStyle == VisualStyle.Office2003))
			{
				UseThemes = true;
			}
			else
			{
				UseThemes = false;
			}

			// The helper is created once, on the first themed paint, from the first four images of
			// imageList.
			if(visualStylesHelper ==null && useThemes)
			{
				visualStylesHelper = new VisualStylesHelper(imageList.Images[0], imageList.Images[1], imageList.Images[2], imageList.Images[3]);
			}

			lastMousePoint = Point.Empty;
			
			// Armar modelo de Dibujo
			PaintControl(e.Graphics, e.ClipRectangle, true);

		    // The scroll buttons and container controls are positioned after the paint pass.
		    LayoutScrollButtons();
		    UpdateContainerControls();
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);	

			#region Guardar el primer objeto visible y restaurarlo tras reajustar el control	
			// ResetLayout clears firstVisibleItem, so it is saved and restored to keep the scroll
			// position when resizing, and Update repaints at once.
			var firstItem = firstVisibleItem;

			ResetLayout();

			firstVisibleItem = firstItem;

            Update();
			#endregion
		}

        /// <summary>
        /// The default background erase is left out, and all drawing is done in OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

	}
}
