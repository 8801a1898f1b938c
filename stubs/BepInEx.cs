// Plain stand-in for the BepInEx mod loader: only the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string Guid;
        public readonly string Name;

        public BepInPlugin(string guid, string name, string version)
        {
            Guid = guid;
            Name = name;
        }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected readonly ManualLogSource Logger;
        protected readonly ConfigFile Config;

        protected BaseUnityPlugin()
        {
            BepInPlugin plugin = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(plugin.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", plugin.Guid + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public ConfigFile(string path)
        {
            string section = "";
            foreach (string raw in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string line = raw.Trim();
                int i = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2);
                }
                else if (i > 0 && !line.StartsWith("#"))
                {
                    _values[section + "\n" + line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
                }
            }
        }

        /// <summary>
        /// Unlike BepInEx, whose Bind saves the file with the default written in, this stub only
        /// reads: the description is ignored and nothing is written back.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            ConfigEntry<T> entry = new ConfigEntry<T>();
            entry.Value = _values.TryGetValue(section + "\n" + key, out string text)
                ? (T)Convert.ChangeType(text, typeof(T))
                : defaultValue;
            return entry;
        }
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string _sourceName;

        public ManualLogSource(string sourceName)
        {
            _sourceName = sourceName;
        }

        public void LogInfo(object data)
        {
            Console.WriteLine("[Info:" + _sourceName + "] " + data);
        }

        public void LogDebug(object data)
        {
            Console.WriteLine("[Debug:" + _sourceName + "] " + data);
        }
    }
}
