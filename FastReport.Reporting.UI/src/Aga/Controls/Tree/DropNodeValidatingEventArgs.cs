/*
 * Event data for checking a drop target: the point is fixed at construction, while a handler may
 * replace the node.
 */
using System;
using System.Drawing;

namespace Aga.Controls.Tree
{
    public class DropNodeValidatingEventArgs : EventArgs
    {
        private Point _point;
        private TreeNodeAdv _node;

        public DropNodeValidatingEventArgs(Point point, TreeNodeAdv node)
        {
            _point = point;
            _node = node;
        }

        public Point Point
        {
            get { return _point; }
        }

        public TreeNodeAdv Node
        {
            get { return _node; }
            set { _node = value; }
        }
    }
}
