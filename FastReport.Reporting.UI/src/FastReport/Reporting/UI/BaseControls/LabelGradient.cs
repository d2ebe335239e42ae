/*
 * Paints the label's background as a horizontal gradient from BackColor to GradientColorTwo, then
 * draws a 3D border over it; each property setter invalidates the control so the next paint uses
 * the new value.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    /// <summary>
    /// Label on a background that runs from BackColor (left) to GradientColorTwo (right), framed by
    /// a 3D border.
    /// </summary>
    public class LabelGradient : Label
    {
        private Color _gradientColorTwo = Color.White;
        private Border3DStyle _borderStyle = Border3DStyle.Flat;

        public Color GradientColorTwo
        {
            get { return _gradientColorTwo; }
            set
            {
                _gradientColorTwo = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hides Label.BorderStyle rather than overriding it, so code holding this control as a
        /// plain Label sets the base property, which this painting ignores.
        /// </summary>
        public new Border3DStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // LinearGradientBrush throws on an empty rectangle, so a zero-sized label paints
            // nothing, not even its border.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            using (var brush = new LinearGradientBrush(ClientRectangle, BackColor, GradientColorTwo, LinearGradientMode.Horizontal))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            // Drawn after the fill so the border stays on top of the gradient.
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, BorderStyle);
        }
    }
}
