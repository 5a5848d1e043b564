using System.Windows.Forms;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// The project's label. The designers create it in place of a plain Label and use only the
    /// Label members, so it adds nothing of its own.
    /// </summary>
    public class CustomLabel : Label
    {
    }
}
