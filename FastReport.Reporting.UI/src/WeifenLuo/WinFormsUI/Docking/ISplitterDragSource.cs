/*
 * Drives a splitter drag: BeginDrag gets its rectangle, MoveSplitter shifts it by an offset, and
 * EndDrag finishes it.
 */
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    interface ISplitterDragSource : IDragSource
    {
        void BeginDrag(Rectangle rectSplitter);
        void EndDrag();

        bool IsVertical { get; }
        Rectangle DragLimitBounds { get; }

        void MoveSplitter(int offset);
    }
}
