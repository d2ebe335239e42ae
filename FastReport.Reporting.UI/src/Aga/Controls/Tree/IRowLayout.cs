using System.Drawing;

namespace Aga.Controls.Tree
{
	/// <summary>
	/// Used to query additional row layout information.
	/// </summary>
	internal interface IRowLayout
	{
		/// <summary>
		/// Gets the bounds of a given row.
		/// </summary>
		/// <param name="rowNo">The row number</param>
		/// <returns>The row bounds as a rectangle</returns>
		Rectangle GetRowBounds(int rowNo);

		/// <summary>Returns the row at the given point.</summary>
		/// <param name="point">the point to query</param>
		/// <returns>the row number at the requested point</returns>
		int GetRowAt(Point point);

		/// <summary>
		/// Gets the first row for the given last page row.
		/// </summary>
		int GetFirstRow(int lastPageRow);

		/// <summary>
		/// Gets or sets the preferred height of a row.
		/// </summary>
		int PreferredRowHeight { get; set; }

		/// <summary>
		/// Gets the number of rows that can be displayed on a page.
		/// </summary>
		int VisiblePageRowCount { get; }

		/// <summary>
		/// Gets the current page size.
		/// </summary>
		int CurrentPageSize { get; }

		/// <summary>
		/// Clear any caches associated with this instance.
		/// </summary>
		void ClearCache();
	}
}
