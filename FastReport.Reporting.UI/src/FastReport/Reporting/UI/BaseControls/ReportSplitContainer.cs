/*
 * A split container subclass that adds no behaviour of its own.
 */
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    public class ReportSplitContainer : SplitContainer
    {
        public ReportSplitContainer()
        {
        }
    }
}
