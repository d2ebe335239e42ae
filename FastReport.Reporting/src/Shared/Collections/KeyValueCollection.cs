/*
 * Holds key/value pairs as a bindable list and converts them to and from comma-separated text and
 * a DataTable. GetKeyString joins the keys with the separator, and Select(string) splits such a
 * string and keeps the items whose keys match, so one collection's key string can pick items out
 * of another. In both directions, the type of the first item's key decides whether keys are
 * handled as invariant-culture decimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FastReport.Reporting.Base.Collection;
using System.Data;
using System.Globalization;

namespace FastReport.Reporting.Shared.Collections
{
    public class KeyValueCollection : BindingList<IKeyValue>, IKeyValueCollection
    {
        const char SeparatorCharacter = ',';

        public KeyValueCollection() : base() { }
        public KeyValueCollection(IEnumerable<IKeyValue> collection)
            : base(new List<IKeyValue>(collection))
        { }

        public object[] GetKeys()
        {
            return this.Select(kv => kv.Key).ToArray();
        }
        public string[] GetValues()
        {
            return this.Select(kv => kv.Value).ToArray();
        }

        public IKeyValueCollection Select(IKeyValueCollection selectedKeys)
        {
            return Select(selectedKeys.GetKeyString());
        }
        public IKeyValueCollection Select(string selectedKeys)
        {
            // A null or empty selection yields a new empty collection rather than every item.
            if(string.IsNullOrEmpty(selectedKeys))
            {
                return new KeyValueCollection();
            }
            string[] keys = selectedKeys.Split(SeparatorCharacter);
            string firstKey = keys.FirstOrDefault();
            
            // The first item's key decides, as in GetKeyString, which writes decimals invariant.
            if (firstKey != null && this.FirstOrDefault()?.Key is decimal)
            {
                // Each token is parsed as an invariant decimal and compared by value: with keys 1,
                // 2 and 3, the string "1,3" keeps the first and third items. A token that is not a
                // decimal makes Parse throw.
                var items = this.Where(x => keys.Any(y => decimal.Parse(y, CultureInfo.InvariantCulture) == (decimal)x.Key));
                return new KeyValueCollection(items);
            }
            else
            {
                // String.Equals(object) is true only when the key is itself a string with the same
                // text, so non-string keys never match in this branch.
                var items = from x in this where keys.AsQueryable().Any(y => y.Equals(x.Key)) select x;
                return new KeyValueCollection(items);
            }
        }

        public string GetKeyString()
        {
            var list = GetKeys().ToList();
            List<string> convertedStringList = new List<string>();

            var firstObject = list.FirstOrDefault();

            if (firstObject != null && firstObject.GetType() == typeof(decimal))
            {
                // For keys 1.5m and 2m this gives "1.5,2" in any current culture. An empty
                // collection gives an empty string.
                list.ForEach(x => convertedStringList.Add(((decimal)x).ToString(CultureInfo.InvariantCulture)));
                return convertStringListAsText(convertedStringList);
            }
            else
            {
                list.ForEach(x => convertedStringList.Add(x.ToString()));
                return convertStringListAsText(convertedStringList);
            }           

        }
        public string GetValueString()
        {
            var convertStringList = GetValues().ToList();

            List<string> convertedStringList = new List<string>();
            convertStringList.ForEach(x => convertedStringList.Add(x.ToString(CultureInfo.InvariantCulture)));

            return convertStringListAsText(convertedStringList);
        }

        private static string convertStringListAsText(List<string> stringList)
        {
            return string.Join(SeparatorCharacter.ToString(), stringList.ToArray());
        }

        public DataTable ToDataTable()
        {
            DataTable ret = new DataTable();
            // The Key column is typed decimal, so each key must convert to decimal when it is
            // assigned below.
            ret.Columns.Add("Key", typeof(decimal));
            ret.Columns.Add("Value", typeof(string));
            foreach (IKeyValue kv in this)
            {
                DataRow row = ret.NewRow();
                ret.Rows.Add(row);
                row["Key"]  = kv.Key;
                row["Value"] = kv.Value;
            }
            return ret;
        }

        public void Add(IKeyValue kv)
        {
            base.Add(kv);
        }
    }
}
