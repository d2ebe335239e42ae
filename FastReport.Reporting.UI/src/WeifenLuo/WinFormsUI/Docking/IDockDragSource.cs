/*
 * Adds a drag sequence to IDragSource. BeginDrag takes the mouse point and returns a rectangle,
 * and EndDrag ends the drag. In between, the source checks dock states and targets, then floats at
 * given bounds or docks to a pane or panel.
 */
using System.Windows.Forms;
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    interface IDockDragSource : IDragSource
    {
        Rectangle BeginDrag(Point ptMouse);
        void EndDrag();

        bool IsDockStateValid(DockState dockState);
        bool CanDockTo(DockPane pane);

        void FloatAt(Rectangle floatWindowBounds);
        void DockTo(DockPane pane, DockStyle dockStyle, int contentIndex);
        void DockTo(DockPanel panel, DockStyle dockStyle);
    }
}
