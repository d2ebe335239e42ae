/*
 * Holds a single constant, the minimum pane size of 24.
 */
namespace WeifenLuo.WinFormsUI.Docking
{
    static class MeasurePane
    {
        public const int MinSize = 24;
    }
}
