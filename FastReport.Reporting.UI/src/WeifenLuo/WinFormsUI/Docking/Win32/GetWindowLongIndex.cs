/*
 * Win32 GetWindowLong indexes: GWL_STYLE is -16, GWL_EXSTYLE is -20.
 */
namespace WeifenLuo.WinFormsUI.Docking.Win32 {
	internal enum GetWindowLongIndex {
		GWL_STYLE = -16,
		GWL_EXSTYLE = -20,
	}
}
