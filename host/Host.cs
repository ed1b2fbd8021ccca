// The start: it does the loader's part for the plug-in, prints what the game received, and runs
// the main loop until Enter or the end of input.
using BepInEx;
using CreatureManager;
using CretaceousCreatures;
using ItemManager;
using PieceManager;
using StatusEffectManager;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Builds the plug-in as the loader would: AddComponent runs its constructor, which opens the
    /// config file named after its GUID, and then its Awake. The spawn settings are bound only
    /// after that, so the binding sees whatever the plug-in registered while loading. The tests'
    /// fixture loads through here as well.
    /// </summary>
    public static CretaceousCreaturesPlugin Load()
    {
        var plugin = new GameObject { name = "BepInEx_Manager" }.AddComponent<CretaceousCreaturesPlugin>();
        // The game starts once every plug-in has loaded.
        Creature.BindSpawnConfig(plugin.Config);
        return plugin;
    }

    /// <summary>
    /// Returns 1 when loading throws, after writing the exception to standard error. Returns 0 once
    /// a line is entered or input ends.
    /// </summary>
    public static int Main()
    {
        CretaceousCreaturesPlugin plugin;
        try
        {
            plugin = Load();
        }
        catch (Exception e)
        {
            Console.Error.WriteLine($"CretaceousCreatures failed to load: {e}");
            return 1;
        }
        Print();
        Console.WriteLine($"Config file: {plugin.Config.ConfigFilePath}");
        Console.WriteLine("Running: edits of the config file are reloaded; press Enter to stop.");
        // ReadLine runs on a pool thread so this thread stays free to pump queued calls. At the
        // end of input it returns null, which completes the task and ends the loop the same way as
        // Enter.
        var input = Task.Run(Console.In.ReadLine);
        while (!input.IsCompleted)
        {
            // Runs every call that other threads queued through ThreadingHelper, and until it
            // does, such a caller waits in Invoke. The 50 ms sleep bounds how long a queued call
            // waits.
            ThreadingHelper.SynchronizingObject.Update();
            Thread.Sleep(50);
        }
        // Destroy sends OnDestroy to the plug-in before the process exits.
        UnityEngine.Object.Destroy(plugin);
        return 0;
    }

    private static void Print()
    {
        Console.WriteLine($"Prefabs ({PrefabManager.Prefabs.Count}): {string.Join(", ", PrefabManager.Prefabs.Select(prefab => prefab.name))}");
        foreach (var piece in BuildPiece.RegisteredPieces)
        {
            var costs = piece.RequiredItems.Requirements.Select(cost => $"{cost.Item} {cost.Amount} {(cost.Recover ? "recovered" : "not recovered")}");
            Console.WriteLine($"Piece {piece.Prefab.name} \"{piece.Name.EnglishText}\": {piece.Category.Value}, {piece.Crafting.Value}; {string.Join(", ", costs)}");
        }
        Console.WriteLine($"Status effects: {string.Join(", ", CustomSE.RegisteredEffects.Select(effect => effect.Effect.name))}");
        foreach (var item in Item.RegisteredItems)
        {
            Console.Write($"Item {item.Prefab.name} \"{item.Name.EnglishText}\"");
            // The recipe is written once per station, so an item with two stations shows its costs
            // twice and one with no station shows none.
            foreach (var (table, level) in item.Crafting.Stations)
            {
                Console.Write($": {table} level {level}; needs {Requirements(item.RequiredItems)}");
            }
            if (item.RequiredUpgradeItems.Requirements.Count > 0)
            {
                Console.Write($"; each further quality level {Requirements(item.RequiredUpgradeItems)}");
            }
            Console.WriteLine();
        }
        foreach (var creature in Creature.RegisteredCreatures)
        {
            Console.WriteLine($"Creature {creature.Prefab.name} \"{creature.Name.EnglishText}\": {(creature.CanBeTamed ? "tameable" : "not tameable")}, food {creature.FoodItems}");
            // SpawnSetting gives the config value where BindSpawnConfig bound one, and otherwise
            // the field as set in code.
            Console.WriteLine($"  spawn: {string.Join("; ", Creature.SpawnSettings.Select(setting => $"{setting} = {creature.SpawnSetting(setting)}"))}");
            Console.WriteLine($"  drops: {string.Join(", ", creature.DropTable.Select(drop => $"{drop.Item} {drop.Amount} at {drop.Chance}"))}");
        }
    }

    /// <summary>
    /// Formats each requirement as item and amount joined by commas, for example "Flint 1, Wood 2";
    /// an empty list gives an empty string.
    /// </summary>
    private static string Requirements(ItemManager.RequiredResourceList list) =>
        string.Join(", ", list.Requirements.Select(requirement => $"{requirement.Item} {requirement.Amount}"));
}
