/*
 * Declares testing a string for a match and replacing matches in it.
 */
namespace FastReport.Reporting.Shared.Base {
    public interface IStringSearch {
        string Replace(string testValue, string replaceWith);
        bool Search(string testValue);
    }
}
