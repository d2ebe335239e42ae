namespace Aga.Controls.Tree
{
	/// <summary>
	/// Used to query additional header layout information.
	/// </summary>
	internal interface IHeaderLayout
	{
		/// <summary>
		/// Gets or sets the preferred header height in pixels.
		/// </summary>
		int PreferredHeaderHeight { get; set; }

		/// <summary>
		/// Clear any caches associated with this instance.
		/// </summary>
		void ClearCache();
	}
}
