/*
 * Downloads a URI's content as a string by blocking on HttpClient, logging the address and the
 * exception to Trace before rethrowing on failure.
 */
using System;
using System.Diagnostics;
using System.Net.Http;

namespace FastReport.Reporting.Base
{
    public static class WebDownload
    {
        public static string DownloadString(Uri address)
        {
            string data = string.Empty;
            try
            {
                using (var client = new HttpClient())
                {
                    // Blocking on Result makes network failures surface wrapped in an
                    // AggregateException.
                    data = client.GetStringAsync(address).Result;
                }
                return data;
            }
            catch (Exception e)
            {
                Trace.WriteLine($"{address}{e}");
                throw e;
            }
        }
    }
}
