/*
 * Registers an action for mouse-down; unregistering takes no argument.
 */
using System;

namespace FastReport.Reporting.UI.BaseControls
{
  public interface ISupportSelectionPanel
  {
    void RegisterMouseDown(Action a);
    void UnregisterMouseDown();
  }
}
