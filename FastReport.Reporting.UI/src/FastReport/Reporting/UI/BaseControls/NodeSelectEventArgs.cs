/*
 * Declares a node-selection handler that gets no sender and no arguments.
 */
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
  public delegate void NodeSelectEventHandler();
}
