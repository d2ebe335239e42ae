/*
 * Input state for a pressed column header: dragging it far enough starts column reordering, and
 * releasing it reports a column click.
 */
using System.Windows.Forms;
using System.Drawing;

namespace Aga.Controls.Tree
{
    internal class ClickColumnState : ColumnState
    {
        private Point _location;

        public ClickColumnState(TreeViewAdv tree, TreeColumn column, Point location)
            : base(tree, column)
        {
            _location = location;
        }

        public override void KeyDown(KeyEventArgs args)
        {
        }

        public override void MouseDown(TreeNodeAdvMouseEventArgs args)
        {
        }

        public override bool MouseMove(MouseEventArgs args)
        {
            // Moving more than 4 units from the press point starts reordering only if the tree
            // allows it; otherwise this state stays, and a later release still counts as a click.
            if (TreeViewAdv.Dist(_location, args.Location) > 4 &&
                Tree.AllowColumnReorder)
            {
                Tree.Input = new ReorderColumnState(Tree, Column, args.Location);
                Tree.UpdateView();
            }
            return true;
        }

        public override void MouseUp(TreeNodeAdvMouseEventArgs args)
        {
            Tree.ChangeInput();
            Tree.UpdateView();
            Tree.OnColumnClicked(Column);
        }
    }
}
