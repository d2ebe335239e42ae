using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FastReport.Reporting.Shared.ComponentModel
{
    /// <summary>
    /// Helpers for turning enum values into display text, built on DescriptionAttribute with
    /// ToString as the fallback.
    /// </summary>
    public static class Enums
    {
        public static string GetEnumDescription<TEnum>(object value)
        {
            return GetEnumDescription((Enum)(object)(TEnum)value);
        }
        /// <summary>
        /// Returns <see cref="DescriptionAttribute.Description"/> if exists, otherwhise <pre>ToString()</pre>
        /// </summary>
        public static string GetEnumDescription(this Enum value)
        {
            System.Reflection.FieldInfo fi = value.GetType().GetField(value.ToString());

            // A value with no named field, such as a combined flags value, makes fi null and
            // falls back to ToString.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi?.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }

        public static T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Liefert eine Liste aller Werte des Enums mit WertBeschreibung.
        /// <see cref="DescriptionAttribute.Description"/> muss für den jew. Wert.
        /// </summary>
        public static List<KeyValuePair<string, Enum>> GetValues(System.Type enumType)
        {
            List<KeyValuePair<string, Enum>> kvList = new List<KeyValuePair<string, Enum>>();

            // Every declared value is listed, including aliases sharing a number, so duplicates
            // can appear.
            foreach (Enum value in enumType.GetEnumValues())
            {
                kvList.Add(new KeyValuePair<string, Enum>(GetEnumDescription(value), value));
            }

            return kvList;
        }

        public static IEnumerable<string> GetDescriptions(this Enum value)
        {
            int enumValue = Convert.ToInt32(value);
            var kvList = GetValues(value.GetType());
            // Matches by bit overlap, so a zero-valued member never matches and a flag set to 5
            // yields the descriptions of members 1, 4 and 5.
            return kvList.Where(kv => (enumValue & Convert.ToInt32(kv.Value)) > 0).Select(kv => kv.Key);
        }
    }
}
