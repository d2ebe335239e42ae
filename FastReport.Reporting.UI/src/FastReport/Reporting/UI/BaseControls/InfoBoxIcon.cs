/*
 * Names eight icon choices for an info box.
 */
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
  public enum InfoBoxIcon
  {
    Okay,
    Error,
    InfoBlue,
    InfoRed,
    PendingQuestion,
    Question,
    Warning,
    Stop
  }
}
