/*
 * Two controls tuned to cut flicker. LabelEx paints itself with double buffering and draws a black
 * size grip over its area after the normal label painting. TreeViewEx turns on the native tree
 * view's double-buffer extended style each time its window handle is created.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    public class LabelEx:Label
    {
        public LabelEx()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The grip is drawn in a rectangle from (1, 0) with the control's full width and
            // height.
            ControlPaint.DrawSizeGrip(e.Graphics, System.Drawing.Color.Black, 1, 0, Size.Width, Size.Height);
        }
    }
    public class TreeViewEx: TreeView
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        protected override void OnHandleCreated(EventArgs e)
        {
            // wParam is the mask and lParam the value, so only the double-buffer bit changes.
            // Because this runs in OnHandleCreated, a handle that is created again gets the style
            // again.
            SendMessage(Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }
        private const int TVM_SETEXTENDEDSTYLE = 0x1100 + 44, TVS_EX_DOUBLEBUFFER = 0x0004;
    }
    
}
