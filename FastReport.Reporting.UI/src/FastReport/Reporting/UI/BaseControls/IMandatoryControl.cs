/*
 * Describes a control that may be required. It reports whether its condition is met, holds a
 * message and an ErrorProvider, and lists dependent controls.
 */
using System.Windows.Forms;
using System.Collections.Generic;


namespace FastReport.Reporting.UI.BaseControls
{
  public interface IMandatoryControl
  {
    bool canContinue { get; set; }
    bool canSave { get; set; }
    List<IMandatoryControl> DependentMandatoryControls { get; set; }
    ErrorProvider ErrorProvider { get; set; }
    bool isMandatory { get; set; }
    bool isMandatoryConditionFulfilled();
    string MandatoryText { get; set; }
  }
}
