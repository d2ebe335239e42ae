using System.Collections;
using System.Collections.Generic;

namespace FastReport.Reporting.Base.Collection
{
    /// <summary>
    /// BindingList with bulk adding and synchronisation against another list.
    /// </summary>
    public class BindingList<T> : System.ComponentModel.BindingList<T>
    {
        public BindingList() : base() { }

        public BindingList(IList<T> list) : base(list) { }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
                this.Add(item);
        }

        /// <summary>
        /// Makes this list hold the items of source (compared by Equals): adds the missing ones and,
        /// when withDelete, removes those that source lacks. While suppressEvents no list events
        /// are raised; the bindings are reset afterwards.
        /// </summary>
        public void Sync(IList source, bool suppressEvents, bool withDelete)
        {
            bool raiseEvents = this.RaiseListChangedEvents;
            if (suppressEvents) this.RaiseListChangedEvents = false;
            try
            {
                if (withDelete)
                {
                    for (int i = this.Count - 1; i >= 0; i--)
                        if (!source.Contains(this[i])) this.RemoveAt(i);
                }
                foreach (T item in source)
                    if (!this.Contains(item)) this.Add(item);
            }
            finally
            {
                this.RaiseListChangedEvents = raiseEvents;
            }
            if (suppressEvents) this.ResetBindings();
        }
    }
}
