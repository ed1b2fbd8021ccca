// A stand-in for BepInEx, the mod loader that hosts the plug-in in the game; it can't be had here.
// It holds the members that the plug-in calls, doing their work for real on this machine.
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using BepInEx.Configuration;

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

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            // Passes saveOnInit as true, so a missing file is written at once; BepInEx passes
            // false and writes the file only on its first save.
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, info.GUID + ".cfg"), true);
        }

        public ConfigFile Config { get; }
    }

    public static class Paths
    {
        // The game folder is the current directory when the loader starts.
        public static string ConfigPath { get; } = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
    }

    /// <summary>
    /// Calls queued from other threads run on the main thread when the host's main loop calls Update.
    /// </summary>
    public class ThreadingHelper : ISynchronizeInvoke
    {
        public static ThreadingHelper SynchronizingObject { get; } = new ThreadingHelper();

        private readonly int mainThreadId = Environment.CurrentManagedThreadId;
        private readonly ConcurrentQueue<Task<object>> queue = new ConcurrentQueue<Task<object>>();

        public bool InvokeRequired => Environment.CurrentManagedThreadId != mainThreadId;

        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            var call = new Task<object>(() => method.DynamicInvoke(args));
            queue.Enqueue(call);
            return call;
        }

        public object EndInvoke(IAsyncResult result) => ((Task<object>)result).Result;

        public object Invoke(Delegate method, object[] args) =>
            InvokeRequired ? EndInvoke(BeginInvoke(method, args)) : method.DynamicInvoke(args);

        /// <summary>
        /// In BepInEx, Unity updates the helper each frame. Here the queue runs only when the host
        /// or a test calls Update, and until then an Invoke from another thread blocks.
        /// </summary>
        public void Update()
        {
            while (queue.TryDequeue(out var call))
            {
                call.RunSynchronously();
            }
        }
    }
}

namespace BepInEx.Logging
{
    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) => new ManualLogSource(sourceName);
    }

    public class ManualLogSource
    {
        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public string SourceName { get; }

        public void LogDebug(object data) => Log("Debug", data);

        public void LogError(object data) => Log("Error", data);

        private void Log(string level, object data) => Console.WriteLine($"[{level,-7}:{SourceName}] {data}");
    }
}

namespace BepInEx.Configuration
{
    /// <summary>
    /// The settings file: sections in brackets, each entry as Key = Value under its description.
    /// Values the file holds for keys nothing has bound yet are kept, so a later Bind finds them
    /// and a Save writes them back.
    /// </summary>
    public class ConfigFile
    {
        private readonly Dictionary<(string Section, string Key), ConfigEntryBase> entries = new Dictionary<(string Section, string Key), ConfigEntryBase>();
        private readonly Dictionary<(string Section, string Key), string> orphanedEntries = new Dictionary<(string Section, string Key), string>();

        public ConfigFile(string configPath, bool saveOnInit)
        {
            ConfigFilePath = configPath;
            if (File.Exists(configPath))
            {
                Reload();
            }
            else if (saveOnInit)
            {
                Save();
            }
        }

        public string ConfigFilePath { get; }

        public bool SaveOnConfigSet { get; set; } = true;

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            if (entries.TryGetValue((section, key), out var existing))
            {
                return (ConfigEntry<T>)existing;
            }
            var entry = new ConfigEntry<T>(section, key, defaultValue, configDescription);
            if (orphanedEntries.Remove((section, key), out var text))
            {
                entry.Value = (T)FromText(text, typeof(T));
            }
            entries[(section, key)] = entry;
            if (SaveOnConfigSet)
            {
                Save();
            }
            return entry;
        }

        public void Reload()
        {
            var values = new Dictionary<ConfigEntryBase, object>();
            var orphans = new Dictionary<(string Section, string Key), string>();
            var section = "";
            foreach (var rawLine in File.ReadAllLines(ConfigFilePath))
            {
                var line = rawLine.Trim();
                if (line.StartsWith('[') && line.EndsWith(']'))
                {
                    section = line[1..^1];
                    continue;
                }
                var pair = line.Split('=', 2);
                if (line.StartsWith('#') || pair.Length != 2)
                {
                    continue;
                }
                var key = (section, pair[0].Trim());
                if (entries.TryGetValue(key, out var entry))
                {
                    // In this stub, a value that can't be converted throws here and Reload stops.
                    // BepInEx instead logs a warning for that entry and still sets the others.
                    values[entry] = FromText(pair[1].Trim(), entry.SettingType);
                }
                else
                {
                    orphans[key] = pair[1].Trim();
                }
            }
            // Every value is read before any is set, so a bad one leaves all entries as they were.
            foreach (var (entry, value) in values)
            {
                entry.BoxedValue = value;
            }
            foreach (var (key, text) in orphans)
            {
                orphanedEntries[key] = text;
            }
        }

        public void Save()
        {
            // Unlike BepInEx, this writes no file header and no setting type, default value or
            // acceptable value lines, only the description.
            var lines = entries.Values
                .Select(entry => (entry.Section, entry.Key, Text: ToText(entry.BoxedValue, entry.SettingType), entry.Description?.Description))
                .Concat(orphanedEntries.Select(orphan => (orphan.Key.Section, orphan.Key.Key, Text: orphan.Value, Description: (string)null)));
            var text = new StringBuilder();
            foreach (var section in lines.GroupBy(line => line.Section).OrderBy(section => section.Key, StringComparer.Ordinal))
            {
                text.AppendLine($"[{section.Key}]").AppendLine();
                foreach (var line in section)
                {
                    if (!string.IsNullOrEmpty(line.Description))
                    {
                        text.AppendLine("## " + line.Description);
                    }
                    text.AppendLine($"{line.Key} = {line.Text}").AppendLine();
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            File.WriteAllText(ConfigFilePath, text.ToString());
        }

        private static object FromText(string text, Type type) => TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);

        private static string ToText(object value, Type type) => TypeDescriptor.GetConverter(type).ConvertToInvariantString(value);
    }

    public abstract class ConfigEntryBase
    {
        protected ConfigEntryBase(string section, string key, ConfigDescription description)
        {
            Section = section;
            Key = key;
            Description = description;
        }

        public string Section { get; }
        public string Key { get; }
        public ConfigDescription Description { get; }
        public abstract Type SettingType { get; }
        public abstract object BoxedValue { get; set; }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        internal ConfigEntry(string section, string key, T value, ConfigDescription description) : base(section, key, description)
        {
            Value = value;
        }

        /// <summary>
        /// Setting Value here neither clamps to the description's acceptable values nor raises
        /// SettingChanged nor saves; BepInEx's ConfigEntry does all three.
        /// </summary>
        public T Value { get; set; }

        public override Type SettingType => typeof(T);

        public override object BoxedValue
        {
            get => Value;
            set => Value = (T)value;
        }
    }

    public class ConfigDescription
    {
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
        {
            Description = description;
            AcceptableValues = acceptableValues;
            Tags = tags;
        }

        public string Description { get; }
        public AcceptableValueBase AcceptableValues { get; }
        public object[] Tags { get; }
    }

    public abstract class AcceptableValueBase
    {
        protected AcceptableValueBase(Type valueType)
        {
            ValueType = valueType;
        }

        public Type ValueType { get; }

        public abstract object Clamp(object value);

        public abstract bool IsValid(object value);

        public abstract string ToDescriptionString();
    }

    public struct KeyboardShortcut
    {
        public static readonly IEnumerable<UnityEngine.KeyCode> AllKeyCodes = Enum.GetValues<UnityEngine.KeyCode>();
    }
}
