using System;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

namespace FastReport.Reporting.Base
{
    public static class StringExtension
    {
        /// <summary>
        /// UrlEncode percent-escapes only these characters; everything else, including non-ASCII,
        /// passes through unchanged.
        /// </summary>
        static readonly string reservedCharacters = "!*'();@&=+$,?%#[]- ";

        public static string Compress(this string This)
        {
            return StringCompressor.CompressString(This);
        }

        public static string Decompress(this string This)
        {
            return StringCompressor.DecompressString(This);
        }

        public static bool Contains(this string This, char c)
        {
            return ! (This.IndexOfAny(new char[] {c}) == -1);
        }

        /// <summary>
        /// This function checks to see if a substring exists inside 
        /// of the original string.
        /// </summary>
        /// <param name="original">The original string.</param>
        /// <param name="value">The substring you are searching for.</param>
        /// <param name="comparisionType">The comparison type.</param>
        /// <returns>True if the parameter string exists in the original string, else false.</returns>
        /// <example>
        /// string original = "This is a test of Section K of the law";
        /// if (original.Contains("Section K", StringComparison.Ordinal))
        /// {
        ///    Console.WriteLine("Found Section K");
        /// }
        /// else
        /// {
        ///    Console.WriteLine("Did not find Section K");
        /// }
        /// if (original.Contains("Section K", StringComparison.OrdinalIgnoreCase))
        /// {
        ///    Console.WriteLine("Found Section K Ordinal Ignore Case");
        /// }
        /// else
        /// {
        ///    Console.WriteLine("Did not find Section K Ordinal Ignore Case");
        /// }
        /// if (original.Contains("SECTION k", StringComparison.Ordinal))
        /// {
        ///    Console.WriteLine("Found SECTION k Ordinal");
        /// }
        /// else
        /// {
        ///    Console.WriteLine("Did not find SECTION k Ordinal.");
        /// }
        /// if (original.Contains(" K ",StringComparison.Ordinal))
        /// {
        ///    Console.WriteLine("Found blank K blank.");
        /// }
        /// else
        /// {
        ///    Console.WriteLine("Did not find blank K blank.");
        /// }
        /// </example>
        public static bool Contains(this string original, string value, StringComparison comparisionType)
        {
            // A null or empty original gives false even when value is empty.
            if (string.IsNullOrEmpty(original))
                return false;

            return original.IndexOf(value, comparisionType) >= 0;
        }

        public static bool isCompressed(this string This)
        {
            return StringCompressor.isCompressed(This);
        }
        
        public static string GetMD5(this string This)
        {
            return MD5Helper.CreateMD5Hash(This);
        }

        /// <summary>
        /// Always hashes the key with MD5, matching Decrypt below; data made with useHashing false
        /// will not decrypt here.
        /// </summary>
        public static string Encrypt(this string This, string key)
        {
            return CryptoEngine.Encrypt(This, key, true);
        }

        public static string Decrypt(this string This, string key)
        {
            return CryptoEngine.Decrypt(This, key, true);
        }
        
        public static string UrlEncode(this string This)
        {
            if (string.IsNullOrEmpty(This)) return string.Empty;
            var sb = new StringBuilder();
            foreach (char @char in This)
            {
                if (reservedCharacters.IndexOf(@char) == -1)
                    sb.Append(@char);
                else
                    sb.AppendFormat("%{0:X2}", (int)@char);
            }
            return sb.ToString();
        }

        public static int LineCount(this string This)
        {
            int LineCount = 1, offset = 0;
            // Counts '\n' only: "" gives 1, "a\r\nb" gives 2, and a trailing newline adds a line.
            while ((offset = This.IndexOf('\n', offset)) != -1)
            {
                LineCount++;
                offset++;
            }
            return LineCount;
        }

        /// <summary>
        /// Get a string out a seveal chunks (e.g. 1;2;3;4;5) with parameterID = 2, the result is 3
        /// </summary>
        /// <param name="This">The string.</param>
        /// <param name="splitChar">Split char.</param>
        /// <param name="chunkNo">The chunk number.</param>
        /// <param name="default">The default string.</param>
        public static string GetChunk(this string This, char splitChar, int chunkNo, string @default)
        {
            string[] _Params = This.Split(splitChar);
            // chunkNo is zero-based: "a;b" with chunk 2 returns the default, and a negative number
            // throws.
            if (_Params.Length <= chunkNo)
                return @default;

            return _Params[chunkNo];
        }


        public static string GetFirstChunk(this string This, char splitChar, string @default)
        {
            return GetChunk(This, splitChar, 0, @default);
        }

        /// <summary>
        /// chunkSize must be positive; with 0 the offset never advances. Pieces are produced
        /// lazily.
        /// </summary>
        public static IEnumerable<string> SplitIntoChunks(string text, int chunkSize, string separator)
        {
            // If there is not space left in the text, size
            // will be reduced to match the space left
            int offset = 0;

            while (offset < text.Length)
            {
                int size = Math.Min(chunkSize, text.Length - offset);
                int lastseparator = text.Substring(offset, size).LastIndexOf(separator);
                // Breaks after the last separator in the window, except in the final window or
                // when the separator is at position 0. ("a,b,c", 4, ",") yields "a,b" then "c",
                // because each piece is trimmed and one trailing comma is dropped.
                if(lastseparator > 0 && (offset + size < text.Length))
                {
                    size = lastseparator + separator.Length;
                }

                string result = text.Substring(offset, size).Trim();
                if(result.EndsWith(","))
                {
                    result = result.Substring(0, result.Length - 1);
                }

                yield return result;
                offset += size;
            }
        }

        /// <summary>
        /// Splits a string with comma separated decimals and safe the decimals in a list as an output. 
        /// </summary>
        /// <param name="This">The string as source.</param>
        /// <param name="splitChar">Separator e.g. ; or -</param>
        /// <returns>A list of all decimals</returns>
        public static IEnumerable<decimal> SplitToDecimal(this string This, char splitChar)
        {
            List<decimal> resultList = new List<decimal>();

            string[] list = This.Split(new char[] { splitChar }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string i in list)
            {
                if (string.IsNullOrEmpty(i))
                {
                    continue;
                }

                // Convert.ToDecimal uses the current culture, so "1,5" parses differently by
                // culture. Whitespace-only entries throw FormatException.
                resultList.Add(Convert.ToDecimal(i));
            }

            return resultList;
        }

        /// <summary>
        /// Every value is followed by the separator, including the last: [1, 2.5] with ';' gives
        /// "1;2.5;". SplitToDecimal drops the trailing empty entry. Decimals are formatted with the
        /// current culture.
        /// </summary>
        public static string JoinDecimalToString(char splitChar, IEnumerable<decimal> list)
        {
            StringBuilder result = new StringBuilder();

            foreach(decimal dec in list)
            {
                result.Append(dec);
                result.Append(splitChar);
            }

            return result.ToString();
        }

        private static string Limit(this string str, int characterCount)
        {
                        // After cutting, trailing spaces are removed, so the result may be shorter
                        // than characterCount.
                        if (str.Length <= characterCount)
                return str;
            else
                return str.Substring(0, characterCount).TrimEnd(' ');
        }

        /// <summary>
        /// Compatible normalizing texts from PDF so the chars are in the right place.
        /// </summary>
        /// <param name="str">the string with potential German Umlauts</param>
        /// <returns>whole string without Umlauts</returns>
        public static string RemoveGermanUmlaute(this string str)
        {
            return str.Replace("ü", "ue").Replace("ä", "ae").Replace("ö", "oe").Replace("Ü", "Ue").Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("ß", "ss");
        }

        /// <summary>
        /// Removes all text and the brackets from the input string. If no bracket is in the string, the input string is passed through.
        /// </summary>
        /// <param name="str">source string</param>
        /// <returns>string without brackets or brackets with content</returns>
        public static string ExcludeAllBracketContent(this string str)
        {
            // Removes one bracket pair per call and recurses until no "(" remains. "a(b(c)d)e"
            // removes "(b(c)" and returns "ad)e".
            if (!str.Contains("("))
                return str;

            int start = str.IndexOf("(");

            if (start == -1)
                return str;

            int end = str.IndexOf(")");

            // If there is no ")" after the first "(", everything from "(" to the end is removed:
            // "x) y (z" becomes "x) y ".
            if ((end == -1) || (end < start))
                end = str.Length -1;

            // now the string could be terminated, for e.g. ...(NS: 110)
            // this leads to deletion from to start until end of the string

            str = str.Remove(start, end - start + 1);

            return ExcludeAllBracketContent(str);
        }

        /// <summary>
        /// Returns the passed string (str) shortened too characterCount and appends ellipsis (...)
        /// </summary>
        /// <param name="str">The string (str) this method extends</param>
        /// <param name="characterCount">Maximum result character count (including ellipsis)</param>
        /// <returns>Shortened string with ellipsis</returns>
        public static string Ellipse(this string str, int characterCount)
        {
            // Below 5 characters there is no room for text plus "...", so the text is only cut.
            // Otherwise Ellipse("abcdefgh", 6) gives "abc...".
            if (characterCount < 5)//#1466
                return Limit(str, characterCount);
            if (str.Length <= characterCount)
                return str;
            else
                return str.Substring(0, characterCount - 3) + "...";
        }

        /// <summary>
        /// Returns the passed string (str) trimmed and appends a prefix ellipsis (...)
        /// </summary>
        /// <param name="str">The string (str) this method extends</param>
        /// <param name="characterCount">Maximum result character count (including ellipsis)</param>
        /// <returns>Shortened string with prefix ellipsis</returns>
        public static string EllipseLeft(this string str, int characterCount)
        {
            // EllipseLeft("abcdefgh", 5) gives "...gh". A count below 3 still returns "...", which
            // is longer than the count.
            if (characterCount >= str.Length)
                return str;                
            else
                return "..." + str.Substring(str.Length - Math.Max(characterCount - 3, 0));
        }

        public static Dictionary<string, string> ParseCSV(this string This)
        {
            return ParseCSV(This, ';');
        }

        public static Dictionary<string, string> ParseCSV(this string This, char delim)
        {
            Dictionary<string, string> Result = new Dictionary<string, string>();
            bool insideString = false;

            List<string> _Params = new List<string>();
            StringBuilder sb = new StringBuilder();

            foreach (char ch in This)
            {
                // Single and double quotes toggle the same flag, so either kind closes a string
                // opened by the other. All quotes are stripped from the output. "a=1;b='x;y'"
                // gives a=1 and b=x;y.
                if (ch == '\'' || ch == '"')
                {
                    if (!insideString)
                        insideString = true;
                    else
                        insideString = false;
                }

                if (ch == delim)
                {
                    // end current parameter if not inside a tring
                    if (!insideString)
                    {
                        _Params.Add(sb.Replace("'", string.Empty).Replace("\"", string.Empty).ToString());
                        sb.Remove(0, sb.Length);
                    }
                    else
                    {
                        sb.Append(ch);
                    }
                }
                else
                {
                    sb.Append(ch);
                }

            }
            // Add last Param
            _Params.Add(sb.Replace("'", string.Empty).Replace("\"", string.Empty).ToString());

            foreach (string _Param in _Params)
            {
                // Splits only at the first '=', so values may contain '='. Entries without '=' are
                // skipped, and a duplicate key throws ArgumentException.
                string[] Param = _Param.Split(new char[] { '=' }, 2);
                if (Param.Length == 2)
                    Result.Add(Param[0].Trim(), Param[1].Trim());
            }

            return Result;
        }
        
        public static string PascalCase(this string This)
        {
            StringBuilder sb = new StringBuilder();
            // Parts of one or two characters are fully uppercased and parts are joined with '_':
            // "my-db.name" gives "My_DB_Name". Empty parts from doubled separators still add a
            // '_'.
            string[] parts = This.Split(new char[] { ' ', '-', '.', '_' });
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                if (part.Length <= 2)
                    sb.Append(part.ToUpper());
                else
                    sb.Append(new string(part[0], 1).ToUpper() + part.Substring(1).ToLower());
                if (i + 1 < parts.Length)
                    sb.Append("_");
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// oldString must be non-empty. The search resumes after the inserted text, so a newString
        /// containing oldString is not replaced again: ("aXa", "a", "aa") gives "aaXaa".
        /// </summary>
        public static string Replace(this string source, string oldString, string newString, StringComparison comp)
        {
            for (int index = source.IndexOf(oldString, comp); index >= 0; index = source.IndexOf(oldString, index + newString.Length, comp))
            {
                source = source.Remove(index, oldString.Length);
                source = source.Insert(index, newString);
            }
            return source;
        }

        public static string CamelCase(this string This)
        {
            // Lowercases only the first character: "my name" becomes "My_Name" and then "my_Name".
            string result = PascalCase(This);
            if (result.Length > 1)
                result = char.ToLower(result[0]).ToString() + result.Substring(1);
            return result;
        }

        public static string KeywordExpansion(this string This, string keyword, string newValue)
        {
            // The keyword goes into the regex unescaped. '$' in newValue is changed to '_' so it
            // cannot end the field early. "$Revision: 4$" with ("Revision", "5") gives "$Revision:
            // 5$".
            string pattern = string.Format(@"\${0}:([^\$]+)\$", keyword);
            string replace = string.Format(@"${0}: {1}$", keyword, newValue.Replace('$', '_'));
            return Regex.Replace(This, pattern, replace);
        }

        /// <summary>
        /// returns a new byte array containing the hex value of the passed string
        /// </summary>
        public static byte[] HexStringToByteArray(this string This)
        {

            // Each pair of characters is parsed as one hex byte: "0aFF" gives {0x0A, 0xFF}.
            // Non-hex characters throw FormatException.
            if (This.Length % 2 == 1)
                throw new ArgumentException("ERROR: String must have an even number of characters.", "hexValue");

            byte[] byteArray = new byte[This.Length / 2];

            for (int c = 0; c < byteArray.Length; c++)
                byteArray[c] = System.Byte.Parse(This.Substring(c * 2, 2), System.Globalization.NumberStyles.HexNumber);

            return byteArray;
        }

        public static string ByteArrayToHexString(byte[] values)
        {
            var sb = new StringBuilder();

            foreach (var b in values)
            {
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// returns a new byte array containing the hex value of the passed string in .net framework 4.0
        /// </summary>
        public static byte[] GetStringToBytes(string value)
        {
            // SoapHexBinary lives in System.Runtime.Remoting, which exists only on .NET Framework.
            System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary shb = System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary.Parse(value);
            return shb.Value;
        }

        /// <summary>
        /// returns a string with the hex values of the byte array in .net framework 4.0
        /// </summary>
        public static string GetBytesToString(byte[] value)
        {
            System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary shb = new System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary(value);
            return shb.ToString();
        }

        /// <summary>
        /// Split StringToken into parts e.g. 'DD.MM.YY___.MM.1234' into {DD, MM, YY, MM, 12}
        /// </summary>
        /// <param name="This">string holing the Token</param>
        /// <param name="lengthOfTokens">Length of each token part of the string e.g. any formated string with equal lengths</param>
        /// <returns>list of string with tokens</returns>
        public static List<String> SplitToken(this string This, int lengthOfTokens)
        {
            List<String> ret = new List<String>();
            if (This == null)
                return ret;

            string tmp = This.Trim();

            // The text is trimmed before the length check. A lengthOfTokens of 0 throws
            // DivideByZeroException, and "DDMMYY" with 2 gives DD, MM, YY.
            if (tmp.Length % lengthOfTokens != 0)
            {
                throw new ArgumentException("Source string has invalid length. Cant devide by " + lengthOfTokens.ToString());
            }

            for (int i = 0; i < tmp.Length; i+=lengthOfTokens)
            {
                ret.Add(tmp.Substring(i, lengthOfTokens));
            }
            return ret;
        }
    }
}
