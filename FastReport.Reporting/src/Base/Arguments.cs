using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Security;

namespace FastReport.Reporting.Base
{
    /// <summary>
    /// Argument befehlszeilen Übergabe entweder aus einer Kommandzeile 
    /// <example>
    /// -10 -Name Beispiel Wert --file c:\x\y\z.dat /E:"Ein besser Test"  CON /DEV:COM1
    /// Dictionary ContainsKey("10") TRUE
    /// Dictionary ContainsKey("Name") TRUE
    /// Dictionary ContainsKey("Beispiel Wert") TRUE
    /// Dictionary this["file"] "c:\x\y\z.dat"
    /// Dictionary this["e"]: "Ein besser Test"
    /// Dictionary ContainsKey("con" ) TRUE
    /// Dictionary this["DEV"] "COM1"
    /// </example>
    /// oder in der Main Startmethode
    /// <remarks>
    /// -10 wird über ContainsKey("10") gefunden<br/>
    /// -Name wird über ContainsKey("Name") gefunden<br/>
    /// --file c:\x\y\z.dat wird über this["file"] gefunden<br/>
    /// /E:"Ein besser Test" this["e"] gefunden<br/>
    /// /DEV:COM1 this["dev"] gefunden<br/>
    /// CON "Ein besser Test" wird über ContainsKey("con") gefunden<br/>
    /// </remarks>
    /// </summary>
    public class Arguments : Dictionary<string, string>, IArguments
    {
        public Arguments() : base()
        {
        }

        public Arguments(string[] Args)
        {
            SetArgs(Args);
        }

        public void SetArgs(string[] Args)
        {
            this.Clear();

            // Splits off a leading "-", "--" or "/" and at most one "=" or space after the name;
            // a bare value is not split. Split with a limit of 3 yields the prefix, the name and
            // the value.
            Regex Spliter = new Regex(@"^-{1,2}|^/|(?<=^(?:-{1,2}|/)[^= ]*)[= ]",
                RegexOptions.Compiled | RegexOptions.IgnoreCase);

            Regex Remover = new Regex(@"^['""]?(.*?)['""]?$",
                RegexOptions.Compiled | RegexOptions.IgnoreCase);

            string Current = null;

            foreach (string arg in Args)
            {
                // A bare word gives 1 part, "-x" gives 2 parts, and "-x=v" or "/x:v" gives 3
                // parts. A colon is not a separator, so "/DEV:COM1" becomes a name-only entry.
                // A negative number right after a parameter is its value, as in "-tag -1".
                string[] Parts = Current != null && Regex.IsMatch(arg, @"^-\d+([.,]\d+)?$") ? new[] { arg } : Spliter.Split(arg, 3);

                switch (Parts.Length)
                {
                    // Found a value (for the last parameter found (space separator))
                    case 1:
                        if (Current != null)
                        {
                            // lösche Anführungszeichen
                            Parts[0] = Remover.Replace(Parts[0], "$1");

                            // Keys are stored lower-cased, and a repeated name keeps its last
                            // value.
                            base[Current.ToLower()] = Parts[0];
                            Current = null;
                        }
                        break;

                    // Found just a parameter without value
                    case 2:
                        if (Current != null)
                        {
                            // The previous parameter got no value, set it to true.
                            base[Current.ToLower()] = "true";
                        }

                        // A value-less flag is held until the next token, which either becomes its
                        // value or sets it to "true".
                        Current = Parts[1];
                        break;

                    // Found a correct parameter with its value
                    case 3:
                        // The last parameter is still waiting, with no value, set it to true.
                        if (Current != null)
                        {
                            base[Current.ToLower()] = "true";
                        }

                        Current = Parts[1];

                        Parts[2] = Remover.Replace(Parts[2], "$1");

                        // Remember the name
                        base[Current.ToLower()] = Parts[2].Trim();
                        Current = null;
                        break;
                }
            }

            // in the end, if we found a trailing parameter without value, set it to true.
            if (Current != null) base[Current.ToLower()] = "true";
        }

        public bool Contains(string argument)
        {
            return this.ContainsKey(argument.ToLower());
        }


        public new string this[string argument]
        {
            get
            {
                // Lookups lower-case the argument to match the stored keys. An absent key returns
                // null instead of throwing.
                if (this.Contains(argument))
                    return base[argument.ToLower()];
                return null;
            }
        }

        public T Get<T>(string argument, T defaultValue)
        {
            string value = this[argument];
            if (value == null)
                return defaultValue;
            try
            {
                if (typeof(T) == typeof(bool))
                {
                    // Erlaube auch für boolsche Werte nur 0 und 1
                    // da in SCUC_R per Translate nur 0 und 1 ersetzt werden können.
                    if (value == "1") return (T)(object)true;
                    if (value == "0") return (T)(object)false;
                }

                // ChangeType uses the current culture, so decimal separators depend on locale.
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (Exception)
            {
                // Any conversion failure is reported as an ArgumentException and the original
                // exception is dropped.
                throw new ArgumentException(String.Format("Wert: {0} vom parameter '{1}' kann nicht in '{2}' gewandelt werden", value, argument, typeof(T).Name));
            }

        }
    }
}
