// Stand-in for BepInEx 6 (IL2CPP): plug-in attributes, BasePlugin, paths, the .cfg config file
// and log sources. Written here from the plug-ins' calls; the real loader is not served.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = new Version(Version);
        }

        public string GUID { get; }
        public string Name { get; }
        public Version Version { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency = 1, SoftDependency = 2 }

        public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
        {
            this.DependencyGUID = DependencyGUID;
            this.Flags = Flags;
        }

        public string DependencyGUID { get; }
        public DependencyFlags Flags { get; }
    }

    public static class Paths
    {
        /// <summary>
        /// Settable here and defaults to "config"; in BepInEx the loader sets this path under its
        /// own root folder, and plug-ins cannot set it.
        /// </summary>
        public static string ConfigPath { get; set; } = "config";
    }
}

namespace BepInEx.Unity.IL2CPP
{
    public abstract class BasePlugin
    {
        protected BasePlugin()
        {
            // BepInEx's BasePlugin also gives each plug-in a Config file named after its GUID;
            // this one makes only the log source.
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Log = new Logging.ManualLogSource(info?.Name ?? GetType().Name);
            Logging.Logger.Sources.Add(Log);
        }

        public Logging.ManualLogSource Log { get; }

        public abstract void Load();
    }
}

namespace BepInEx.Unity.IL2CPP.Utils
{
    public static class MonoBehaviourExtensions
    {
        public static UnityEngine.Coroutine StartCoroutine(this UnityEngine.MonoBehaviour self, System.Collections.IEnumerator routine)
            => UnityEngine.Coroutine.Start(self, routine);
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public ManualLogSource(string sourceName) => SourceName = sourceName;

        public string SourceName { get; }

        /// <summary>
        /// Prints straight to the console, where BepInEx instead raises a log event that its
        /// registered listeners write out.
        /// </summary>
        private void Log(string level, object data) => Console.WriteLine($"[{level}:{SourceName}] {data}");

        public void LogMessage(object data) => Log("Message", data);
        public void LogDebug(object data) => Log("Debug", data);
        public void LogError(object data) => Log("Error", data);
    }

    public static class Logger
    {
        public static List<ManualLogSource> Sources { get; } = new();
    }
}

namespace BepInEx.Configuration
{
    public abstract class ConfigEntryBase
    {
        internal string Description;
        internal abstract string Text { get; }
    }

    public sealed class ConfigEntry<T> : ConfigEntryBase
    {
        private readonly ConfigFile _file;
        private T _value;

        internal ConfigEntry(ConfigFile file, T value)
        {
            _file = file;
            _value = value;
        }

        public T Value
        {
            get => _value;
            set { _value = value; _file.Save(); }
        }

        internal override string Text => Convert.ToString(_value, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Reads and writes the .cfg format: "[Section]", "## description", "key = value". Values it
    /// does not bind are kept, so a second ConfigFile on the same path loses nothing.
    /// </summary>
    public class ConfigFile
    {
        private readonly string _path;
        private readonly Dictionary<(string, string), string> _raw = new();
        private readonly Dictionary<(string, string), ConfigEntryBase> _entries = new();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            _path = configPath;
            if (File.Exists(_path))
            {
                var section = "";
                foreach (var line in File.ReadAllLines(_path).Select(l => l.Trim()))
                {
                    if (line.StartsWith("[") && line.EndsWith("]")) section = line[1..^1];
                    else if (!line.StartsWith("#") && line.IndexOf('=') is var eq and > 0)
                        _raw[(section, line[..eq].Trim())] = line[(eq + 1)..].Trim();
                }
            }
            if (saveOnInit) Save();
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            if (_entries.TryGetValue((section, key), out var bound)) return (ConfigEntry<T>)bound;
            var value = defaultValue;
            if (_raw.TryGetValue((section, key), out var text))
                value = typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), text, true) : (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            var entry = new ConfigEntry<T>(this, value) { Description = description };
            _entries[(section, key)] = entry;
            Save();
            return entry;
        }

        public void Save()
        {
            foreach (var e in _entries) _raw[e.Key] = e.Value.Text;
            var lines = new List<string>();
            foreach (var section in _raw.GroupBy(r => r.Key.Item1).OrderBy(g => g.Key, StringComparer.Ordinal))
            {
                lines.Add($"[{section.Key}]");
                foreach (var r in section)
                {
                    lines.Add("");
                    // Writes only a "## description" line above each value, where BepInEx also
                    // writes a header and "# Setting type" and "# Default value" lines.
                    if (_entries.TryGetValue(r.Key, out var entry)) lines.Add("## " + entry.Description);
                    lines.Add($"{r.Key.Item2} = {r.Value}");
                }
                lines.Add("");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            File.WriteAllLines(_path, lines);
        }
    }
}
