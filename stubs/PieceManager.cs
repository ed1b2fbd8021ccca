// A small working replacement for PieceManager, outside code that no registry serves: it loads the
// plug-in's build pieces from the embedded asset bundle and keeps what the plug-in declares for
// each where the game reads it.
using System.Reflection;
using ItemManager;
using UnityEngine;

namespace PieceManager
{
    public enum CraftingTable
    {
        Workbench
    }

    public enum BuildPieceCategory
    {
        Furniture
    }

    public class BuildPiece
    {
        public static readonly List<BuildPiece> RegisteredPieces = new List<BuildPiece>();

        public readonly GameObject Prefab;
        public readonly LocalizeKey Name = new LocalizeKey();
        public readonly LocalizeKey Description = new LocalizeKey();
        public readonly RequiredResourcesList RequiredItems = new RequiredResourcesList();
        // The hammer tab that shows the piece.
        public readonly Setting<BuildPieceCategory> Category = new Setting<BuildPieceCategory>();
        // The station needed nearby to place the piece.
        public readonly Setting<CraftingTable> Crafting = new Setting<CraftingTable>();

        public BuildPiece(string assetBundleFileName, string prefabName, string folderName = "assets")
        {
            Prefab = PrefabManager.LoadAssetBundle(Assembly.GetCallingAssembly(), assetBundleFileName, folderName).LoadAsset<GameObject>(prefabName);
            RegisteredPieces.Add(this);
        }
    }

    public class RequiredResourcesList
    {
        // Recover says whether the item comes back when the piece is removed.
        public readonly List<(string Item, int Amount, bool Recover)> Requirements = new List<(string Item, int Amount, bool Recover)>();

        public void Add(string item, int amount, bool recover) => Requirements.Add((item, amount, recover));
    }

    public class Setting<T> where T : struct
    {
        public T? Value { get; private set; }

        public void Set(T value) => Value = value;
    }
}
