using System.Windows.Forms;
using FastReport.Utils;
using FastReport.Design;

namespace FastReport.Reporting.UI.BaseControls
{
  /// <summary>
  /// Uses the usual sender-plus-args event shape, with ComboBoxTreeSelectEventArgs as the argument.
  /// </summary>
  public delegate void ComboBoxTreeSelectEventHandler(object sender, ComboBoxTreeSelectEventArgs e);
}
