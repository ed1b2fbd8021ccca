/*
 * Checks what the loaded plug-in handed to the managers and the config file: prefabs, build
 * pieces, status effects, item recipes, creature drop tables and spawn settings, and the server
 * lock entry. Every test shares the one plug-in from the "Plug-in" collection fixture, so the
 * static registries and the config file on disk are common state. Config tests edit the file and
 * then pump the main loop through RunMainLoop until the new value or a log line appears, since
 * nothing runs queued calls otherwise. Tests that change shared state put it back in finally
 * blocks.
 */
using System.Reflection;
using CreatureManager;
using CretaceousCreatures;
using ItemManager;
using PieceManager;
using ServerSync;
using StatusEffectManager;
using Xunit;

[Collection("Plug-in")]
public class PluginTests
{
    /// <summary>
    /// Log text that the tests wait for, after a saved log offset, as the sign that the plug-in has
    /// reread the file.
    /// </summary>
    private const string ReloadLine = "ReadConfigValues called";
    private readonly PluginFixture fixture;

    public PluginTests(PluginFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>
    /// Single throws when no creature or more than one has this prefab name, so a duplicate
    /// registration also fails the calling test.
    /// </summary>
    private static Creature Creature(string prefab) => CreatureManager.Creature.RegisteredCreatures.Single(creature => creature.Prefab.name == prefab);

    /// <summary>
    /// Reads the plug-in's private static ConfigSync field by reflection.
    /// </summary>
    private static ConfigSync ConfigSync => (ConfigSync)typeof(CretaceousCreaturesPlugin).GetField("ConfigSync", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    private static Item Item(string prefab) => ItemManager.Item.RegisteredItems.Single(item => item.Prefab.name == prefab);

    /// <summary>
    /// Single again, so the item must appear exactly once in the table, whether it came from the
    /// creature's own drops or from an item's DropsFrom.
    /// </summary>
    private static (string Item, CreatureManager.Range Amount, float Chance) DropOf(Creature creature, string item) =>
        creature.DropTable.Single(drop => drop.Item == item);

    // In one write, replaces in each section the first line that starts with the key.
    private void EditConfig(params (string Section, string Key, string Line)[] edits)
    {
        var lines = File.ReadAllLines(fixture.ConfigPath).ToList();
        foreach (var (section, key, line) in edits)
        {
            // FindIndex starts searching at the section's header line, and matching on key plus "
            // =" keeps a key from matching a longer key that begins with it.
            lines[lines.FindIndex(lines.IndexOf($"[{section}]"), text => text.StartsWith(key + " ="))] = line;
        }
        File.WriteAllLines(fixture.ConfigPath, lines);
    }

    [Fact]
    public void Load_RegistersTheEffectAndSoundPrefabs()
    {
        // Prefabs keep registration order, so index 0 and index 24 are the first and last of the
        // 25 registered.
        Assert.Equal(25, PrefabManager.Prefabs.Count);
        Assert.Equal("fx_dilo_tarball_hit", PrefabManager.Prefabs[0].name);
        Assert.Equal("sfx_pachy_idle", PrefabManager.Prefabs[24].name);
    }

    [Fact]
    public void BuildPieces_CarryNamesCostsCategoryAndStation()
    {
        var throne = BuildPiece.RegisteredPieces.Single(piece => piece.Prefab.name == "DinoThrone_miratix");
        Assert.Equal("Dino Throne", throne.Name.EnglishText);
        Assert.Equal(BuildPieceCategory.Furniture, throne.Category.Value);
        Assert.Equal(PieceManager.CraftingTable.Workbench, throne.Crafting.Value);
        // Tuple lists compare in order, so the cost order and each Recover flag must match
        // exactly.
        Assert.Equal(new[] { ("FineWood", 20, true), ("TrophyTrex_miratix", 1, false) }, throne.RequiredItems.Requirements);
        var rug = BuildPiece.RegisteredPieces.Single(piece => piece.Prefab.name == "DinoRug_miratix");
        Assert.Equal(new[] { ("DinoHide_miratix", 8, true), ("TrophyDilo_miratix", 1, false) }, rug.RequiredItems.Requirements);
    }

    [Fact]
    public void StatusEffects_ReachTheGameUnderTheirNames()
    {
        Assert.Equal(new[] { "Deafened", "Frightened", "Primal" }, CustomSE.RegisteredEffects.Select(effect => effect.Effect.name));
    }

    [Fact]
    public void Items_CarryTheirRecipes()
    {
        var spear = Item("PrimalSpear_miratix");
        Assert.Equal("Primal Spear", spear.Name.EnglishText);
        Assert.Equal(new[] { (ItemManager.CraftingTable.Workbench, 2) }, spear.Crafting.Stations);
        Assert.Equal(new[] { ("DinoHide_miratix", 5), ("TrophyDilo_miratix", 1), ("Flint", 1), ("Egg1_miratix", 1) }, spear.RequiredItems.Requirements);
        // Charged again for each quality level past the first, on top of RequiredItems.
        Assert.Equal(new[] { ("Egg2_miratix", 2), ("DinoHide_miratix", 4), ("TrophySpino_miratix", 1) }, spear.RequiredUpgradeItems.Requirements);
        Assert.Equal(new[] { (ItemManager.CraftingTable.Forge, 2) }, Item("DinoShield_miratix").Crafting.Stations);
        Assert.Equal(new[] { (ItemManager.CraftingTable.Cauldron, 4) }, Item("DinoStew6_miratix").Crafting.Stations);
    }

    [Fact]
    public void ItemDrops_LandOnlyOnTheCreatureTheyName()
    {
        var raptor = Creature("Dino5_miratix");
        // DropTable gives every chance from 0 to 1 whichever list it came from: an own drop of 50
        // percent is divided by 100, while a DropsFrom chance of 0.5 passes through as is.
        Assert.Equal(0.5f, DropOf(raptor, "RaptorClaw_miratix").Chance);
        Assert.Equal(0.15f, DropOf(raptor, "TrophyRaptor_miratix").Chance);
        Assert.Equal(0.1f, DropOf(raptor, "DinoHide_miratix").Chance);
        Assert.Equal(0.05f, DropOf(raptor, "Egg1_miratix").Chance);
        Assert.Equal(0.05f, DropOf(raptor, "TrophyAmber_miratix").Chance);
        Assert.DoesNotContain(Creature("Dino6_miratix").DropTable, drop => drop.Item == "TrophyAmber_miratix");
        Assert.DoesNotContain(Creature("Dino1_miratix").DropTable, drop => drop.Item == "TrophyDilo2_miratix");

        var claw = Item("RaptorClaw_miratix");
        // The sum staying at 1 shows that a DropsFrom entry whose prefab name matches no
        // registered creature lands on none.
        claw.DropsFrom.Add("Dino23_miratix", 1f, 1);
        try
        {
            Assert.Equal(1, CreatureManager.Creature.RegisteredCreatures.Sum(creature => creature.DropTable.Count(drop => drop.Item == "RaptorClaw_miratix")));
        }
        finally
        {
            // Removes the entry just added, so the shared item list is as before for the other
            // tests.
            claw.DropsFrom.Drops.RemoveAt(claw.DropsFrom.Drops.Count - 1);
        }
    }

    [Fact]
    public void Creatures_CarryNamesTamingAndDropTables()
    {
        Assert.Equal(22, CreatureManager.Creature.RegisteredCreatures.Count);
        Assert.False(Creature("Dino2_miratix").CanBeTamed);
        var plesi = Creature("Dino19_miratix");
        Assert.Equal("Plesi", plesi.Name.EnglishText);
        Assert.True(plesi.CanBeTamed);
        Assert.Equal("Bread", plesi.FoodItems);
        var meat = DropOf(plesi, "OceanDinoMeat_miratix");
        // An own drop of 3 to 6 at DropChance 100 reads as amount 3-6 and chance 1.
        Assert.Equal((3f, 6f, 1f), (meat.Amount.Min, meat.Amount.Max, meat.Chance));
        Assert.Equal(0.15f, DropOf(plesi, "TrophyPlesi_miratix").Chance);
    }

    [Fact]
    public void SpawnSettings_AreReadFromTheConfigFile()
    {
        var text = File.ReadAllText(fixture.ConfigPath);
        // Line endings are normalised first. The range is written by Range.ToString and read back
        // by splitting on " - ", so "-1000 - -5" parses as min -1000 and max -5.
        Assert.Contains("[Dino18_miratix]\n\nCanSpawn = True\n\nSpecificSpawnTime = Always\n\nRequiredAltitude = -1000 - -5\n", text.ReplaceLineEndings("\n"));
        // Biome is a flags value: Swamp 2 | BlackForest 8 gives 10.
        Assert.Equal(Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest, Creature("Dino5_miratix").SpawnSetting("Biome"));

        // The fixture's file said 50 for Dino2_miratix before the start.
        Assert.Equal(50f, Creature("Dino2_miratix").SpawnSetting("SpawnChance"));
        var dino2 = File.ReadLines(fixture.ConfigPath).SkipWhile(line => line != "[Dino2_miratix]").Skip(1).TakeWhile(line => !line.StartsWith('['));
        // A single SpawnChance line shows that Bind consumed the value the file already held,
        // rather than writing it again beside its own.
        Assert.Equal(new[] { "SpawnChance = 50" }, dino2.Where(line => line.StartsWith("SpawnChance")));
        // No value in the file, so this is the default set in code.
        Assert.Equal(10f, Creature("Dino4_miratix").SpawnSetting("SpawnChance"));

        EditConfig(("Dino1_miratix", "SpawnChance", "SpawnChance = 40"));
        // SpawnSetting returns object, so 40f.Equals passes only for a boxed float of 40, which
        // appears only once a reload run by the main loop has set it.
        Assert.True(fixture.RunMainLoop(() => 40f.Equals(Creature("Dino1_miratix").SpawnSetting("SpawnChance"))));
    }

    [Fact]
    public void LockEntry_IsWrittenSyncedAndRegisteredAsTheLock()
    {
        var text = File.ReadAllText(fixture.ConfigPath).ReplaceLineEndings("\n");
        // Sections are written in ordinal order, and '1' sorts before 'D', so the general section
        // comes first in the file.
        Assert.StartsWith("[1 - General]\n\n## If on, the configuration is locked and can be changed by server admins only. [Synced with Server]\nLock Configuration = On\n", text);
        Assert.Equal("Lock Configuration", ConfigSync.LockingConfigEntry.Key);
        Assert.Contains(ConfigSync.LockingConfigEntry, ConfigSync.ConfigEntries);
        Assert.Equal(("CretaceousCreatures", "0.0.6", "0.0.6"), (ConfigSync.DisplayName, ConfigSync.CurrentVersion, ConfigSync.MinimumRequiredVersion));
    }

    [Fact]
    public void Reload_OfABadValueLogsBothErrorsAndKeepsEveryValue()
    {
        var original = File.ReadAllText(fixture.ConfigPath);
        var start = fixture.LogLength;
        try
        {
            // Both edits go in one write. The bad float fails the conversion, and because Reload
            // converts every value before setting any, the valid Lock change is not applied
            // either.
            EditConfig(("1 - General", "Lock Configuration", "Lock Configuration = Off"), ("Dino3_miratix", "SpawnChance", "SpawnChance = Maybe"));
            Assert.True(fixture.RunMainLoop(() => fixture.LogSince(start).Contains("Please check your config entries for spelling and format!")));
            Assert.Contains("There was an issue loading your cytelor.CretaceousCreatures.cfg", fixture.LogSince(start));
            Assert.Equal(CretaceousCreaturesPlugin.Toggle.On, ConfigSync.LockingConfigEntry.BoxedValue);
        }
        finally
        {
            // Restores the file so that the next reload puts back the values the other tests
            // expect.
            File.WriteAllText(fixture.ConfigPath, original);
        }
    }

    [Fact]
    public void Reload_SkipsAFileThatIsBrieflyMissing()
    {
        var start = fixture.LogLength;
        File.Move(fixture.ConfigPath, fixture.ConfigPath + ".tmp");
        // The condition never holds, so the loop runs the full second while the file is absent.
        fixture.RunMainLoop(() => false, 1000);
        File.Move(fixture.ConfigPath + ".tmp", fixture.ConfigPath);
        Assert.True(fixture.RunMainLoop(() => fixture.LogSince(start).Contains(ReloadLine)));
        Assert.DoesNotContain("There was an issue", fixture.LogSince(start));
    }

    [Fact]
    public void Destroy_SavesEveryEntryBackToTheFile()
    {
        var start = fixture.LogLength;
        // Blanks the Lock line. Reload skips a line without '=', so the entry keeps On, and
        // Destroy must write it back from memory.
        EditConfig(("1 - General", "Lock Configuration", ""));
        Assert.True(fixture.RunMainLoop(() => fixture.LogSince(start).Contains(ReloadLine)));
        UnityEngine.Object.Destroy(fixture.Plugin);
        Assert.Contains("Lock Configuration = On", File.ReadAllText(fixture.ConfigPath));
    }
}
