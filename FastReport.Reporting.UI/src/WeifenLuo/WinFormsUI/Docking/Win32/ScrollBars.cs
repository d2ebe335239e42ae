/*
 * Win32 scroll bar codes as uint: horizontal 0, vertical 1, control 2, both 3.
 */
namespace WeifenLuo.WinFormsUI.Docking.Win32 {
	internal enum ScrollBars : uint {
		SB_HORZ = 0,
		SB_VERT = 1,
		SB_CTL = 2,
		SB_BOTH = 3
	}
}
