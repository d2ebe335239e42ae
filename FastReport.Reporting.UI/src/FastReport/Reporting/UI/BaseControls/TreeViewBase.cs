/*
 * A user control that hosts a borderless TreeViewEx filling its area and turns a chosen node into
 * a path string and a SelectedNodeChanged event. A node gets selected by double-click, by Enter,
 * by SelectNode, or by assigning Text, which looks the path up with ValidateText and throws when
 * nothing matches. processSelectionChange builds Text from the node's FullPath, with backslashes
 * replaced by BranchSeparator. When AbsoluteChildrenSelectableOnly is set, only leaf nodes update
 * Text and raise the event. GetNodeByTag searches every level of the tree for a node whose Tag
 * equals the one given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    public class TreeViewBase : UserControl
    {
        #region private members

        private readonly TreeViewEx _treeView;
        private string _branchSeparator = ".";
        /// <summary>
        /// Written only by processSelectionChange; the Text getter returns it, so it holds the last
        /// committed path, not the last value assigned.
        /// </summary>
        private string _text = string.Empty;
        /// <summary>
        /// Read only in the constructor for the tree's first size, which Dock = Fill then replaces.
        /// </summary>
        private int _treeHeight = 500;

        private string _startText = "";

        #endregion

        public TreeViewBase()
        {
            InitializeComponent();
            // Width is already 318 from InitializeComponent here, so the tree starts at 636 by 500
            // until docking resizes it.
            _treeView = new TreeViewEx
            {
                BorderStyle = BorderStyle.None,
                Location    = new Point(0, 0),
                Size        = new Size(Width * 2, TreeHeight),
            };

            _treeView.DoubleClick += OnTreeViewNodeSelect;
            _treeView.KeyDown     += treeView_KeyDown;
            _treeView.EnabledChanged += _treeView_EnabledChanged;
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            _treeView.Dock = DockStyle.Fill;
            Controls.Add(_treeView);
            Clear();
        }

        private void _treeView_EnabledChanged(object sender, EventArgs e)
        {
        }

        #region public members

        [Browsable(true)]
        [Description("Gets the TreeView Nodes collection")]
        [Category("TreeView")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(TreeNodeCollection), typeof(TreeNodeCollection))]
        public TreeNodeCollection Nodes => _treeView.Nodes;

        [Browsable(true)]
        [Description("Gets or sets the TreeView's Selected Node")]
        [Category("TreeView")]
        public TreeNode SelectedNode { get => _treeView.SelectedNode; set => _treeView.SelectedNode = value; }


        [Browsable(true)]
        [Description("Gets or sets the TreeView's Selected Node")]
        [Category("TreeView")]
        public ImageList Imagelist
        {
            get { return _treeView.ImageList; }
            set
            {
                // A null assignment is ignored, so an image list can't be removed through this
                // property.
                if (value == null)
                    return;
                _treeView.ImageList = value;
            }
        }

        [Browsable(true)]
        [Description("The text in the TreeViewBase control")]
        [Category("Appearance")]
        public override string Text
        {
            get { return _text; }
            set
            {
                // Outside design mode a non-null value must resolve to a node, or the setter
                // throws.
                if (value == null || DesignMode) //sometimes text is null while designing.
                    return;
                var foundNode = ValidateText(value);
                if (foundNode == null) //Not Found
                    throw new ArgumentException("Text not found in Tree\r\n" + value, "Text.Set()");
                // The getter changes only if processSelectionChange commits; with
                // AbsoluteChildrenSelectableOnly and a node that has children, the setter selects
                // and expands the node but Text keeps its old value.
                SelectNode(foundNode);
            }
        }

        [Browsable(true)]
        [Description("Gets or sets the separator for the selected node's value")]
        [Category("Appearance")]
        [DefaultValue(".")]
        public string BranchSeparator
        {
            get { return _branchSeparator; }
            set
            {
                if (value == null)
                    return;
                _branchSeparator = value;
            }
        }

        [Browsable(true)]
        [Description("Gets or sets the separator for the selected node's value")]
        [Category("Behavior")]
        public bool AbsoluteChildrenSelectableOnly { get; set; }


        [Browsable(true)]
        [Description("Gets or sets the height of the TreeView")]
        [Category("Appearance")]
        [DefaultValue(500)]
        public int TreeHeight
        {
            get { return _treeHeight; }
            set { _treeHeight = value; }
        }

        [Description("Gets or sets the Starting Text, which is displayed when nothing is selected")]
        [DefaultValue("Bitte auswählen...")]
        public string StartText
        {
            get { return _startText; }
            set { _startText = value; }
        }

        /// <summary>
        /// Raised from processSelectionChange with the selected node in the event args.
        /// </summary>
        public event ComboBoxTreeSelectEventHandler SelectedNodeChanged;
        #endregion

        #region public methods

        /// <summary>
        ///     Clears all the nodes from the TreeView
        /// </summary>
        public void Clear()
        {
            _treeView.Nodes.Clear();
        }

        /// <summary>
        /// Tries each root in order and returns the first match from a depth-first,
        /// parent-before-children search, or null when nothing matches.
        /// </summary>
        public TreeNode GetNodeByTag(object tag)
        {
            return _treeView
                .Nodes
                .Cast<TreeNode>()
                .Select(child => getNodeByTag(child, tag))
                .FirstOrDefault(foundNode => foundNode != null);
        }

        private TreeNode getNodeByTag(TreeNode node, object tag)
        {
            // A node matches only when tag is an instance of the node Tag's runtime type and
            // Equals returns true, so a null tag never matches.
            if (node.Tag != null && node.Tag.GetType().IsInstanceOfType(tag) && node.Tag.Equals(tag))
                return node;

            return node
                .Nodes
                .Cast<TreeNode>()
                .Select(child => getNodeByTag(child, tag))
                .FirstOrDefault(foundNode => foundNode != null);
        }

        /// <summary>
        ///     Selects the given node, makes it visible and processes the selection change
        /// </summary>
        /// <param name="node">Node to select</param>
        public void SelectNode(TreeNode node)
        {
            if (node == null) return;

            _treeView.SelectedNode = node;
            node.Expand();
            node.EnsureVisible(); //Makes sure the node is visible
            processSelectionChange();
        }

        /// <summary>
        /// Does what SelectNode does except processSelectionChange, so Text stays the same and no
        /// event is raised.
        /// </summary>
        public void ExpandNode(TreeNode node)
        { 
            if (node == null) return;
            _treeView.SelectedNode = node;
            node.Expand();
            node.EnsureVisible();
        }

        /// <summary>
        ///     Locates a node from its full path as is visible in the shortened string
        /// </summary>
        /// <param name="validatorText">Path of the node, separated by the branch separator</param>
        public TreeNode ValidateText(string validatorText)
        {
            TreeNode foundNode = null;
            var       searchIn = _treeView.Nodes;

            // Example with separator ".": "Root.Child" finds Root among the top nodes, then Child
            // among Root's children. Each level takes the first node whose Tag equals the atom
            // string or whose Text equals it, ignoring case in the current culture.
            var atoms = validatorText.Split(new[] { _branchSeparator }, StringSplitOptions.None);
            foreach (var atom in atoms)
            {
                var  nodeFound = false;
                var  nodeName  = atom;

                for (var i = 0; i < searchIn.Count; i++)
                {
                    var tag = searchIn[i].Tag;
                    if ((tag != null && tag.Equals(nodeName))
                       || searchIn[i].Text.Equals(nodeName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        nodeFound = true;
                        foundNode = searchIn[i];
                        searchIn  = searchIn[i].Nodes;
                        break;
                    }
                }
                // A single atom with no match at its level fails the whole path, even if a deeper
                // node would have matched.
                if (!nodeFound)
                    return null;
            }

            // The node matched by the last atom.
            return foundNode;
        }
        #endregion

        private void OnTreeViewNodeSelect(object sender, EventArgs e)
        {
            processSelectionChange();
        }

        private void processSelectionChange()
        {
            if (_treeView.SelectedNode == null)
                return;

            // The args are built before the leaf check, so the event always carries the node that
            // is selected.
            var args = new ComboBoxTreeSelectEventArgs(_treeView.SelectedNode);
            if (AbsoluteChildrenSelectableOnly)
            {
                if (_treeView.SelectedNode.Nodes.Count == 0)
                {
                    // FullPath joins node texts with the TreeView's PathSeparator, "\\" by
                    // default, so Root > Child becomes "Root\\Child" and then "Root.Child", the
                    // form ValidateText accepts.
                    _text = _treeView.SelectedNode.FullPath.Replace("\\", _branchSeparator);
                    SelectedNodeChanged?.Invoke(this, args);
                }
            }
            else
            {
                _text = _treeView.SelectedNode.FullPath.Replace("\\", _branchSeparator);
                SelectedNodeChanged?.Invoke(this, args);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TreeViewBase
            // 
            this.Name = "TreeViewBase";
            this.Size = new System.Drawing.Size(318, 226);
            this.ResumeLayout(false);

        }

        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(e);
        }

        private void processKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // Enter commits the node that is already highlighted, the same as a
                    // double-click; Escape is caught but does nothing.
                    SelectNode(SelectedNode);
                    break;
                case Keys.Escape:
                    break;
            }

            // Passes the key on to this control's own KeyDown, so handlers attached to the user
            // control see keys pressed in the inner tree.
            OnKeyDown(e);
        }
    }
}
