/*
 * The only member, VisualStudio2005, equals 1, so a default value of 0 matches no named member.
 */
namespace WeifenLuo.WinFormsUI.Docking.Skins {

	public enum Style {
		VisualStudio2005 = 1
	}

}
