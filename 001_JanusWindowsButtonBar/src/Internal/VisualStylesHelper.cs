using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Janus.Windows.ButtonBar.Internal
{
	/// <summary>
	/// Draws themed group headers from four images: normal, hot, pressed and selected.
	/// </summary>
	internal class VisualStylesHelper
	{
		private Image[] images;

		internal VisualStylesHelper(Image normal, Image hot, Image pressed, Image selected)
		{
			this.images = new Image[] { normal, hot, pressed, selected };
		}

		/// <summary>
		/// The Office2003 look is drawn from the ButtonBar's own images, so it is always active;
		/// the system look needs the system's visual styles (none under Mono on X11).
		/// </summary>
		internal static bool IsThemeActive(bool office2003)
		{
			return office2003 || (Application.RenderWithVisualStyles && VisualStyleRenderer.IsSupported);
		}

		/// <summary>
		/// The four header images of the Office2003 look, as vertical gradients.
		/// </summary>
		internal static ImageList CreateHeaderImages()
		{
			ImageList list = new ImageList();
			list.ImageSize = new Size(16, 32);
			Color[] colors = new Color[] {
				Color.FromArgb(227, 239, 255), Color.FromArgb(123, 164, 224),
				Color.FromArgb(255, 244, 204), Color.FromArgb(255, 208, 145),
				Color.FromArgb(254, 145, 78), Color.FromArgb(255, 211, 142),
				Color.FromArgb(255, 217, 170), Color.FromArgb(255, 187, 110) };
			for (int i = 0; i < 4; i++)
			{
				Bitmap bitmap = new Bitmap(16, 32);
				Graphics g = Graphics.FromImage(bitmap);
				try
				{
					using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, 16, 32), colors[i * 2], colors[i * 2 + 1], LinearGradientMode.Vertical))
						g.FillRectangle(brush, 0, 0, 16, 32);
				}
				finally
				{
					g.Dispose();
				}
				list.Images.Add(bitmap);
			}
			return list;
		}

		/// <summary>
		/// A pressed header (state Selected) shows the pressed image, a hot one the hot image, the
		/// selected group the selected image.
		/// </summary>
		internal void DrawHeader(Graphics g, Rectangle r, ItemState state, bool selected)
		{
			Image image = this.images[0];
			if (state == ItemState.Selected)
				image = this.images[2];
			else if (state == ItemState.Focus)
				image = this.images[1];
			else if (selected)
				image = this.images[3];
			g.DrawImage(image, r);
			g.DrawLine(SystemPens.ControlDark, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
		}
	}
}
