// A stand-in for ServerSync, which talks to the game's server to keep the config in step; that server
// is not rebuilt here, so this records what the plug-in registers: its entries, the locking entry,
// its name and versions.
using BepInEx.Configuration;

namespace ServerSync
{
    public class ConfigSync
    {
        public readonly string Name;
        public string DisplayName;
        public string CurrentVersion;
        public string MinimumRequiredVersion;
        public readonly List<ConfigEntryBase> ConfigEntries = new List<ConfigEntryBase>();
        public ConfigEntryBase LockingConfigEntry { get; private set; }

        public ConfigSync(string name)
        {
            Name = name;
        }

        public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry)
        {
            ConfigEntries.Add(configEntry);
            return new SyncedConfigEntry<T>(configEntry);
        }

        public void AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) where T : IConvertible
        {
            LockingConfigEntry = lockingConfig;
        }
    }

    public class SyncedConfigEntry<T>
    {
        public readonly ConfigEntry<T> SourceConfig;
        public bool SynchronizedConfig = true;

        public SyncedConfigEntry(ConfigEntry<T> sourceConfig)
        {
            SourceConfig = sourceConfig;
        }
    }
}
