// Stand-in for LeanCloud's AVObject: one record of a class in the in-process store (see AVStore.cs).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LeanCloud
{
    /// <summary>
    /// A record with named fields; SaveAsync inserts it or updates the stored record with its objectId.
    /// </summary>
    public class AVObject
    {
        internal string ClassName;
        internal string ObjectId;
        private Dictionary<string, object> fields = new Dictionary<string, object>();

        public AVObject(string className)
        {
            ClassName = className;
        }

        internal AVObject(string className, Dictionary<string, object> record) : this(className)
        {
            foreach (KeyValuePair<string, object> pair in record)
            {
                if (pair.Key == AVStore.IdField)
                    ObjectId = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                else
                    fields[pair.Key] = pair.Value;
            }
        }

        public object this[string key]
        {
            get
            {
                object value;
                fields.TryGetValue(key, out value);
                return value;
            }
            set { fields[key] = value; }
        }

        /// <summary>
        /// The field's value as T (numbers are converted); default(T) when the field is missing.
        /// </summary>
        public T Get<T>(string key)
        {
            object value = this[key];
            if (value == null)
                return default(T);
            if (value is T)
                return (T)value;
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public AVTask SaveAsync()
        {
            var all = AVStore.Load();
            List<Dictionary<string, object>> records = AVStore.Records(all, ClassName);
            Dictionary<string, object> record = null;
            if (ObjectId != null)
            {
                record = records.Find(r => Convert.ToString(r[AVStore.IdField], CultureInfo.InvariantCulture) == ObjectId);
            }
            if (record == null)
            {
                if (ObjectId == null)
                    ObjectId = AVStore.NewId();
                record = new Dictionary<string, object>();
                record[AVStore.IdField] = ObjectId;
                records.Add(record);
            }
            foreach (KeyValuePair<string, object> pair in fields)
            {
                record[pair.Key] = pair.Value;
            }
            AVStore.Save(all);
            return new AVTask();
        }
    }
}
