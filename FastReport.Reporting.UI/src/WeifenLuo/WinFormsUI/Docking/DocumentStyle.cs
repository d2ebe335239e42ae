/*
 * Names four document styles with explicit values from 0 to 3.
 */
namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DocumentStyle
    {
        DockingMdi = 0,
        DockingWindow = 1,
        DockingSdi = 2,
        SystemMdi = 3,
    }
}
