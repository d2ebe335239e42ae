/*
 * Mutable struct that groups the state of one in-place edit: the node being edited, the editor
 * control, the node control that owns it, its bounds and the draw context.
 */
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;
using System.Drawing;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// As a struct it is copied on assignment, so setting a member on a copy leaves the original
    /// unchanged.
    /// </summary>
    public struct EditorContext
    {
        private TreeNodeAdv _currentNode;
        private Control _editor;
        private NodeControl _owner;
        private Rectangle _bounds;
        private DrawContext _drawContext;
        public TreeNodeAdv CurrentNode
        {
            get { return _currentNode; }
            set { _currentNode = value; }
        }
        public Control Editor
        {
            get { return _editor; }
            set { _editor = value; }
        }
        public NodeControl Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }
        public Rectangle Bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }
        public DrawContext DrawContext
        {
            get { return _drawContext; }
            set { _drawContext = value; }
        }
    }
}
