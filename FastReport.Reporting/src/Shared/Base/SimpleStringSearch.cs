/*
 * Holds one search string and a case flag, and implements IStringSearch by passing the tested text
 * and the stored string to StringExtension helpers, with a current-culture comparison chosen from
 * the flag.
 */
using FastReport.Reporting.Base;

namespace FastReport.Reporting.Shared.Base
{
	public class SimpleStringSearch : IStringSearch
	{
		#region Private Fields

		private string _searchValue;
		/// <summary>
		/// The one-argument constructor also passes false, so case is ignored unless it is
		/// requested.
		/// </summary>
		private bool _caseSensitive = false;

		#endregion Private Fields

		#region Public Constructors

		public SimpleStringSearch(string searchValue, bool caseSensitive)
		{
			_searchValue = searchValue;
			_caseSensitive = caseSensitive;
		}

		public SimpleStringSearch(string searchValue) : this(searchValue, false)
		{
		}

		#endregion Public Constructors

		#region Public Methods

		public bool Search(string testValue)
		{
			if (_caseSensitive)
				return StringExtension.Contains(testValue, _searchValue, System.StringComparison.CurrentCulture);
			else
				return StringExtension.Contains(testValue, _searchValue, System.StringComparison.CurrentCultureIgnoreCase);
		}

		public string Replace(string testValue, string replaceWith)
		{
			// The comparison is chosen the same way as in Search, so on one instance matching and
			// replacing treat case alike.
			if (_caseSensitive)
				return StringExtension.Replace(testValue, _searchValue, replaceWith, System.StringComparison.CurrentCulture);
			else
				return StringExtension.Replace(testValue, _searchValue, replaceWith, System.StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion Public Methods
	}
}
