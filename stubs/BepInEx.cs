// Stand-in for the BepInEx 6 loader (IL2CPP): what the plugins, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using BepInEx.Unity.IL2CPP;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    /// <summary>
    /// Finds the plugin classes of an assembly, creates each and calls its Load, as the chainloader does.
    /// </summary>
    public static class Chainloader
    {
        public static List<BasePlugin> LoadPlugins(Assembly assembly)
        {
            List<BasePlugin> plugins = new List<BasePlugin>();
            foreach (Type type in assembly.GetTypes().Where(t => typeof(BasePlugin).IsAssignableFrom(t)))
            {
                BepInPlugin info = type.GetCustomAttribute<BepInPlugin>();
                if (info == null) continue;
                Console.WriteLine($"Loading [{info.Name} {info.Version}] ({info.GUID})");
                BasePlugin plugin = (BasePlugin)Activator.CreateInstance(type);
                plugin.Load();
                plugins.Add(plugin);
            }
            return plugins;
        }
    }
}

namespace BepInEx.Unity.IL2CPP
{
    public abstract class BasePlugin
    {
        protected BasePlugin()
        {
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
            Log = new ManualLogSource(info.Name);
            // The stub resolves the config path relative to the working directory, unlike BepInEx,
            // which places it under its config folder beneath the game root.
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }
        public ManualLogSource Log { get; }
        public ConfigFile Config { get; }
        public abstract void Load();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string sourceName;
        public ManualLogSource(string sourceName) => this.sourceName = sourceName;
        public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    /// <summary>
    /// An ini-style file of "key = value" lines under "[section]" headers.
    /// </summary>
    public class ConfigFile
    {
        private readonly string path;
        public ConfigFile(string path) => this.path = path;

        /// <summary>
        /// Returns the value the file holds for key under [section]. Where it lacks one, the key is
        /// written with its default and description, and the default is returned.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            // The stub rereads the file on each Bind, unlike BepInEx, which loads it once. When a
            // key is missing, the stub writes only a "##" description line before it, without the
            // setting-type and default-value comments that BepInEx adds.
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            string current = null;
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                int equals = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]")) current = line[1..^1];
                else if (current == section && !line.StartsWith("#") && equals > 0 && line[..equals].Trim() == key)
                    return new ConfigEntry<T>((T)Convert.ChangeType(line[(equals + 1)..].Trim(), typeof(T), CultureInfo.InvariantCulture));
                if (current == section) sectionEnd = i + 1;
            }
            if (sectionEnd < 0)
            {
                lines.Add($"[{section}]");
                sectionEnd = lines.Count;
            }
            lines.InsertRange(sectionEnd, new[] { "## " + description, $"{key} = {defaultValue}", "" });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return new ConfigEntry<T>(defaultValue);
        }
    }

    public class ConfigEntry<T>
    {
        public ConfigEntry(T value) => Value = value;
        /// <summary>
        /// The value is read-only in this stub, unlike BepInEx, where Value can also be set.
        /// </summary>
        public T Value { get; }
    }
}
