namespace FastReport.Reporting.UI.BaseControls
{
    /// <summary>
    /// A menu button; like EnabledButton it stays enabled when a panel is made read-only.
    /// </summary>
    public class MenuButton : BaseButton
    {
    }
}
