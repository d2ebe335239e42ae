/*
 * Carries the chosen WinForms TreeNode to selection handlers. The constructor stores the node as
 * given, null included, and only this class can change it.
 */
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
  public delegate void ComboBoxTreeSelectEventHandler(object sender, ComboBoxTreeSelectEventArgs e);

  /// <summary>
  /// The tree node that was selected.
  /// </summary>
  public class ComboBoxTreeSelectEventArgs : System.EventArgs
  {
    public ComboBoxTreeSelectEventArgs(TreeNode node)
    {
      Node = node;
    }

    public TreeNode Node { get; private set; }
  }
}
