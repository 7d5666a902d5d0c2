// Stand-in for BepInEx 5: the plug-in attribute, base class, log source and a config file that is really read and written.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID, Name, Version;
        public BepInPlugin(string guid, string name, string version) { GUID = guid; Name = name; Version = version; }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(info.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string _name;
        public ManualLogSource(string sourceName) => _name = sourceName;
        public void LogInfo(object data) => Console.WriteLine($"[Info   : {_name}] {data}");
        public void LogWarning(object data) => Console.WriteLine($"[Warning: {_name}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    public class ConfigFile
    {
        private readonly string _path;
        public ConfigFile(string path) => _path = path;

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var lines = File.Exists(_path) ? File.ReadAllLines(_path).ToList() : new System.Collections.Generic.List<string>();
            string current = null;
            foreach (var line in lines.Select(l => l.Trim()))
            {
                if (line.StartsWith("[")) current = line.Trim('[', ']');
                var parts = line.Split('=', 2);
                if (current == section && parts.Length == 2 && parts[0].Trim() == key)
                {
                    var text = parts[1].Trim();
                    return new ConfigEntry<T> { Value = typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), text) : (T)Convert.ChangeType(text, typeof(T)) };
                }
            }

            // The key is missing: write it with its default under its section.
            var at = lines.FindIndex(l => l.Trim() == $"[{section}]");
            if (at < 0) { lines.Add($"[{section}]"); at = lines.Count - 1; }
            lines.InsertRange(at + 1, new[] { "", "## " + description, $"{key} = {defaultValue}" });
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, lines);
            return new ConfigEntry<T> { Value = defaultValue };
        }
    }
}
