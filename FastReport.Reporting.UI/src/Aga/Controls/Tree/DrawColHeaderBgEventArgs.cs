/*
 * Carries what a handler needs to paint one column header's background: the graphics surface, the
 * header bounds, whether the header is pressed or hot, and a Handled flag the handler can set.
 */
using System;
using System.Drawing;

namespace Aga.Controls.Tree
{
    public class DrawColHeaderBgEventArgs : EventArgs
    {
        /// <summary>
        /// Starts false and is the only value a handler can change after construction.
        /// </summary>
        private bool handled = false;
        private Graphics graphics = null;
        private Rectangle bounds = Rectangle.Empty;
        private bool pressed = false;
        private bool hot = false;

        public DrawColHeaderBgEventArgs(Graphics g, Rectangle bounds, bool pressed, bool hot)
        {
            graphics = g;
            this.bounds = bounds;
            this.pressed = pressed;
            this.hot = hot;
        }

        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }

        public Graphics Graphics
        {
            get { return graphics; }
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }

        public bool Pressed
        {
            get { return pressed; }
        }

        public bool Hot
        {
            get { return hot; }
        }
    }
}
