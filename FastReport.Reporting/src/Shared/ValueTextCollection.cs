/*
 * A bindable list of value/text pairs that can be filled from a DataTable, one entry per row in
 * row order.
 */
using System.Data;

namespace FastReport.Reporting.Shared
{
    public class ValueTextCollection:FastReport.Reporting.Base.Collection.BindingList<ValueText>
    {
        public ValueTextCollection()
        {
        }
        public ValueTextCollection(System.Data.DataTable table)
            : base()
        {
            foreach (DataRow row in table.Rows)
            {
                ValueText vt = new ValueText(row);
                this.Add(vt);
            }
        }
    }
}
