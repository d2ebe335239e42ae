/*
 * Applies a theme's appearance to a given DockPanel in one call.
 */
namespace WeifenLuo.WinFormsUI.Docking {

	public interface ITheme {
		void Apply(DockPanel dockPanel);
	}

}
