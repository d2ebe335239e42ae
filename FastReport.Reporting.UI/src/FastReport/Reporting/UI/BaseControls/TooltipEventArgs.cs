using System;

namespace FastReport.Reporting.UI.BaseControls
{
    using Control = System.Windows.Forms.Control;

    /// <summary>
    /// The control under the mouse and its tooltip text (empty when the mouse left it).
    /// </summary>
    public class TooltipEventArgs : EventArgs
    {
        public TooltipEventArgs(Control control, string text)
        {
            Control = control;
            Text = text;
        }

        public Control Control { get; private set; }
        public string Text { get; private set; }
    }
}
