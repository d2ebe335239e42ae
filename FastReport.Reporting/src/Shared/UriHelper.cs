/*
 * Builds request URIs from a root and a parameter collection. Each parameter with current key
 * values becomes a query entry holding its comma-joined key string. The second overload also adds
 * a format entry and either sends the file name as a query entry or appends it to the root.
 */
using System;
using System.Linq;
using System.Web;

namespace FastReport.Reporting.Shared
{
    public static class UriHelper
    {
        public static Uri Build(string root, ParameterCollection parameters)
        {
            System.Collections.Specialized.NameValueCollection query = HttpUtility.ParseQueryString(string.Empty);

            // Parameters without current keys are left out of the query entirely.
            foreach (var p in parameters.Where(p => p.CurrentKeyValues.Any()))
            {
                query[p.Key] = p.CurrentKeyValues.GetKeyString();
            }
            var b = new UriBuilder(root) { Query = query.ToString() };
            return b.Uri;
        }

        public static Uri Build(string root, string fileName, string format, ParameterCollection parameters, bool appendFileName = true)
        {
            System.Collections.Specialized.NameValueCollection query = HttpUtility.ParseQueryString(string.Empty);

            foreach (var p in parameters.Where(p => p.CurrentKeyValues.Any()))
            {
                query[p.Key] = p.CurrentKeyValues.GetKeyString();
            }
            if (appendFileName == true)
            {
                query["filename"] = fileName;
            }
            else
            {
                root += fileName;
            }
            query["format"] = format;
            var b = new UriBuilder(root) { Query = query.ToString() };
            return b.Uri;
        }

         
    }
}
