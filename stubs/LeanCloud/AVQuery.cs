// Stand-in for LeanCloud's AVQuery<T>: filters, orders, limits and counts the records of one class in the in-process
// store (see AVStore.cs). Like the original, each condition returns a new query.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LeanCloud
{
    /// <summary>
    /// A query on one class of the store.
    /// </summary>
    public class AVQuery<T> where T : AVObject
    {
        private string className;
        private List<Func<Dictionary<string, object>, bool>> conditions = new List<Func<Dictionary<string, object>, bool>>();
        private string orderDescendingKey;
        private int limit = -1;

        public AVQuery(string className)
        {
            this.className = className;
        }

        private AVQuery<T> Copy()
        {
            AVQuery<T> query = new AVQuery<T>(className);
            query.conditions.AddRange(conditions);
            query.orderDescendingKey = orderDescendingKey;
            query.limit = limit;
            return query;
        }

        public AVQuery<T> WhereEqualTo(string key, object value)
        {
            AVQuery<T> query = Copy();
            query.conditions.Add(r => Compare(Field(r, key), value) == 0);
            return query;
        }

        public AVQuery<T> WhereGreaterThanOrEqualTo(string key, object value)
        {
            AVQuery<T> query = Copy();
            query.conditions.Add(r => Field(r, key) != null && Compare(Field(r, key), value) >= 0);
            return query;
        }

        public AVQuery<T> OrderByDescending(string key)
        {
            AVQuery<T> query = Copy();
            query.orderDescendingKey = key;
            return query;
        }

        public AVQuery<T> Limit(int count)
        {
            AVQuery<T> query = Copy();
            query.limit = count;
            return query;
        }

        /// <summary>
        /// Runs at once on the calling thread against the store file and returns a finished task,
        /// unlike LeanCloud, which sends the query to its server.
        /// </summary>
        public AVTask<IEnumerable<T>> FindAsync()
        {
            IEnumerable<Dictionary<string, object>> found = Matches();
            if (orderDescendingKey != null)
            {
                // records without the field come last; equal ones keep the store's order
                Comparer<object> comparer = Comparer<object>.Create((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : Compare(a, b));
                found = found.OrderByDescending(r => Field(r, orderDescendingKey), comparer);
            }
            // Without a Limit call this stub returns every match, while LeanCloud's server returns
            // at most 100 records by default.
            if (limit >= 0)
            {
                found = found.Take(limit);
            }
            List<T> result = found.Select(r => (T)new AVObject(className, r)).ToList();
            return new AVTask<IEnumerable<T>>(result);
        }

        public AVTask<int> CountAsync()
        {
            return new AVTask<int>(Matches().Count());
        }

        private List<Dictionary<string, object>> Matches()
        {
            List<Dictionary<string, object>> records = AVStore.Records(AVStore.Load(), className);
            return records.Where(r => conditions.All(c => c(r))).ToList();
        }

        private static object Field(Dictionary<string, object> record, string key)
        {
            object value;
            record.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Numbers compare by value, anything else by its invariant text.
        /// </summary>
        private static int Compare(object a, object b)
        {
            if (a == null || b == null)
                return a == null && b == null ? 0 : (a == null ? -1 : 1);
            if (IsNumber(a) && IsNumber(b))
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
            return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
        }

        private static bool IsNumber(object o)
        {
            return o is int || o is long || o is short || o is byte || o is uint || o is ulong || o is ushort || o is sbyte
                || o is float || o is double || o is decimal;
        }
    }
}
