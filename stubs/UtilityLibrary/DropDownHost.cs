// Stand-in for UtilityLibrary's drop-down support: shows a control in a drop-down below the
// control that owns it, closing when the user clicks elsewhere.
using System.Drawing;
using System.Windows.Forms;

namespace UtilityLibrary
{
    public class DropDownHost : ToolStripDropDown
    {
        private ToolStripControlHost host;

        public DropDownHost(Control content)
        {
            this.host = new ToolStripControlHost(content);
            this.host.AutoSize = false;
            this.host.Margin = Padding.Empty;
            this.host.Padding = Padding.Empty;
            this.Padding = Padding.Empty;
            this.Items.Add(this.host);
        }

        /// <summary>Shows the content below owner, as wide as owner and height pixels high.</summary>
        public void ShowBelow(Control owner, int height)
        {
            this.host.Control.Font = owner.Font;
            this.host.Size = new Size(owner.Width, height);
            this.host.Control.Size = this.host.Size;
            this.AutoSize = false;
            this.Size = new Size(owner.Width, height);
            this.Show(owner, new Point(0, owner.Height));
            this.host.Control.Size = new Size(owner.Width, height - 1);
            this.host.Control.Size = this.host.Size;
        }
    }
}
