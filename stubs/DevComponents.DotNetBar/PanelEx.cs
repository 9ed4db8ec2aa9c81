// Stand-in for DevComponents.DotNetBar's PanelEx (DevComponents): a panel painted as a header, a
// gradient between two colours of its colour scheme with its text drawn as its Style says.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { Office2003, VS2005, Office2007 }

    public enum eColorSchemePart { BarBackground, BarBackground2, BarDockedText, PanelBackground, PanelBackground2, PanelText, Office2003MenuBackground, ItemText }

    public enum eBackgroundImagePosition { Tile, Center, Right }

    public class PanelEx : Panel
    {
        private eDotNetBarStyle colorSchemeStyle = eDotNetBarStyle.Office2003;
        private ElementStyle style = new ElementStyle();

        public PanelEx()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ElementStyle Style { get { return this.style; } }

        public eDotNetBarStyle ColorSchemeStyle
        {
            get { return this.colorSchemeStyle; }
            set { this.colorSchemeStyle = value; this.Invalidate(); }
        }

        /// <summary>The colour a part of the scheme has in the panel's ColorSchemeStyle.</summary>
        private Color SchemeColor(eColorSchemePart part)
        {
            // In this stub the colours are fixed for each style, whereas DotNetBar takes them from
            // the panel's ColorScheme, which can be changed.
            bool office2003 = this.colorSchemeStyle == eDotNetBarStyle.Office2003;
            bool office2007 = this.colorSchemeStyle == eDotNetBarStyle.Office2007;
            switch (part)
            {
                case eColorSchemePart.BarBackground:
                case eColorSchemePart.PanelBackground:
                    return office2007 ? Color.FromArgb(227, 239, 255) : office2003 ? Color.FromArgb(221, 236, 254) : Color.FromArgb(250, 249, 245);
                case eColorSchemePart.BarBackground2:
                case eColorSchemePart.PanelBackground2:
                    return office2007 ? Color.FromArgb(175, 210, 255) : office2003 ? Color.FromArgb(129, 169, 226) : Color.FromArgb(192, 192, 168);
                case eColorSchemePart.Office2003MenuBackground:
                    return Color.FromArgb(246, 246, 246);
                default:
                    return office2007 ? Color.FromArgb(21, 66, 139) : office2003 ? Color.FromArgb(0, 45, 150) : SystemColors.ControlText;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Rectangle r = this.ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
                return;
            using (LinearGradientBrush b = new LinearGradientBrush(r, this.SchemeColor(this.style.BackColor1.ColorSchemePart),
                this.SchemeColor(this.style.BackColor2.ColorSchemePart), this.style.GradientAngle))
                e.Graphics.FillRectangle(b, r);
            Image img = this.BackgroundImage;
            if (img == null)
                return;
            if (this.style.BackgroundImagePosition == eBackgroundImagePosition.Tile)
            {
                using (TextureBrush t = new TextureBrush(img))
                    e.Graphics.FillRectangle(t, r);
            }
            else
            {
                int x = this.style.BackgroundImagePosition == eBackgroundImagePosition.Right ? r.Right - img.Width : (r.Width - img.Width) / 2;
                e.Graphics.DrawImage(img, x, (r.Height - img.Height) / 2, img.Width, img.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(this.SchemeColor(this.style.ForeColor.ColorSchemePart)))
            {
                format.Alignment = this.style.Alignment;
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(this.Text, this.Font, brush, this.ClientRectangle, format);
            }
        }
    }
}
