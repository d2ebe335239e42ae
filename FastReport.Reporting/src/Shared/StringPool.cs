/*
 * Looks up translated strings in a lazily created single instance, keyed by region, language and
 * key. The static overloads take the language from the current thread's UI culture. The instance
 * method falls back to the default language and then to the key itself. Format and FormatRegion
 * pass the looked-up text to string.Format, so when the lookup falls back, the key serves as the
 * format string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Threading;

namespace FastReport.Reporting.Shared
{
    /// <summary>
    /// Class to look up translated strings by region and key
    /// </summary>
    public class StringPool
    {
        private static StringPool ThePool = null;

        /// <summary>
        /// Nested as region, then two-letter language code, then key, then text.
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<string, string>>> regions = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
        private string DefaultLanguage { get; set; }

        [System.ComponentModel.Description("Use GetInstance() or the static member instead")]
        private StringPool()
        {
        }

        private void LoadStrings()
        {
        }// LoadStrings()

        /// <summary>
        /// Waste get region and key static to call it without parameters like this : 
        /// StringPool.GetString("Preview", "Columns")
        /// </summary>
        /// <param name="region"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetString(string region, string key)
        {
            // Gives a two-letter code such as "de" or "en", which is used as the language level of
            // the lookup.
            string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            return StringPool.GetInstance().GetString(region, key, language);
        }

        static public string GetString(string key)
        {
            //String is in key@<region> format
            string keyWithoutRegion = key;
            string region = string.Empty;
            // A key such as "Columns@Preview" is split at the first '@' into key "Columns" and
            // region "Preview". Without '@', the region stays the empty string.
            if (keyWithoutRegion.Contains("@"))
            {
                int idx = keyWithoutRegion.IndexOf('@');
                keyWithoutRegion = keyWithoutRegion.Substring(0, idx);
                region = key.Substring(idx + 1);
            }
            string language = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            return StringPool.GetInstance().GetString(region, keyWithoutRegion, language);

        }
        public static string Format(string key, params object[] args)
        {
            string StringArg= GetString(key);
            return string.Format(StringArg, args);
         }
        public static string FormatRegion(string region, string key, params object[] args)
        {
            string StringArg = GetString(region, key);
            return string.Format(StringArg, args);

        }

        public string GetString(string region, string key, string language)
        {
            try 
            {
                // With no region table loaded, the key is returned unchanged in both branches.
                if (regions == null || regions.Count == 0) // not loaded
                {
                    if (key.StartsWith("StringPool not loaded") == true) //already 
                    {
                        return key;
                    }
                    return key;

                }
                if (regions.ContainsKey(region))
                {
                    // The requested language is tried first, then DefaultLanguage, and finally the
                    // key itself.
                    if (regions[region].ContainsKey(language))
                        if (regions[region][language].ContainsKey(key))
                            return regions[region][language][key];
                    if (regions[region].ContainsKey(DefaultLanguage))
                        if (regions[region][DefaultLanguage].ContainsKey(key))
                            return regions[region][DefaultLanguage][key];
                    return key;
                }
                else
                {
                    // This exception is caught below, so an unknown region also yields the key
                    // instead of an error.
                    throw new Exception(string.Format("Region {0} not exists", region));
                }
            }
            catch (Exception exp)
            {
                // Any failure during lookup, not only a missing region, ends in returning the key.
                return key;
            }
        }// GetString()


        /// <summary>
        /// Returns a new Instance or a already existing.
        /// </summary>
        /// <returns></returns>
        public static StringPool GetInstance()
        {
             // The instance is created and loaded on first use and is then shared by every static
             // call.
             if (ThePool == null)
             {
                 ThePool = new StringPool();
                 ThePool.LoadStrings();
             }
             return ThePool;

        }// GetInstance()

    }// class StringPool
}
