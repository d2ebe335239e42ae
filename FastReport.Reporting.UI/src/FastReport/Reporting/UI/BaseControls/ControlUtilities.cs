using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    using IntPtr = System.IntPtr;
    using Control = System.Windows.Forms.Control;

    /// <summary>
    /// Helper for Properties at runtime. Extendet for Drawing-Properties.
    /// </summary>
    public static class ControlUtilities
    {
        private const int WM_SETREDRAW = 0x0b;

        /// <summary>
        /// Stops the window from redrawing until Resume is called; calls should be paired.
        /// </summary>
        public static void Suspend(this Control control)
        {
            // Reading Handle creates the window if needed.
            if (control.Handle == IntPtr.Zero) return;
            Message msgSuspendUpdate = Message.Create(control.Handle, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);

            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgSuspendUpdate);
        }

        public static void Resume(this Control control)
        {
            if (control.Handle == IntPtr.Zero) return;
            // Hiding and reshowing around the redraw switch forces a complete repaint of the
            // control and its children.
            control.Visible = false;
            IntPtr wparam = new IntPtr(1);
            Message msgResumeUpdate = Message.Create(control.Handle, WM_SETREDRAW, wparam, IntPtr.Zero);

            NativeWindow window = NativeWindow.FromHandle(control.Handle);
            window.DefWndProc(ref msgResumeUpdate);
            control.Invalidate();
            control.Visible = true;
        }

        /// <summary>
        /// Поновому Double Buffered!
        /// </summary>
        public static void SetDoubleBuffered(this Control c)
        {
            // Double buffering is skipped in remote desktop sessions.
            if (SystemInformation.TerminalServerSession)
                return;

            ControlUtilities.SetControlStyle(c,
                ControlStyles.ContainerControl
                | ControlStyles.ResizeRedraw
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer
                , true);

            // DoubleBuffered is protected on Control, so it is set through reflection.
            PropertyInfo aProp =
                  typeof(Control).GetProperty("DoubleBuffered",
                    BindingFlags.NonPublic | BindingFlags.Instance);

            aProp.SetValue(c, true, null);
        }

        /// <summary>
        /// Disable or enable focusability of the current control
        /// </summary>
        /// <param name="c">Current control</param>
        /// <param name="isEnabled">Is focusability enabled?</param>
        public static void EnableFocus(this Control c, bool isEnabled)
        {
            ControlUtilities.SetControlStyle(c, ControlStyles.Selectable, isEnabled);
        }

        /// <summary>
        /// Removes the child controls and disposes them, so that their window handles are released.
        /// </summary>
        public static void ClearAndDispose(this Control.ControlCollection controls)
        {
            foreach (Control child in controls.Cast<Control>().ToList())
                child.Dispose();
            controls.Clear();
        }

        /// <summary>
        /// Set styles for current control
        /// </summary>
        /// <param name="c">Contol</param>
        /// <param name="styles">Selectable etc</param>
        /// <param name="isEnabled">Is this style enabled?</param>
        private static void SetControlStyle(Control c, ControlStyles styles, bool isEnabled)
        {
            // SetStyle is protected on Control, so it is called through reflection; it throws if
            // the method cannot be found.
            MethodInfo method = typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
            method.Invoke(c, new object[] { styles, isEnabled });
        }
    }
}
