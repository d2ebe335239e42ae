using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Reporting.Shared;
using FastReport.Reporting.Shared.Collections;

namespace FastReport.Reporting.UI.BaseControls.Selection.MultiSelection.AgaSupport
{
    /// <summary>
    /// 	Represents a node of a key/value tree with its child nodes
    /// </summary>
    public class KeyValueTreeNode : IKeyValueTreeNode
    {
        private IKeyValueTreeModel _owner;
        private CheckState _isSelectedTransient;

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public IKeyValueTreeModel Owner
        {
            get => _owner;
            // Setting the owner walks the whole subtree, since each child's setter passes the
            // value on to its own children.
            set
            {
                _owner = value;
                if (Children != null)
                {
                    Children.ForEach(x => { x.Owner = value; });
                }
            }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public IKeyValue Data { get; set; }

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public IKeyValueTreeNode Parent { get; set; }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>The children.</value>
        public IList<IKeyValueTreeNode> Children { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is root node.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is root node; otherwise, <c>false</c>.
        /// </value>
        public bool IsRootNode => Parent == null || Equals(Parent.Data, Data);

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public CheckState IsSelectedTransient
        {
            get => _isSelectedTransient;
            set => setSelectionValue(value);
        }

        /// <summary>
        /// Stores the state and, unless it is Indeterminate, pushes it down to visible children and
        /// then recomputes every ancestor.
        /// </summary>
        private void setSelectionValue(CheckState value, bool updateChildren = true)
        {
            _isSelectedTransient = value;
            if (_isSelectedTransient == CheckState.Indeterminate)
            {
                // A mixed state is derived from the children, so it is neither pushed down nor
                // passed up.
                return;
            }
            if (updateChildren)
            {
                // Each child's setter repeats this, so the whole visible branch below follows;
                // hidden children keep their own state.
                AllVisibleChildren.ForEach(x => x.IsSelectedTransient = value);
            }
            var parentNode = Parent as KeyValueTreeNode;
            while (parentNode != null)
            {
                // Ancestors are judged on all children, hidden ones too. Children that are Checked
                // and Unchecked form two groups, which makes the parent Indeterminate. Children
                // that are all Checked form one group, which makes the parent Checked.
                var stateGroups = parentNode.Children.GroupBy(x => x.IsSelectedTransient).ToList();
                var groupCount = stateGroups.Count();
                if (groupCount == 0)
                {
                    break;
                }
                if (groupCount > 1)
                {
                    // updateChildren is false so the parent's new state does not overwrite the
                    // children it was derived from.
                    parentNode.setSelectionValue(CheckState.Indeterminate, false);
                }
                else
                {
                    parentNode.setSelectionValue(stateGroups[0].Last().IsSelectedTransient, false);
                }
                parentNode = parentNode.Parent as KeyValueTreeNode;
            }
        }

        /// <summary>
        /// Recursively refreshes the check states of this node and its visible child nodes
        /// </summary>
        public void RefreshCheckStates()
        {
            if (Children == null || Children.Count == 0)
            {
                // A leaf cannot be mixed, so a leftover Indeterminate becomes Unchecked.
                if (IsSelectedTransient == CheckState.Indeterminate)
                {
                    setSelectionValue(CheckState.Unchecked, false);
                }
            }
            else
            {
                var stateGroups = Children.GroupBy(x => x.IsSelectedTransient).ToList();
                // This only ever sets Indeterminate; children that all agree leave this node's
                // state unchanged.
                if (stateGroups.Count() > 1)
                {
                    setSelectionValue(CheckState.Indeterminate, false);
                }
                // Owner must be set for nodes with children, and only visible children are
                // refreshed.
                Children.Where(childNode => Owner.IsNodeVisible(childNode)).ForEach(childNode =>
                {
                    childNode.RefreshCheckStates();
                });
            }
        }

        /// <summary>
        /// Gets the data value.
        /// </summary>
        /// <value>The data value.</value>
        public String DataValue => Data.Value;

        /// <summary>
        /// Gets the data image.
        /// </summary>
        /// <value>The data image.</value>
        public Image DataImage => Data.Image;

        /// <summary>
        /// Creates a tree from a flat list of key values.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="selectedValues">The selected values.</param>
        /// <returns>Returns one single node</returns>
        public static IKeyValueTreeNode Create(IEnumerable<IKeyValue> list, IKeyValueCollection selectedValues = null)
        {
            // The returned root has no Data, only groups the top-level nodes, and is left without
            // an Owner.
            var root = new KeyValueTreeNode { Children = new List<IKeyValueTreeNode>() };
            var hash = new Dictionary<object, KeyValueTreeNode>();
            var keyValues = list as IKeyValue[] ?? list.ToArray();
            // All nodes are made first so a parent can be found wherever it sits in the list; with
            // a duplicate key, only the last item's node is kept.
            foreach (var keyValue in keyValues)
            {
                var node = new KeyValueTreeNode { Data = keyValue };
                hash[keyValue.Key] = node;
            }
            foreach (var keyValue in keyValues)
            {
                // Items whose parent is null or themselves are not linked and end up as roots.
                if (keyValue is IKeyValueParent keyValueRef && keyValueRef.Parent != null && !keyValueRef.Parent.Equals(keyValueRef))
                {
                    var node = hash[keyValue.Key];
                    // The parent's key must also be in the list, or the dictionary lookup throws.
                    var parent = hash[keyValueRef.Parent.Key];
                    if (parent.Children == null)
                    {
                        parent.Children = new List<IKeyValueTreeNode>();
                    }
                    parent.Children.Add(node);
                    node.Parent = parent;
                }
            }
            // This runs after linking, so only nodes still without a parent count as roots here.
            hash.Values.Where(x => x.IsRootNode).ForEach(x =>
            {
                root.Children.Add(x);
                x.Parent = root;
            });
            return root;
        }

        /// <summary>
        /// Gets all children in the whole branch.
        /// </summary>
        /// <value>All children.</value>
        public IList<IKeyValueTreeNode> AllChildrenInBranch
        {
            get
            {
                var children = new List<IKeyValueTreeNode>();
                recGetChildren(this, 0, ref children);
                return children;
            }
        }

        /// <summary>
        /// Gets all visible first level children.
        /// </summary>
        /// <value>All visible children.</value>
        public IEnumerable<IKeyValueTreeNode> AllVisibleChildren => Children == null ? new List<IKeyValueTreeNode>() : Children.Where(x => x.Owner.IsNodeVisible(x));

        /// <summary>
        /// Recursively gets all children.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="level">The level.</param>
        /// <param name="children">The children.</param>
        private void recGetChildren(IKeyValueTreeNode node, int level, ref List<IKeyValueTreeNode> children)
        {
            // Level 0 is the node itself and null Data marks the synthetic root; neither is
            // returned.
            if (node.Data != null)
            {
                if (level > 0)
                {
                    children.Add(node);
                }
            }
            if (node.Children == null)
            {
                return;
            }
            var tempResult = new List<IKeyValueTreeNode>();
            // Descent stops at level 10, so nodes more than ten levels below this one are left
            // out.
            if (level < 10)
            {
                node.Children.ForEach(x => recGetChildren(x, level + 1, ref tempResult));
            }
            children.AddRange(tempResult);
        }


        /// <summary>
        /// Updates the selection of this node and its children.
        /// </summary>
        public void UpdateSelection(IKeyValueCollection selectedValues)
        {
            recUpdateTreeSelection(this, selectedValues);
        }

        /// <summary>
        /// Updates the tree selection.
        /// </summary>
        /// <param name="selectedValues">The selected values.</param>
        /// <param name="node">The node.</param>
        private void recUpdateTreeSelection(KeyValueTreeNode node, IKeyValueCollection selectedValues)
        {
            // A null collection leaves every check state as it is.
            if (selectedValues == null) return;
            if (node.Data != null)
            {
                var isSelectedValue = selectedValues.Contains(node.Data) ? CheckState.Checked : CheckState.Unchecked;
                if (node.Children != null)
                {
                    // An inner node changes only when it is selected, becoming Checked or
                    // Indeterminate from its children's current states. Its children are updated
                    // after it, so their earlier states are the ones counted.
                    if (isSelectedValue == CheckState.Checked)
                    {
                        var stateGroups = node.Children.GroupBy(x => x.IsSelectedTransient).ToList();
                        node.setSelectionValue(stateGroups.Count > 1 ? CheckState.Indeterminate : CheckState.Checked, false);
                    }
                }
                else
                {
                    if (isSelectedValue == CheckState.Unchecked)
                        node.setSelectionValue(CheckState.Unchecked, false);
                    if (isSelectedValue == CheckState.Checked)
                        node.setSelectionValue(CheckState.Checked, false);
                }
            }
            if (node.Children != null)
            {
                foreach (var childNode in node.Children.OfType<KeyValueTreeNode>())
                {
                    recUpdateTreeSelection(childNode, selectedValues);
                }
            }
        }
    }
}
