using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    /// <summary>
    /// Combo box that, while ReadOnly, drops left clicks and key messages before default processing
    /// so the user cannot change the selection.
    /// </summary>
    public class CopyComboBox : ComboBox
    {
        private bool _readOnly = false;

        /// <summary>
        /// Kept out of designer-generated code, so ReadOnly must be set at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReadOnly
        {
            get { return this._readOnly; }
            set { this._readOnly = value; }
        }

        protected override void DefWndProc(ref Message m)
        {
            var hexVal = (Control.WindowsMessage.WM)m.Msg;

            if (this.ReadOnly)
            {
                // Only these four messages are dropped; all others, including painting, pass
                // through.
                if (hexVal != Control.WindowsMessage.WM.LBUTTONDOWN
                    && hexVal != Control.WindowsMessage.WM.LBUTTONDBLCLK
                    && hexVal != Control.WindowsMessage.WM.KEYUP
                    && hexVal != Control.WindowsMessage.WM.KEYFIRST)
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
