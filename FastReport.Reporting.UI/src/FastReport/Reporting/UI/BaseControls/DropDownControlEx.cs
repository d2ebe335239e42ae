/*
 * Extends the drop-down control so it opens its drop-down on a left press anywhere in the control
 * except the arrow strip, and can also open it as a hover tooltip. Each instance registers itself
 * as an application-wide message filter. PreFilterMessage decides per message whether the target
 * window is this control or one nested inside it. For such windows it records mouse moves, and
 * turns a left press into a synthetic MouseDown plus an opening while swallowing the original
 * press. Messages for any other window reset the tooltip state. All openings, normal or tooltip,
 * go through doOpenDropDown, which first takes the content out of _selectionResultPanel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    using Control = System.Windows.Forms.Control;

    public class DropDownControlEx : DropDownControl, IMessageFilter
    {

        #region Fields

        /// <summary>
        /// Standard Win32 message ids for mouse movement and left button press.
        /// </summary>
        private const int WM_MOUSEMOVE = 512;
        private const int WM_LBUTTONDOWN = 513;

        

        /// <summary>
        /// Time the tooltip was last opened; DateTime.MinValue means not shown since the last
        /// reset.
        /// </summary>
        private DateTime _lastShowTime = DateTime.MinValue;
        /// <summary>
        /// Start of the current hover wait; DateTime.MinValue means the wait was stopped.
        /// </summary>
        private DateTime _toolTipStartTime = DateTime.MinValue;
        private bool _isToolTipShown = false;
        /// <summary>
        /// Screen coordinates, updated only for mouse moves over this control or its descendants.
        /// </summary>
        private Point _lastMousePosition = new Point();

        #endregion

        #region Constructors

        public DropDownControlEx()
            : base()
        {
            // Each instance hooks the application-wide message loop; Dispose removes the hook, and
            // CloseDropDown removes it until the drop-down has closed.
            Application.AddMessageFilter(this);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Each time focus enters, content implementing ISupportSelectionPanel gets a mouse-down
        /// callback that reopens the drop-down in normal (non-tooltip) mode at the cursor.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            var panel = DropDownContent as ISupportSelectionPanel;
            if (panel != null)
            {
                panel.RegisterMouseDown(() =>
                {
                    onDropDownContentDoubleClick(null, null);
                });
            }
            base.OnEnter(e);
        }

        #endregion

        #region Properties
    
        /// <summary>
        /// Milliseconds since the tooltip opened; while _lastShowTime is DateTime.MinValue this is
        /// a very large number rather than an error.
        /// </summary>
        public double DistanceToShowTime {
            get
            {
                return (DateTime.Now - _lastShowTime).TotalMilliseconds;
            }
        }

        #endregion

        #region OS Overrides

        /// <summary>
        /// Returning true consumes the message so the window under the cursor never receives it;
        /// false lets normal dispatch continue.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // messages that do not belong to this control
            if (!belongsToMe(m.HWnd))
            {
                // Any message for a foreign window, not only mouse input, clears the tooltip flag
                // and show time.
                _isToolTipShown = false;
                _lastShowTime = DateTime.MinValue;
                return false;
            }

            // mouse move
            if (m.Msg == WM_MOUSEMOVE)
            {
                _lastMousePosition = Control.MousePosition;
            }

            // left button down
            else if (m.Msg == WM_LBUTTONDOWN)
            {
                // Cursor.Position is in screen coordinates, which OnMouseDownClick expects.
                OnMouseDownClick(Cursor.Position);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The filter is dropped while the drop-down closes, so presses are not intercepted in that
        /// phase; OnDropContainerClosed registers it again.
        /// </summary>
        protected override void CloseDropDown()
        {
            Application.RemoveMessageFilter(this);
            base.CloseDropDown();
        }

        /// <summary>
        /// Detaches the content's KeyDown handler and panel callback so content that outlives this
        /// control stops calling into it, then unhooks the message filter.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (DropDownContent != null)
            {
                DropDownContent.KeyDown -= new KeyEventHandler(this.dropDownContent_KeyDown);
                var panel = DropDownContent as ISupportSelectionPanel;
                if (panel != null)
                {
                    panel.UnregisterMouseDown();
                }
            }
            Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Opens through OnOpenDropDown, so the content is detached from _selectionResultPanel
        /// first.
        /// </summary>
        private void onDropDownContentDoubleClick(object sender, EventArgs e)
        {
            OnOpenDropDown(Cursor.Position, false);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Walks from the window's managed control up the parent chain; true when it reaches a
        /// control with this handle. For a TextBox placed inside this control, its Parent matches
        /// and the result is true. Unmanaged windows, disposed controls and any exception count as
        /// foreign.
        /// </summary>
        private bool belongsToMe(IntPtr hWnd)
        {
            try
            {
                var mycontrol = Control.FromHandle(hWnd);
                if (mycontrol == null || mycontrol.IsDisposed) return false;

                for (Control c = mycontrol; c != null; c = c.Parent)
                {
                    if (c.IsDisposed)
                    {
                        return false;
                    }
                    if (c.Handle == this.Handle) {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Depth-first, parent before children: A holding B, which holds C, yields A, B, C.
        /// </summary>
        private void recGetChildControls(Control parent, ref List<Control> allControls)
        {
            allControls.Add(parent);
            foreach (Control child in parent.Controls)
            {
                recGetChildControls(child, ref allControls);
            }
        }

        /// <summary>
        /// Raises MouseDown with client coordinates, one left click and zero wheel delta before
        /// deciding whether to open.
        /// </summary>
        private void OnMouseDownClick(Point point)
        {
            Point client = PointToClient(point);
            MouseEventArgs eventArgs =
               new MouseEventArgs(
                  System.Windows.Forms.MouseButtons.Left, 1, client.X, client.Y, 0
               );
            base.OnMouseDown(eventArgs);

            var rect = RectangleToScreen(ClientRectangle);
            // The arrow is left out of the click area, e.g. a 120 px wide control opens only for
            // clicks in its first 102 px.
            rect.Width -= ArrowWidth;
            if (rect.Contains(point))
            {
                doOpenDropDown(Control.MousePosition, false);
            }
        }

        /// <summary>
        /// Routed through the virtual doOpenDropDown so subclasses can intercept both normal and
        /// tooltip openings.
        /// </summary>
        protected override void OnOpenDropDown(Point mousePosition, bool openAsToolTip = false)
        {
            doOpenDropDown(mousePosition, openAsToolTip);
        }

        protected virtual void doOpenDropDown(Point mousePosition, bool openForToolTip = false)
        {
            // The Contains check makes the removal a no-op once the content has left the panel.
            if (_selectionResultPanel.Controls.Contains(DropDownContent))
                _selectionResultPanel.Controls.Remove(DropDownContent);

            base.OnOpenDropDown(mousePosition, openForToolTip);
        }

        protected override void OnDropContainerClosed()
        {
            base.OnDropContainerClosed();
            // Hooked again (once), so that the next press on the control opens the drop-down.
            Application.RemoveMessageFilter(this);
            Application.AddMessageFilter(this);
        }
        
        /// <summary>
        /// Raises the <see cref="System.Windows.Forms.Control.MouseHover"/> event.
        /// </summary>
        /// <param name="e">An <see cref="System.EventArgs"/> containing the event data.</param>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
         }

         /// <summary>
         /// With the tooltip shown, the target is the drop container widened by 60 px on every
         /// side; otherwise it is the control minus the arrow strip, and a 250 ms wait starts
         /// before showing.
         /// </summary>
         private void doMouseHover()
         {
            Trace.WriteLine("doMouseHover");
            var mousePos = Control.MousePosition;

            var targetRectangle = RectangleToScreen(ClientRectangle);
            targetRectangle.Width -= ArrowWidth;
            if (_isToolTipShown)
            {
                Trace.WriteLine("doMouseHover: tooltip visible");

                // recalculate safety zone
                if (DropContainer == null || !DropContainer.IsDisposed)
                {
                    Trace.WriteLine("doMouseHover: tooltip visible, container closed -> nothing to do");
                    _isToolTipShown = false;
                    return;
                }

                // A container at (100, 200) of 300×150 gives a zone from (40, 140) of 420×270.
                var safetyUpperLeftPoint = new Point(DropContainer.Location.X - 60, DropContainer.Location.Y - 60);
                var dropContainerSafetySize = new Size(
                    DropContainer.Size.Width + 120,
                    DropContainer.Height + 120);
                targetRectangle = new Rectangle(safetyUpperLeftPoint, dropContainerSafetySize);
                if (targetRectangle.Contains(mousePos))
                {
                    Trace.WriteLine("doMouseHover: tooltip visible, mouse within safety zone -> do nothing, just reset tooltip timer");
                    _toolTipStartTime = DateTime.MinValue;
                }
                else
                {
                    Trace.WriteLine("doMouseHover: tooltip visible, mouse out of safety zone -> hide");
                    _isToolTipShown = false;
                    _lastShowTime = DateTime.MinValue;
                    CloseDropDown();
                }
            }
            else
            {
                Trace.WriteLine("doMouseHover: tooltip invisible");
                int timeout = 250;
                if (targetRectangle.Contains(mousePos))
                {
                    Trace.WriteLine("doMouseHover: tooltip invisible, mouse within target zone");
                    // Already shown since the last reset, so no new wait starts until the mouse
                    // leaves the target.
                    if (_lastShowTime != DateTime.MinValue)
                    {
                        Trace.WriteLine("doMouseHover: tooltip invisible, mouse within target zone, already displayed -> do nothing");
                        return;
                    }

                    Trace.WriteLine("doMouseHover: tooltip invisible, mouse within target zone, not yet displayed -> start timer");
                    // Every hover overwrites the start time, which lets earlier waits see they
                    // were superseded.
                    _toolTipStartTime = DateTime.Now;
                    // Runs on a thread-pool task; only the UI work is marshalled back through
                    // Invoke.
                    var waitAction = new Action(() =>
                    {
                        System.Threading.Thread.Sleep(timeout);
                        Trace.WriteLine("doMouseHover: tooltip invisible, mouse within target zone, not yet displayed, timer expired");
                        if (_toolTipStartTime == DateTime.MinValue)
                        {
                            Trace.WriteLine("doMouseHover: tooltip invisible, mouse within target zone, not yet displayed, timer expired but was stopped -> do nothing");
                            return;
                        }
                        // Start at t=0 and rehover at t=100: the first task wakes at 250, sees 150
                        // ms and quits; the second wakes at 350, sees 250 ms and continues.
                        if ((DateTime.Now - _toolTipStartTime).TotalMilliseconds < timeout)
                        {
                            Trace.WriteLine("doMouseHover: tooltip invisible, mouse within target zone, not yet displayed, timer expired but was retriggered -> do nothing");
                            return;
                        }

                        var act = new Action(() =>
                        {
                            // Rechecked on the UI thread against the rectangle captured when the
                            // hover began.
                            if (!targetRectangle.Contains(Control.MousePosition))
                            {
                                Trace.WriteLine("doMouseHover: tooltip invisible, mouse within target zone, not yet displayed, timer expired, last region check failed -> do nothing");
                                _toolTipStartTime = DateTime.MinValue;
                                return;
                            }

                            ShowToolTip(Control.MousePosition);
                        });
                        Invoke(act);
                    });

                    var waitTask = new Task(waitAction);
                    waitTask.Start();
                }
                else
                {
                    // Leaving the target clears both times, so the next entry starts a fresh wait.
                    _toolTipStartTime = DateTime.MinValue;
                    _lastShowTime = DateTime.MinValue;
                }
            }
        }

        public void ShowToolTip(Point mousePosition)
        {
            Trace.WriteLine("onShowToolTip");
            // Serialises callers so the shown flag is checked and set as one step.
            lock (this)
            {
                if (_isToolTipShown)
                {
                    Trace.WriteLine("onShowToolTip: visible -> nothing to do");
                    return;
                }

                Trace.WriteLine("onShowToolTip: not visible -> show");
                // Stamped before opening, so DistanceToShowTime counts from the start of the
                // opening.
                _lastShowTime = DateTime.Now;
                doOpenDropDown(mousePosition, true);
                // Relies on the base opening having set both DropDownContent and DropContainer.
                DropDownContent.Focus();
                DropContainer.Activate();

                Trace.WriteLine("onShowToolTip: VISIBLE");
                _isToolTipShown = true;
            }
        }

        /// <summary>
        /// Timer tick handler that closes the drop-down, removing the message filter as
        /// CloseDropDown does.
        /// </summary>
        private void onToolTipStopTimerTick(object sender, EventArgs e)
        {
            CloseDropDown();
        }

        #endregion

        // Helper function to get the handle of the active window.
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetForegroundWindow();
      
    }
}
