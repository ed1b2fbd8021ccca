// A small working replacement for ItemManager, outside code that no registry serves: it loads the
// plug-in's prefabs and items from the asset bundle embedded in the plug-in and keeps what the
// plug-in declares where the game reads it.
using System.Reflection;
using UnityEngine;

namespace ItemManager
{
    public enum CraftingTable
    {
        Workbench,
        Forge,
        Cauldron
    }

    public static class PrefabManager
    {
        // The game's list of prefabs.
        public static readonly List<GameObject> Prefabs = new List<GameObject>();

        private static readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

        public static GameObject RegisterPrefab(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            var prefab = LoadAssetBundle(Assembly.GetCallingAssembly(), assetBundleFileName, folderName).LoadAsset<GameObject>(prefabName);
            Prefabs.Add(prefab);
            return prefab;
        }

        /// <summary>
        /// Every manager loads through here, so each bundle is read once from the plug-in's
        /// embedded resource folderName/assetBundleFileName.
        /// </summary>
        internal static AssetBundle LoadAssetBundle(Assembly assembly, string assetBundleFileName, string folderName)
        {
            var resource = assembly.GetManifestResourceNames().SingleOrDefault(name => name.EndsWith($"{folderName}.{assetBundleFileName}"))
                ?? throw new FileNotFoundException($"The asset bundle {folderName}/{assetBundleFileName} is not embedded in {assembly.GetName().Name}");
            var key = assembly.FullName + "/" + resource;
            if (!bundles.TryGetValue(key, out var bundle))
            {
                bundles[key] = bundle = AssetBundle.LoadFromStream(assembly.GetManifestResourceStream(resource));
            }
            return bundle;
        }
    }

    public class LocalizeKey
    {
        public string EnglishText { get; private set; }

        public void English(string text) => EnglishText = text;
    }

    public class Item
    {
        public static readonly List<Item> RegisteredItems = new List<Item>();

        public readonly GameObject Prefab;
        public readonly LocalizeKey Name = new LocalizeKey();
        public readonly LocalizeKey Description = new LocalizeKey();
        public readonly CraftingStationList Crafting = new CraftingStationList();
        public readonly RequiredResourceList RequiredItems = new RequiredResourceList();
        // Charged again for each quality level past the first.
        public readonly RequiredResourceList RequiredUpgradeItems = new RequiredResourceList();
        public readonly DropTargets DropsFrom = new DropTargets();

        public Item(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            Prefab = PrefabManager.LoadAssetBundle(Assembly.GetCallingAssembly(), assetBundleFileName, folderName).LoadAsset<GameObject>(prefabName);
            RegisteredItems.Add(this);
        }
    }

    public class CraftingStationList
    {
        // Level is the minimum level of the station needed to craft the item.
        public readonly List<(CraftingTable Table, int Level)> Stations = new List<(CraftingTable Table, int Level)>();

        public void Add(CraftingTable table, int level) => Stations.Add((table, level));
    }

    public class RequiredResourceList
    {
        public readonly List<(string Item, int Amount)> Requirements = new List<(string Item, int Amount)>();

        public void Add(string item, int amount) => Requirements.Add((item, amount));
    }

    public class DropTargets
    {
        // Chance is from 0 to 1. The game finds each creature by prefab name: see CreatureManager's DropTable.
        public readonly List<(string Creature, float Chance, int Amount)> Drops = new List<(string Creature, float Chance, int Amount)>();

        public void Add(string creatureName, float chance, int amount = 1) => Drops.Add((creatureName, chance, amount));
    }
}
