using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using FastReport.Reporting.Base;

namespace FastReport.Reporting.Shared.Base
{
    /// <summary>
    /// Diese Klasse enthält die Logik zum Suchen in Texten.
    /// </summary>
    public class StringSearch : IStringSearch
    {
        private Regex exp;
        private List<string> _keywordList = new List<string>();

        /// <summary>
        /// Such-Logik
        /// </summary>
        /// <example>
        /// SearchText="Hallo" Welt Name:Wert 
        /// ergibt : Hallo AND Welt AND Name Wert
        /// Wilhelm erwischte den Hasen.*Ehefrauen mußten sich zurückziehen ergibt: Wilhelm erwischte den Hasen AND Ehefrauen mußten sich zurückziehen
        /// </example>
        public StringSearch(string searchValue)
        {
            setup(searchValue.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Suchfunktion über ein StringArray
        /// </summary>
        public StringSearch(string[] keywordList)
        {
            setup(keywordList);
        }

        private void setup(string[] keywordList)
        {
            foreach (var key in keywordList)
            {
                // Wildcards and spaces split terms, so "a*b" requires both "a" and "b" in any
                // order.
                string[] progressiveList = key.Split(new char[] { '*', '?', ' '}, StringSplitOptions.RemoveEmptyEntries);
                _keywordList.AddRange(progressiveList);
            }

            // We start with a long match (.*), in which all words returned match
            // are included.  Each word then becomes another lookahead.  This is
            // similar to putting each word as another long match test:  
            // (.*word.*word2.*word3.*), but we use a single match statement.
            System.Text.StringBuilder expr = new StringBuilder();
            expr.Append("^.*");
            // The regex is built from the split terms, so "a*b" needs "a" and "b" in any order.
            List<string> list = _keywordList.ToList();
            list.ForEach(word =>
            {
                string wordEscaped = Regex.Escape(word);
                string currentExpr = string.Format("(?=.*{0})", wordEscaped);
                expr.Append(currentExpr);
            });

            // Each lookahead requires its term somewhere after the line start. Multiline lets the
            // match begin on any line, Singleline lets a term stand on a later line.
            this.exp = new Regex(expr.ToString(), RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        #region searchData Members

        /// <summary>
        /// Überprüft die Übereinstimmung des mit SearchData übergebenen Wertes
        /// im Suchinterface.
        /// </summary>
        /// <param name="testValue">Der zu überpüfende Wert.</param>
        /// <returns>True wenn alle Suchbegriffe enthalten sind</returns>
        public bool Search(string testValue)
        {
            // optimiert für bestimmte Zeichen
            foreach (string keyword in _keywordList)
            {
                // A cheap substring pre-check on the split terms rejects most texts before the
                // regex runs. The overload with a comparison argument is not part of String in
                // .NET Framework.
                if (!testValue.Contains(keyword, StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
            }

            Match match = exp.Match(testValue);
            return match.Success;
        }

        public string Replace(string testValue, string replaceWith)
        {
            // Replaces only the zero-width match at the start of a line, so this inserts text
            // rather than replacing the terms.
            return this.exp.Replace(testValue, replaceWith);
        }

        #endregion
    }
}
