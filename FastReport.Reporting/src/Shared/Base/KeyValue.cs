/*
 * Pairs an object key with a display string and an optional image. ToString gives "key=value", and
 * equality and hashing use only Key, so entries with the same key but different text count as
 * equal.
 */
using System;

namespace FastReport.Reporting.Shared.Base
{
    public class KeyValue : IKeyValue
    {
        #region IKeyValue Members

        public object Key { get; set; }
        public string Value { get; set; }

        #endregion

        public System.Drawing.Image Image { get; set; }


        public KeyValue()
        {
            this.Key = 0;
            this.Value = string.Empty;
        }

        public KeyValue(object key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        public override string ToString()
        {
            return Key?.ToString() + "=" + Value;
        }

        public override int GetHashCode()
        {
            return this.Key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (!(obj is KeyValue)) return false;

            // Uses the key's own Equals, so a boxed int 0 and a decimal 0m are not equal.
            return this.Key.Equals(((KeyValue)obj).Key);
        }
    }
}
