using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Janus.Windows.ButtonBar.Internal
{
	/// <summary>
	/// Draws the plain (unthemed) borders, headers and arrows of the ButtonBar and its scroll buttons.
	/// </summary>
	internal class ButtonBarRenderer
	{
		private Color borderColor = SystemColors.ControlDark;

		internal void SetBorderColor(Color color)
		{
			this.borderColor = color;
		}

		internal static int GetBorderWidth(BorderStyle style)
		{
			if (style == BorderStyle.None)
				return 0;
			if (style == BorderStyle.Sunken3D || style == BorderStyle.Raised3D)
				return 2;
			return 1;
		}

		internal void DrawBorder(Graphics g, Rectangle r, BorderStyle style)
		{
			switch (style)
			{
				case BorderStyle.Flat:
					using (Pen pen = new Pen(this.borderColor))
						g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
					break;
				case BorderStyle.Light3D:
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenOuter);
					break;
				case BorderStyle.Sunken3D:
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
					break;
				case BorderStyle.Raised3D:
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.Raised);
					break;
			}
		}

		/// <summary>
		/// Fills a header (or button) and draws its edge for the appearance; a pressed header
		/// is drawn sunken, a hot one (under the mouse) raised further.
		/// </summary>
		internal void DrawHeader(Graphics g, Rectangle r, GroupAppearance appearance, bool pressed, bool hot, Color back, Color gradient)
		{
			if (r.Width <= 0 || r.Height <= 0)
				return;
			if (!gradient.IsEmpty && back.A > 0)
			{
				using (LinearGradientBrush brush = new LinearGradientBrush(r, back, gradient, LinearGradientMode.Vertical))
					g.FillRectangle(brush, r);
			}
			else if (back.A > 0)
			{
				using (SolidBrush brush = new SolidBrush(back))
					g.FillRectangle(brush, r);
			}
			if (appearance == GroupAppearance.Flat && !hot && !pressed)
			{
				using (Pen pen = new Pen(this.borderColor))
					g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
			else if (appearance != GroupAppearance.Raised3D)
			{
				ControlPaint.DrawBorder3D(g, r, pressed ? Border3DStyle.SunkenOuter : (hot ? Border3DStyle.Raised : Border3DStyle.RaisedInner));
			}
			else
			{
				ControlPaint.DrawBorder3D(g, r, pressed ? Border3DStyle.Sunken : Border3DStyle.Raised);
			}
		}

		/// <summary>
		/// A filled triangle pointing up (or left when horizontal) for back, down (or right) else.
		/// </summary>
		internal static void DrawArrow(Graphics g, Rectangle r, bool back, bool horizontal, bool enabled)
		{
			int cx = r.X + r.Width / 2;
			int cy = r.Y + r.Height / 2;
			Point[] points;
			if (horizontal)
				points = back ? new Point[] { new Point(cx - 2, cy), new Point(cx + 2, cy - 4), new Point(cx + 2, cy + 4) }
					: new Point[] { new Point(cx + 2, cy), new Point(cx - 2, cy - 4), new Point(cx - 2, cy + 4) };
			else
				points = back ? new Point[] { new Point(cx, cy - 2), new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2) }
					: new Point[] { new Point(cx, cy + 2), new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2) };
			using (SolidBrush brush = new SolidBrush(enabled ? SystemColors.ControlText : SystemColors.GrayText))
				g.FillPolygon(brush, points);
		}
	}
}
