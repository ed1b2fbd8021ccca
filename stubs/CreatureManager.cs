// A small working replacement for CreatureManager, outside code that no registry serves: it loads
// the plug-in's creatures from the embedded asset bundle, keeps their names, drops and spawn
// settings where the game reads them, and binds the spawn settings in the plug-in's config file.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using ItemManager;
using UnityEngine;

namespace CreatureManager
{
    public enum SpawnTime
    {
        Day,
        Always
    }

    public enum GlobalKey
    {
        None
    }

    public enum SpawnArea
    {
        Everywhere,
        Center
    }

    public enum Forest
    {
        Both
    }

    [TypeConverter(typeof(RangeConverter))]
    public class Range
    {
        public readonly float Min;
        public readonly float Max;

        public Range(float min, float max)
        {
            Min = min;
            Max = max;
        }

        public override string ToString() => FormattableString.Invariant($"{Min} - {Max}");
    }

    // Reads a range as the config file writes it, "min - max".
    internal class RangeConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var bounds = ((string)value).Split(" - ");
            return new Range(float.Parse(bounds[0], CultureInfo.InvariantCulture), float.Parse(bounds[1], CultureInfo.InvariantCulture));
        }
    }

    public class Drop
    {
        public Range Amount = new Range(1, 1);
        // In percent.
        public float DropChance = 100;
    }

    public class DropList
    {
        public readonly Dictionary<string, Drop> Drops = new Dictionary<string, Drop>();

        public Drop this[string item] => Drops.TryGetValue(item, out var drop) ? drop : Drops[item] = new Drop();
    }

    public class Creature
    {
        public static readonly List<Creature> RegisteredCreatures = new List<Creature>();

        // The settings that the game's spawn system reads, each bound under its own name.
        public static readonly string[] SpawnSettings =
        {
            nameof(CanSpawn), nameof(SpecificSpawnTime), nameof(RequiredAltitude), nameof(RequiredOceanDepth),
            nameof(RequiredGlobalKey), nameof(Biome), nameof(SpecificSpawnArea), nameof(GroupSize),
            nameof(CheckSpawnInterval), nameof(SpawnChance), nameof(SpawnAltitude), nameof(ForestSpawn),
            nameof(CanHaveStars), nameof(AttackImmediately), nameof(Maximum)
        };

        public readonly GameObject Prefab;
        public readonly LocalizeKey Name = new LocalizeKey();
        public readonly DropList Drops = new DropList();
        public bool CanBeTamed;
        public string FoodItems;
        public bool ConfigurationEnabled;
        public bool CanSpawn = true;
        public SpawnTime SpecificSpawnTime = SpawnTime.Always;
        public Range RequiredAltitude = new Range(5, 1000);
        public Range RequiredOceanDepth = new Range(0, 0);
        public GlobalKey RequiredGlobalKey = GlobalKey.None;
        public Heightmap.Biome Biome = Heightmap.Biome.Meadows;
        public SpawnArea SpecificSpawnArea = SpawnArea.Everywhere;
        public Range GroupSize = new Range(1, 1);
        public int CheckSpawnInterval = 600;
        public float SpawnChance = 100;
        public float SpawnAltitude = 0.5f;
        public Forest ForestSpawn = Forest.Both;
        public bool CanHaveStars = true;
        public bool AttackImmediately;
        public int Maximum = 1;

        private readonly Dictionary<string, ConfigEntryBase> spawnConfig = new Dictionary<string, ConfigEntryBase>();

        public Creature(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            Prefab = PrefabManager.LoadAssetBundle(Assembly.GetCallingAssembly(), assetBundleFileName, folderName).LoadAsset<GameObject>(prefabName);
            RegisteredCreatures.Add(this);
        }

        public LocalizeKey Localize() => Name;

        // The game reads a spawn setting from its config entry once one is bound.
        public object SpawnSetting(string setting) =>
            spawnConfig.TryGetValue(setting, out var entry) ? entry.BoxedValue : typeof(Creature).GetField(setting).GetValue(this);

        // The drop table as the game gets it: the creature's own drops, then each item's DropsFrom
        // that names this prefab; chance from 0 to 1.
        public IEnumerable<(string Item, Range Amount, float Chance)> DropTable =>
            Drops.Drops.Select(drop => (drop.Key, drop.Value.Amount, drop.Value.DropChance / 100))
                .Concat(Item.RegisteredItems.SelectMany(item => item.DropsFrom.Drops
                    .Where(drop => drop.Creature == Prefab.name)
                    .Select(drop => (item.Prefab.name, new Range(drop.Amount, drop.Amount), drop.Chance))));

        /// <summary>
        /// Runs when the game starts, after the plug-in has loaded: the spawn settings of each
        /// creature with ConfigurationEnabled are bound in a section of its prefab name, the values
        /// set in code being the defaults, and written in one save.
        /// </summary>
        public static void BindSpawnConfig(ConfigFile config)
        {
            var bind = typeof(ConfigFile).GetMethod(nameof(ConfigFile.Bind));
            var saveOnConfigSet = config.SaveOnConfigSet;
            config.SaveOnConfigSet = false;
            foreach (var creature in RegisteredCreatures.Where(creature => creature.ConfigurationEnabled))
            {
                foreach (var field in SpawnSettings.Select(typeof(Creature).GetField))
                {
                    creature.spawnConfig[field.Name] = (ConfigEntryBase)bind.MakeGenericMethod(field.FieldType)
                        .Invoke(config, new[] { creature.Prefab.name, field.Name, field.GetValue(creature), null });
                }
            }
            config.SaveOnConfigSet = saveOnConfigSet;
            config.Save();
        }
    }
}
