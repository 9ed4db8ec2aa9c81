using System;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.ButtonBar.Internal
{
	/// <summary>
	/// The small button that scrolls the selected group's items back (up) or on (down). Holding
	/// it down repeats the scroll.
	/// </summary>
	internal class ButtonBarScrollButton : Control
	{
		internal ButtonBarRenderer renderer = new ButtonBarRenderer();
		private ButtonBar owner;
		private bool back;
		private bool buttonEnabled = true;
		private bool pressed = false;
		private GroupAppearance groupAppearance = GroupAppearance.Light3D;
		private BorderStyle borderStyle = BorderStyle.Light3D;
		private Timer repeatTimer = new Timer();

		internal ButtonBarScrollButton(ButtonBar owner, bool back)
		{
			this.owner = owner;
			this.back = back;
			// Double buffering avoids flicker when the timer repaints. With Selectable off,
			// clicking the button never takes the focus.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.Selectable, false);
			this.Size = new Size(16, 16);
			this.Visible = false;
			// The first scroll happens on the press; further ones come every 150 ms while the
			// button is held.
			this.repeatTimer.Interval = 150;
			this.repeatTimer.Tick += new EventHandler(this.repeatTimer_Tick);
		}

		internal void SetEnabled(bool value)
		{
			if (this.buttonEnabled != value)
			{
				this.buttonEnabled = value;
				this.Invalidate();
			}
		}

		internal bool IsButtonEnabled()
		{
			return this.buttonEnabled;
		}

		internal void SetGroupAppearance(GroupAppearance value)
		{
			this.groupAppearance = value;
			this.Invalidate();
		}

		internal void SetBorderStyle(BorderStyle value)
		{
			this.borderStyle = value;
			this.Invalidate();
		}

		private void Scroll()
		{
			// Stops repeating once the button is disabled, for example when the end is reached
			// during a hold.
			if (!this.buttonEnabled)
			{
				this.repeatTimer.Stop();
				return;
			}
			if (this.back)
				this.owner.ScrollUp();
			else
				this.owner.ScrollDown();
		}

		private void repeatTimer_Tick(object sender, EventArgs e)
		{
			this.Scroll();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left || !this.buttonEnabled)
				return;
			this.pressed = true;
			this.Invalidate();
			this.Scroll();
			this.repeatTimer.Start();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Any button release ends the repeat, not only the left one.
			this.repeatTimer.Stop();
			this.pressed = false;
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = this.ClientRectangle;
			// With a Flat border, the button is drawn flat whatever the group appearance.
			if (this.borderStyle == BorderStyle.Flat && this.groupAppearance != GroupAppearance.Flat)
				this.renderer.DrawHeader(e.Graphics, r, GroupAppearance.Flat, this.pressed, false, SystemColors.Control, Color.Empty);
			else
				this.renderer.DrawHeader(e.Graphics, r, this.groupAppearance, this.pressed, false, SystemColors.Control, Color.Empty);
			ButtonBarRenderer.DrawArrow(e.Graphics, r, this.back, this.owner.Orientation == ButtonBarOrientation.Horizontal, this.buttonEnabled);
		}

		protected override void Dispose(bool disposing)
		{
			// The timer is owned here and stops ticking once disposed.
			if (disposing)
				this.repeatTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
