/*
 * Places the document tab strip at the top or the bottom.
 */
namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DocumentTabStripLocation
    {
        Top,
        Bottom
    }
}
