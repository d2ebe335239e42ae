/*
 * Extends IBindingList with adding, testing and fetching items by decimal key or string value,
 * plus arrays of all keys and values.
 */
using System.ComponentModel;

namespace FastReport.Reporting.Shared {
    public interface IKeyValueBindingList: IBindingList {
        void Add(decimal key, string value);
        bool ContainsKey(decimal key);
        bool ContainsValue(string value);
        IKeyValue GetByKey(decimal key);
        IKeyValue GetByValue(string value);
        decimal[] Keys { get; }
        string[] Values { get; }
        IKeyValue this[decimal key] { get; }
    }
}
