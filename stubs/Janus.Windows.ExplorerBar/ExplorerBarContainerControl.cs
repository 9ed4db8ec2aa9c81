// Stand-in for Janus.Windows.ExplorerBar (Janus Systems): the container control that holds the
// controls of an explorer bar group, a plain panel here.
using System.Windows.Forms;

namespace Janus.Windows.ExplorerBar
{
    public class ExplorerBarContainerControl : Panel
    {
    }
}
