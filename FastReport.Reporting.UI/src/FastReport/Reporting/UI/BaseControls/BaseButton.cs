using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    /// <summary>
    /// Base of the project's buttons.
    /// </summary>
    public class BaseButton : Button
    {
    }
}
