/*
 * A TableLayoutPanel that switches on double buffering and full painting inside WM_PAINT in its
 * constructor, to cut flicker when it redraws.
 */
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls.TableLayout
{
    public class TableLayoutPanelDoubleBuffered : TableLayoutPanel
    {
        public TableLayoutPanelDoubleBuffered()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
