// Stand-in for the Janus Systems Janus.Windows.UI library: the look settings the forms give
// the Janus edit controls (visual style, tri-state font flags, gradient mode, border style)
// and the docking panels' visual style.
namespace Janus.Windows.UI
{
    public enum VisualStyle { Standard, OfficeXP, Office2003, VS2005 }

    public enum TriState { Empty, True, False }

    public enum BackgroundGradientMode { None, Vertical, Horizontal }

    public enum BorderStyle { Default, Flat }
}

namespace Janus.Windows.UI.Dock
{
    public enum PanelVisualStyle { Standard, Office2003, VS2005 }
}
