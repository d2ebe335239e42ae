/*
 * Serves a key/value node tree to a tree view control in one of two ways: as a hierarchy filtered
 * by a typed instant filter, or as one flat list of every descendant. The tree asks GetChildren
 * and IsLeaf about each path. UpdateFilter stores the filter text and raises StructureChanged so
 * the tree asks again. Check states live on the nodes themselves. SelectedValues collects the
 * checked nodes, and UpdateCheckedState pushes a given selection into them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using FastReport.Reporting.Shared;
using FastReport.Reporting.Shared.Base;
using FastReport.Reporting.Shared.Collections;

namespace FastReport.Reporting.UI.BaseControls.Selection.MultiSelection.AgaSupport
{
  /// <summary>
  /// TreeModel for multi selection using checkboxes
  /// </summary>
  public class BrowserModel : IKeyValueTreeModel, ITreeModel
  {
    private readonly IKeyValueTreeNode _coreData;

    public BrowserModel(IKeyValueTreeNode coreData)
    {
      this._coreData = coreData;
    }
    public IEnumerable GetChildren(TreePath treePath)
    {
      List<IKeyValueTreeNode> filteredNodes = null;
      // Flat mode lists every descendant under the root and returns null for any deeper path, so
      // nothing nests. The instant filter is not applied in this mode.
      if (DisplayFlat)
      {
        if (treePath.IsEmpty())
        {
          return this._coreData.AllChildrenInBranch;
        }
        else
        {
          return null;
        }
      }
      else
      {
        if (treePath.IsEmpty())
        {
          if (this._coreData.Children != null)
          {
            // A child is kept if it or any node below it matches, so ancestors of a match stay
            // visible. With filter "ab", a parent "X" holding child "abc" is kept. A root with
            // null Children yields null.
            filteredNodes = this._coreData.Children.Where(x => this.matchesFilter(x.Data.Value, _instantFilter) || x.AllChildrenInBranch.Any(y => this.matchesFilter(y.Data.Value, _instantFilter))).ToList();
          }
        }
        else
        {
          IKeyValueTreeNode node = treePath.LastNode as IKeyValueTreeNode;
          if (node == null)
          {
            return null;
          }
          // Children is read here without a null check. IsLeaf reports nodes with null Children as
          // leaves.
          filteredNodes = node.Children.Where(x => this.matchesFilter(x.Data.Value, _instantFilter) || x.AllChildrenInBranch.Any(y => this.matchesFilter(y.Data.Value, _instantFilter))).ToList();
        }

        return filteredNodes;
      }
    }

    /// <summary>
    /// A null or empty filter matches everything. A filter without spaces goes to StringSearch as
    /// one string; otherwise the space-separated pieces are passed separately, so "foo bar" becomes
    /// "foo" and "bar".
    /// </summary>
    bool matchesFilter(string objectToCheck, string instantFilter)
    {
      if (string.IsNullOrEmpty(instantFilter))
      {
        return true;
      }

      string[] containedFilterStrings = instantFilter.Split(new char[]{ ' '});
      if(containedFilterStrings.Length == 1)
      {
        return new StringSearch(instantFilter).Search(objectToCheck);
      }
      return new StringSearch(containedFilterStrings.ToArray()).Search(objectToCheck);
    }
    public bool DisplayFlat
    {
      get;set;

    }

    public bool ShowInstantFilter
    {
      get;set;

    }

    /// <summary>
    /// A path ending in anything that is not a key/value node counts as a leaf. An empty Children
    /// list still counts as a branch.
    /// </summary>
    public bool IsLeaf(TreePath treePath)
    {
      IKeyValueTreeNode node = treePath.LastNode as IKeyValueTreeNode;
      if (node == null)
      {
        return true;
      }
      return node.Children == null;
    }

    public void OnStructureChanged()
    {
      if (this.StructureChanged != null)
      {
        StructureChanged(this, new TreePathEventArgs());
      }
    }

    /// <summary>
    /// Built anew on each read from every descendant whose check state is Checked. Indeterminate
    /// nodes are left out, and neither the filter nor flat mode affects the result.
    /// </summary>
    public KeyValueCollection SelectedValues
    {
      get
      {
        KeyValueCollection result = new KeyValueCollection();
        IEnumerable<IKeyValueTreeNode> res = this._coreData.AllChildrenInBranch.Where(x => x.IsSelectedTransient == CheckState.Checked);

        res.ForEach(x => result.Add(x.Data));
        return result;
      }
    }

    public event EventHandler<TreeModelEventArgs> NodesChanged;
    public event EventHandler<TreeModelEventArgs> NodesInserted;
    public event EventHandler<TreeModelEventArgs> NodesRemoved;
    public event EventHandler<TreePathEventArgs> StructureChanged;

    internal void OnNodesChanged(IKeyValueTreeNode item)
    {
      if (this.NodesChanged != null)
      {
        // The event path names the parent, with the changed item as the only child in it.
        TreePath path = GetPath(item.Parent);
        NodesChanged(this, new TreeModelEventArgs(path, new[] { item }));
      }
    }
    /// <summary>
    /// Acts only when the root is a KeyValueTreeNode; otherwise the call does nothing.
    /// </summary>
    internal void UpdateCheckedState(IKeyValueCollection selectedValues)
    {
      KeyValueTreeNode rootNode = this._coreData as KeyValueTreeNode;
      if (rootNode != null)
      {
        rootNode.UpdateSelection(selectedValues);
      }
    }
    string _instantFilter;
    /// <summary>
    /// Raises StructureChanged even when the filter text is unchanged.
    /// </summary>
    internal void UpdateFilter(string newFilter) 
    {
      _instantFilter = newFilter;
      if (this.StructureChanged != null)
      {
        StructureChanged(this, new TreePathEventArgs());
      }

    }

    /// <summary>
    /// Walks up to the root node, which is left out of the path. Stack.ToArray returns the last
    /// pushed item first, so for root→A→B it pushes B then A and gives [A, B]. A null item gives an
    /// empty path.
    /// </summary>
    TreePath GetPath(IKeyValueTreeNode item)
    {
      if (item == null) return TreePath.Empty;
      KeyValueTreeNode node = item as KeyValueTreeNode;
      Stack<object> stack = new Stack<object>();
      while (node != null && !node.IsRootNode)
      {
        stack.Push(node);
        node = node.Parent as KeyValueTreeNode;
      }
      return new TreePath(stack.ToArray());
    }

    /// <summary>
    /// Checks only the node's own value, unlike GetChildren, which also keeps a node whose
    /// descendants match.
    /// </summary>
    public bool IsNodeVisible(IKeyValueTreeNode node)
    {
      return this.matchesFilter(node.Data.Value, _instantFilter);
    }
  }
}
