/*
 * Names ten button sets an info box can show, from OK to YesNoDoNotAskAgain.
 */
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
  public enum InfoBoxButtons
  {
    OK,
    OKCancel,
    OKAnswer,
    AbortRetryIgnore,
    YesNoCancel,
    YesNo,
    RetryCancel,
    YesNoAll,
    AbortRetry,
    YesNoDoNotAskAgain
  }
}
