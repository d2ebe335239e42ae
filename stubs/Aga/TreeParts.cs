// Stand-in for parts of Aga.Controls TreeViewAdv, which no registry serves: paths, nodes, columns
// and event arguments, with only the members that this project calls (see TreeViewAdv.cs).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    /// <summary>The model objects from the top level down to one node; empty for the root.</summary>
    public class TreePath
    {
        public static readonly TreePath Empty = new TreePath(new object[0]);

        private readonly object[] _path;

        public TreePath(object[] path)
        {
            _path = path;
        }

        public object[] FullPath
        {
            get { return _path; }
        }

        public object LastNode
        {
            get { return _path.Length > 0 ? _path[_path.Length - 1] : null; }
        }

        public bool IsEmpty()
        {
            return _path.Length == 0;
        }
    }

    public class TreePathEventArgs : EventArgs
    {
        public TreePathEventArgs() : this(TreePath.Empty) { }

        public TreePathEventArgs(TreePath path)
        {
            Path = path;
        }

        public TreePath Path { get; private set; }
    }

    public class TreeModelEventArgs : TreePathEventArgs
    {
        public TreeModelEventArgs(TreePath parent, object[] children) : base(parent)
        {
            Children = children;
        }

        public object[] Children { get; private set; }
    }

    public class TreeViewAdvEventArgs : EventArgs
    {
        public TreeViewAdvEventArgs(TreeNodeAdv node)
        {
            Node = node;
        }

        public TreeNodeAdv Node { get; private set; }
    }

    public class TreeNodeAdvMouseEventArgs : MouseEventArgs
    {
        public TreeNodeAdvMouseEventArgs(MouseEventArgs args, TreeNodeAdv node)
            : base(args.Button, args.Clicks, args.X, args.Y, args.Delta)
        {
            Node = node;
        }

        public TreeNodeAdv Node { get; private set; }
    }

    public class TreeColumnEventArgs : EventArgs
    {
        public TreeColumnEventArgs(TreeColumn column)
        {
            Column = column;
        }

        public TreeColumn Column { get; private set; }
    }

    /// <summary>One node of the tree: Tag is the model's object.</summary>
    public class TreeNodeAdv
    {
        private readonly TreeViewAdv _tree;
        private bool _isExpanded;
        internal readonly List<TreeNodeAdv> _children = new List<TreeNodeAdv>();

        internal TreeNodeAdv(TreeViewAdv tree, TreeNodeAdv parent, object tag)
        {
            _tree = tree;
            Parent = parent;
            Tag = tag;
            Children = new ReadOnlyCollection<TreeNodeAdv>(_children);
        }

        public object Tag { get; private set; }
        public TreeNodeAdv Parent { get; private set; }
        public ReadOnlyCollection<TreeNodeAdv> Children { get; private set; }
        public bool IsLeaf { get; internal set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value) Expand();
                else Collapse();
            }
        }

        internal int Level
        {
            get { return Parent == null ? -1 : Parent.Level + 1; }
        }

        internal void SetExpanded(bool expanded)
        {
            _isExpanded = expanded;
        }

        public void Expand()
        {
            if (_isExpanded || IsLeaf) return;
            _isExpanded = true;
            _tree.OnExpanded(this);
        }

        public void Collapse()
        {
            if (!_isExpanded) return;
            _isExpanded = false;
            _tree.OnCollapsed(this);
        }
    }

    public class TreeColumn
    {
        private int _width = 50;
        private bool _isVisible = true;

        public string Header { get; set; }
        public string TooltipText { get; set; }
        public SortOrder SortOrder { get; set; }
        internal TreeViewAdv Owner { get; set; }

        public int Index
        {
            get { return Owner == null ? -1 : Owner.Columns.IndexOf(this); }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                if (_width == value) return;
                _width = value;
                if (Owner != null) Owner.OnColumnWidthChanged(this);
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                if (Owner != null) Owner.UpdateView();
            }
        }
    }

    public class TreeColumnCollection : Collection<TreeColumn>
    {
        private readonly TreeViewAdv _tree;

        internal TreeColumnCollection(TreeViewAdv tree)
        {
            _tree = tree;
        }

        protected override void InsertItem(int index, TreeColumn item)
        {
            base.InsertItem(index, item);
            item.Owner = _tree;
            _tree.UpdateView();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _tree.UpdateView();
        }
    }

    public class NodeControlsCollection : Collection<NodeControl>
    {
        private readonly TreeViewAdv _tree;

        internal NodeControlsCollection(TreeViewAdv tree)
        {
            _tree = tree;
        }

        protected override void InsertItem(int index, NodeControl item)
        {
            base.InsertItem(index, item);
            item.Parent = _tree;
            _tree.UpdateView();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            _tree.UpdateView();
        }
    }

    /// <summary>What a node control draws with.</summary>
    public struct DrawContext
    {
        public Graphics Graphics { get; set; }
        public Rectangle Bounds { get; set; }
        public Font Font { get; set; }
        public bool DrawSelection { get; set; }
    }

    /// <summary>How the tree reads mouse and keys: plain node input, or a state such as a column click.</summary>
    internal abstract class InputState
    {
        protected InputState(TreeViewAdv tree)
        {
            Tree = tree;
        }

        public TreeViewAdv Tree { get; private set; }

        public abstract void KeyDown(KeyEventArgs args);
        public abstract void MouseDown(TreeNodeAdvMouseEventArgs args);
        public abstract void MouseUp(TreeNodeAdvMouseEventArgs args);

        /// <summary>Returns true when the move was handled.</summary>
        public virtual bool MouseMove(MouseEventArgs args)
        {
            return false;
        }
    }

    internal abstract class ColumnState : InputState
    {
        protected ColumnState(TreeViewAdv tree, TreeColumn column) : base(tree)
        {
            Column = column;
        }

        public TreeColumn Column { get; private set; }
    }

    /// <summary>A column header is dragged: released over another header, the column takes its place.</summary>
    internal class ReorderColumnState : ColumnState
    {
        /// <summary>
        /// The location is ignored here, and nothing is drawn while dragging. In TreeViewAdv this
        /// state paints a ghost image of the header that follows the mouse.
        /// </summary>
        public ReorderColumnState(TreeViewAdv tree, TreeColumn column, Point location) : base(tree, column)
        {
        }

        public override void KeyDown(KeyEventArgs args)
        {
            if (args.KeyCode == Keys.Escape)
                Tree.ChangeInput();
        }

        public override void MouseDown(TreeNodeAdvMouseEventArgs args)
        {
        }

        public override bool MouseMove(MouseEventArgs args)
        {
            return true;
        }

        public override void MouseUp(TreeNodeAdvMouseEventArgs args)
        {
            Tree.ChangeInput();
            TreeColumn target = Tree.GetColumnAt(args.Location);
            if (target != null && target != Column)
            {
                int index = target.Index;
                Tree.Columns.Remove(Column);
                Tree.Columns.Insert(index, Column);
                Tree.OnColumnReordered(Column);
            }
            Tree.UpdateView();
        }
    }
}
