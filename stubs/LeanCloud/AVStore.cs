// Stand-in for LeanCloud's online storage service: a small in-process store kept in the JSON file
// <Application.persistentDataPath>/LeanCloud.json, shaped {"ClassName":[{"objectId":"...","Field":value,...},...],...}.
// The file is read on every call (the data path may change between tests) and written after every save
// and when a record first gets its objectId.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace LeanCloud
{
    internal static class AVStore
    {
        internal const string FileName = "LeanCloud.json";
        internal const string IdField = "objectId";

        internal static string FilePath
        {
            get { return Path.Combine(UnityEngine.Application.persistentDataPath, FileName); }
        }

        /// <summary>
        /// Every class with its records; records without an objectId get one, written back once.
        /// </summary>
        internal static Dictionary<string, List<Dictionary<string, object>>> Load()
        {
            string path = FilePath;
            Dictionary<string, List<Dictionary<string, object>>> all = null;
            if (File.Exists(path))
            {
                all = JsonConvert.DeserializeObject<Dictionary<string, List<Dictionary<string, object>>>>(File.ReadAllText(path));
            }
            if (all == null)
            {
                all = new Dictionary<string, List<Dictionary<string, object>>>();
            }
            bool given = false;
            foreach (List<Dictionary<string, object>> records in all.Values)
            {
                foreach (Dictionary<string, object> record in records)
                {
                    if (!record.ContainsKey(IdField) || record[IdField] == null)
                    {
                        record[IdField] = NewId();
                        given = true;
                    }
                }
            }
            if (given)
            {
                Save(all);
            }
            return all;
        }

        internal static void Save(Dictionary<string, List<Dictionary<string, object>>> all)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(all, Formatting.Indented));
        }

        internal static List<Dictionary<string, object>> Records(Dictionary<string, List<Dictionary<string, object>>> all, string className)
        {
            List<Dictionary<string, object>> records;
            if (!all.TryGetValue(className, out records) || records == null)
            {
                records = new List<Dictionary<string, object>>();
                all[className] = records;
            }
            return records;
        }

        internal static string NewId()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 24);
        }
    }
}
