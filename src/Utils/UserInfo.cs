using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace zenmevik.Utils
{
    /// <summary>
    /// The persisted key/value settings: settings.json in Folder. Keys match whatever their letter
    /// case, a missing key reads "", and every update is written to the file at once.
    /// </summary>
    public static class UserInfo
    {
        private static readonly object locker = new object();

        /// <summary>Env var ZENMEVIK_HOME when set, else %LocalAppData%/zenmevik; created if missing.</summary>
        public static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("ZENMEVIK_HOME");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zenmevik");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        private static string FilePath
        {
            get { return Path.Combine(Folder, "settings.json"); }
        }

        /// <summary>The file's settings, read once; every update is written back at once.</summary>
        private static Dictionary<string, string> settings;

        private static Dictionary<string, string> Load()
        {
            if (settings != null)
            {
                return settings;
            }
            settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(FilePath))
            {
                var stored = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath));
                if (stored != null)
                {
                    foreach (var pair in stored)
                    {
                        settings[pair.Key] = pair.Value ?? "";
                    }
                }
            }
            return settings;
        }

        public static string GetSettingString(string key)
        {
            lock (locker)
            {
                string value;
                return Load().TryGetValue(key, out value) ? value : "";
            }
        }

        public static void UpdateSettingString(string key, string value)
        {
            lock (locker)
            {
                Load()[key] = value ?? "";
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(settings, Formatting.Indented));
            }
        }
    }
}
