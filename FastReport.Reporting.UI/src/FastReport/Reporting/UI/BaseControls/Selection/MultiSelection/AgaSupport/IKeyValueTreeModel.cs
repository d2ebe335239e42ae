/*
 * Extends the Aga tree model so callers can ask whether a key-value node is visible.
 */
using Aga.Controls.Tree;
using FastReport.Reporting.Shared;

namespace FastReport.Reporting.UI.BaseControls.Selection.MultiSelection.AgaSupport
{
  public interface IKeyValueTreeModel : ITreeModel
  {
    bool IsNodeVisible(IKeyValueTreeNode node);
  }
}
