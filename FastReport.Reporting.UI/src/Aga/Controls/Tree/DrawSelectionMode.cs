/*
 * Enumerates selection drawing modes, with None as the zero default.
 */
namespace Aga.Controls.Tree
{
	public enum DrawSelectionMode
	{
		None,
		Active,
		Inactive,
		FullRowSelect
	}
}
