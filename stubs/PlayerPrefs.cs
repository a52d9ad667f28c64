// Stand-in for PreviewLabs.PlayerPrefs, a file-backed PlayerPrefs: values set are written to a
// file under Application.persistentDataPath by Flush, and read from it on the next run.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> unsaved = new Dictionary<string, int>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values()
        {
            Dictionary<string, int> values = !File.Exists(FilePath) ? new Dictionary<string, int>()
                : File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
            foreach (KeyValuePair<string, int> v in unsaved) values[v.Key] = v.Value;
            return values;
        }

        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => unsaved[key] = value;

        public static void Flush()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values().Select(p => p.Key + "=" + p.Value));
            unsaved.Clear();
        }
    }
}
