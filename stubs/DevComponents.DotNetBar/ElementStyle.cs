// Stand-in for DevComponents.DotNetBar's element style (DevComponents): how a PanelEx paints
// itself, its colours named by parts of its colour scheme.
using System.Drawing;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>A colour given as a part of the colour scheme.</summary>
    public class ElementStyleColor
    {
        public DevComponents.DotNetBar.eColorSchemePart ColorSchemePart;

        public ElementStyleColor(DevComponents.DotNetBar.eColorSchemePart part)
        {
            this.ColorSchemePart = part;
        }
    }

    public class ElementStyle
    {
        public StringAlignment Alignment = StringAlignment.Near;
        public ElementStyleColor BackColor1 = new ElementStyleColor(DevComponents.DotNetBar.eColorSchemePart.PanelBackground);
        public ElementStyleColor BackColor2 = new ElementStyleColor(DevComponents.DotNetBar.eColorSchemePart.PanelBackground2);
        public ElementStyleColor ForeColor = new ElementStyleColor(DevComponents.DotNetBar.eColorSchemePart.PanelText);
        public DevComponents.DotNetBar.eBackgroundImagePosition BackgroundImagePosition;
        public int GradientAngle = 90;
    }
}
