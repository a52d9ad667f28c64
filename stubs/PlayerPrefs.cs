// Stand-in for PreviewLabs.PlayerPrefs, a file-backed PlayerPrefs: the values live in a file
// under Application.persistentDataPath and are read back on the next run.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
    public static class PlayerPrefs
    {
        static string loadedFile;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values()
        {
            if (loadedFile != FilePath)
            {
                loadedFile = FilePath;
                values = !File.Exists(FilePath) ? new Dictionary<string, int>()
                    : File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Values()[key] = value;

        public static void Flush()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values().Select(p => p.Key + "=" + p.Value));
        }
    }
}
