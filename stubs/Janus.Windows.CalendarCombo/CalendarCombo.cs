// Stand-in for Janus.Windows.CalendarCombo (Janus Systems): a date combo with a drop-down
// calendar, over the framework's DateTimePicker.
using System.Windows.Forms;

namespace Janus.Windows.CalendarCombo
{
    public class CalendarCombo : DateTimePicker
    {
    }
}
