namespace FastReport.Reporting.UI.BaseControls
{
    /// <summary>
    /// A button that keeps its Enabled state when a panel is made read-only (see UserControlBase).
    /// </summary>
    public class EnabledButton : BaseButton
    {
    }
}
