/*
 * Names the four sides that dock content can align to.
 */
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DockAlignment
    {
        Left,
        Right,
        Top,
        Bottom,
    }
}
