/*
 * Declares a two-value enumeration of tree view names, numbered from zero.
 */
namespace Aga.Controls.Extensions
{
	public enum ViewNameTreeViewEnum
	{
		Vertaktung,
		VertaktungVergleich,
	}
}
