namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Defines members that must be implemented by dockable forms.
    /// </summary>
    public interface IDockContent
    {
        /// <summary>
        /// Handler object that carries this form's docking behaviour for the dock panel.
        /// </summary>
        DockContentHandler DockHandler { get; }
        void OnActivated(System.EventArgs e);
        void OnDeactivate(System.EventArgs e);
    }
}
