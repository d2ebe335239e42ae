/*
 * Declares an enumerable set of key-value items with key and value arrays, a single-string form of
 * each, subsets chosen by keys, and syncing from an IList.
 */
using System.Collections.Generic;
using System.Collections;
using FastReport.Reporting.Shared.Base;

namespace FastReport.Reporting.Shared.Collections {
    public interface IKeyValueCollection : IEnumerable<IKeyValue> {
        object[] GetKeys();
        string[] GetValues();
        string GetKeyString();
        string GetValueString();
        IKeyValueCollection Select(IKeyValueCollection selectedKeys);
        IKeyValueCollection Select(string selectedKeys);
        void Add(IKeyValue kv);
        void Sync(IList source, bool suppressEvents, bool withDelete);
    }
}
