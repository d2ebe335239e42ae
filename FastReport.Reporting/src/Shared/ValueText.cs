/*
 * A value/text pair, for example one row of a list of choices. It can be built from a DataRow that
 * has "value" and "text" columns.
 */
using System.Data;

using System.Xml.Serialization;
using FastReport.Reporting.Base.XML;

namespace FastReport.Reporting.Shared
{
    public class ValueText
    {
        public ValueText() : this(string.Empty, string.Empty){}

        /// <summary>
        /// The row must contain columns named "value" and "text".
        /// </summary>
        internal ValueText(System.Data.DataRow row) : this(row["value"].ToString(), row["text"].ToString()) { }

        public ValueText(string value, string text)
        {
            this.Value = value; this.Text = text;
        }

        public string Value { get; internal set; }
        public string Text { get; internal set; }

        /// <summary>
        /// Only Value is checked, so an entry with text but no value still counts as empty.
        /// </summary>
        public bool isEmpty { get { return string.IsNullOrEmpty(Value); } }

        public override string ToString()
        {
            return string.Format("{0} = '{1}'", Value, Text);
        }
    }
}
