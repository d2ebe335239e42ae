/*
 * A combo box that carries a numbered leading place and marks it with a coloured frame. Changing
 * LeadingPlace raises OnLeadingPlaceChanged and repaints. After every WM_PAINT the base handles, a
 * border is drawn over the control when the place is above zero, with its colour picked by
 * GetLeadingColor. Choosing the first item clears the place back to zero.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    public class LeadingComboBox : ComboBox
    {
        public event System.EventHandler OnLeadingPlaceChanged;
        public void OnOnLeadingPlaceChanged(System.EventArgs e)
        {
            if (OnLeadingPlaceChanged != null)
                OnLeadingPlaceChanged(this, e);
        }

        /// <summary>
        /// The base runs first, so SelectedIndexChanged subscribers see the change before the place
        /// is cleared; selecting index 0 resets the place even when no controller is attached.
        /// </summary>
        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (this.SelectedIndex == 0)
            {
                LeadingPlace = 0;
            }
        }

        Color _borderColor = Color.Black;
        [Category("Appearance")]
        public Color BorderColor
        {
            get { return this._borderColor; }
            set
            {
                this._borderColor = value;
                Invalidate();
            }
        }

        ButtonBorderStyle _borderStyle = ButtonBorderStyle.Solid;
        [Category("Appearance")]
        public ButtonBorderStyle BorderStyle
        {
            get { return this._borderStyle; }
            set
            {
                this._borderStyle = value;
                Invalidate();
            }
        }

        static int WM_PAINT = 0x000F;

        private int _leadingPlace = 0;
        [Category("Appearance")]
        [Description("Start-Platzierung der ComboBox; Default=0")]
        public int LeadingPlace
        {
            get { return this._leadingPlace; }
            // The event and the repaint happen on every assignment, even when the value is
            // unchanged.
            set
            {
                this._leadingPlace = value;
                this.OnOnLeadingPlaceChanged(System.EventArgs.Empty);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Places 1 to 5 map to fixed colours, e.g. 3 gives ForestGreen; any other value, such as
        /// 6, falls back to BorderColor.
        /// </summary>
        private Color GetLeadingColor()
        {
            Color leadingColor = BorderColor;
            switch (LeadingPlace)
            {
                case 1:
                    leadingColor = Color.OrangeRed;
                    break;
                case 2:
                    leadingColor = Color.Orange;
                    break;
                case 3:
                    leadingColor = Color.ForestGreen;
                    break;
                case 4:
                    leadingColor = Color.MidnightBlue;
                    break;
                case 5:
                    leadingColor = Color.Gray;
                    break;
            }
            return leadingColor;
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            // The border is drawn on top of what the base just painted, through a Graphics for the
            // window handle over the full Width by Height, and only while a place is set.
            if (m.Msg == WM_PAINT && LeadingPlace > 0)
            {
                // The Graphics from FromHwnd is disposed at the end of this block.
                using System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(this.Handle);
                System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
                System.Windows.Forms.ControlPaint.DrawBorder(g, r, GetLeadingColor(), _borderStyle);
            }
        }

    }
}
