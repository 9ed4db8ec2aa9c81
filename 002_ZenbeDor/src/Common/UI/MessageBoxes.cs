using System.Windows.Forms;

namespace ZenbeDor.Common.UI
{
    public class MessageBoxes
    {
        /// <summary>
        /// Asks whether to remove the named thing; true when the user answers Yes.
        /// </summary>
        public static bool RemoveConfirm(string what)
        {
            return MessageBox.Show("Remove " + what + "?", "Remove", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
