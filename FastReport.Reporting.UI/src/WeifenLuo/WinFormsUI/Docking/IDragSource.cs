/*
 * Gives each drag source the control being dragged.
 */
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    interface IDragSource
    {
        Control DragControl { get; }
    }
}
