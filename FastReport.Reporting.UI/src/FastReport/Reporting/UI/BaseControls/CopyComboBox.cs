/*
 * A combo box with a ReadOnly switch: while it is set, left-button presses and double-clicks and
 * two keyboard messages are withheld from default window processing, so the box cannot be operated
 * by mouse or those keys, while every other message still passes through.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    public class CopyComboBox : ComboBox
    {
        private bool _readOnly = false;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            get { return this._readOnly; }
            set { this._readOnly = value; }
        }

        /// <summary>
        /// When ReadOnly is false, every message goes to the base unchanged.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            var message = (Control.WindowsMessage.WM)m.Msg;

            if (this.ReadOnly)
            {
                if (message != Control.WindowsMessage.WM.LBUTTONDOWN
                    && message != Control.WindowsMessage.WM.LBUTTONDBLCLK
                    && message != Control.WindowsMessage.WM.KEYUP
                    && message != Control.WindowsMessage.WM.KEYFIRST)
                {
                    base.DefWndProc(ref m);
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }

        }
    }
}
