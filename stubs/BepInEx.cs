// Stand-in for BepInEx 5: plug-in attribute, base class, log source and a real config file (enum values).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string guid, string name, string version) : Attribute
    {
        public string GUID = guid, Name = name;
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
    public class ManualLogSource(string sourceName)
    {
        public void LogInfo(object data) => Console.WriteLine($"[Info   : {sourceName}] {data}");
        public void LogWarning(object data) => Console.WriteLine($"[Warning: {sourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T> { public T Value { get; set; } }

    public class ConfigFile(string path)
    {
        /// <summary>
        /// Only enum settings parse here (Enum.Parse), and setting an entry's Value never writes
        /// the file, unlike BepInEx, whose Bind converts any supported type and whose entries save
        /// the file when set.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new();
            string current = null;
            foreach (var line in lines.Select(l => l.Trim()))
            {
                if (line.StartsWith("[")) current = line.Trim('[', ']');
                var parts = line.Split('=', 2);
                if (current == section && parts.Length == 2 && parts[0].Trim() == key)
                    return new ConfigEntry<T> { Value = (T)Enum.Parse(typeof(T), parts[1].Trim()) };
            }

            // The key is missing: append it with its default (the add-on has one section).
            if (!lines.Contains($"[{section}]")) lines.Add($"[{section}]");
            lines.AddRange(new[] { "", "## " + description, $"{key} = {defaultValue}" });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return new ConfigEntry<T> { Value = defaultValue };
        }
    }
}
