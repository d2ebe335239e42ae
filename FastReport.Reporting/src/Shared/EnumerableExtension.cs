/*
 * Small LINQ-style helpers. The ForEach variants run an action eagerly over a sequence and return
 * that same sequence for chaining.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace FastReport.Reporting.Shared
{
    public static class EnumerableExtension
    {
        public static string AsTokendString(this IEnumerable This, string token)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object o in This)
            {
                // The token follows every element, including the last: [1,2] with "," gives
                // "1,2,".
                sb.Append(o);
                sb.Append(token);
            }
            return sb.ToString();
        }
        public static IEnumerable<T> ForEachWithIndex<T>(this IEnumerable<T> list, Action<int, T> action)
        {
            if (action == null) throw new ArgumentNullException("action");

            int index = 0;
            foreach (T t in list) action(index++, t);
            // The same sequence object is returned, so a lazy sequence is enumerated again by
            // whoever consumes it.
            return list;
        }
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> list, Action<T> action)
        {
            if (action == null) throw new ArgumentNullException("action");
            foreach (T t in list) action(t);
            return list;
        }

    }
}
