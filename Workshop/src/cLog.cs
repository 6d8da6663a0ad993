using System.Windows.Forms;

namespace Workshop
{
    /// <summary>
    /// The application log under the name the older code uses. It is AppLogger itself: the
    /// settings are taken for the callers' sake and the log keeps its own file, box and label.
    /// </summary>
    public class cLog : AppLogger
    {
        public cLog(TextBox textBox, StatusStrip statusStrip, ToolStripStatusLabel toolStripStatusLabel, cSettings settings)
            : base(textBox, statusStrip, toolStripStatusLabel)
        {
        }
    }
}
