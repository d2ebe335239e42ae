/*
 * Exposes four colors a control uses: selected text, pressed, lost focus, and mouse hover.
 */
using System.Drawing;

namespace FastReport.Reporting.UI.BaseControls
{
  public interface ISupportColorProvider
  {
    Color ControlSelectedForeColor { get; set; }
    Color ControlPressedColor { get; set; }
    Color ControlLostFocusColor { get; set; }
    Color ControlMouseHoverColor { get; set; }
  }
}
