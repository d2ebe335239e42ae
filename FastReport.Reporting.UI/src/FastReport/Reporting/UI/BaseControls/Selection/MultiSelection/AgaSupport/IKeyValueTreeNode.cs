/*
 * Describes a node in a tree of key-value data. It links to its owning model, its parent and its
 * children, and holds a transient three-state check value.
 */
using System.Collections;
using System.Collections.Generic;
using Aga.Controls.Tree;
using FastReport.Reporting.Shared;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls.Selection.MultiSelection.AgaSupport
{
  public interface IKeyValueTreeNode
  {
    IKeyValueTreeModel Owner { get; set; }
    FastReport.Reporting.Shared.IKeyValue Data { get; set; }
    IKeyValueTreeNode Parent { get; set; }
    IList<IKeyValueTreeNode> Children { get; set; }
    /// <summary>
    /// Unlike Children, this list is read-only.
    /// </summary>
    IList<IKeyValueTreeNode> AllChildrenInBranch { get; }
    CheckState IsSelectedTransient { get; set; }
    void RefreshCheckStates();
  }
}
