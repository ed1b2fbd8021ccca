/*
 * Adds dinosaur creatures, their drops, meats and stews, bone gear, two build pieces, three status
 * effects and their sounds and effects to the game, all loaded from one asset bundle named "dino".
 * Awake does everything in one pass: it creates the server lock setting, hands each prefab to
 * ItemManager, PieceManager, StatusEffectManager or CreatureManager, then applies Harmony patches
 * and starts a config file watcher. Recipes and drop tables point at items and creatures only by
 * prefab name strings, so renaming a prefab means changing every string that mentions it. After
 * startup, edits to the config file on disk trigger a reload, and the config is saved when the
 * plugin object is destroyed.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using ItemManager;
using JetBrains.Annotations;
using ServerSync;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using BepInEx.Logging;
using StatusEffectManager;

namespace CretaceousCreatures
{
    /// <summary>
    /// BepInEx finds and loads the plugin through this attribute. The GUID built from the author
    /// and mod name also names the Harmony instance, the ConfigSync instance and the config file,
    /// so changing either constant changes all of them at once.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    public class CretaceousCreaturesPlugin : BaseUnityPlugin
    {

        /// <summary>
        /// Harmony instance registered under the plugin GUID; the PatchAll call at the end of Awake
        /// applies the patch classes in this assembly through it.
        /// </summary>
        private readonly Harmony _harmony = new Harmony(ModGUID);

        /// <summary>
        /// Used as the log source name and as the ConfigSync display name as well as in the GUID.
        /// </summary>
        internal const string ModName = "CretaceousCreatures";
        /// <summary>
        /// Feeds both CurrentVersion and MinimumRequiredVersion of ConfigSync. Any bump here
        /// therefore raises the lowest version ServerSync accepts to the same value.
        /// </summary>
        internal const string ModVersion = "0.0.6";
        internal const string Author = "cytelor";
        /// <summary>
        /// Concatenated at compile time as author, a dot, then mod name. BepInEx names a plugin's
        /// config file after its GUID, which is why ConfigFileName is derived from this same value.
        /// </summary>
        private const string ModGUID = Author + "." + ModName;
        /// <summary>
        /// File name that SetupWatcher filters on. It has to equal the name of the file behind this
        /// plugin's Config, or edits to that file would never trigger a reload.
        /// </summary>
        private static string ConfigFileName = ModGUID + ".cfg";
        /// <summary>
        /// Absolute path of the config file, joined with the platform's separator character.
        /// ReadConfigValues checks that this exact file exists before it reloads.
        /// </summary>
        private static string ConfigFileFullPath = BepInEx.Paths.ConfigPath + Path.DirectorySeparatorChar + ConfigFileName;
        internal static string ConnectionError = "";

        /// <summary>
        /// Log source named after the mod. ReadConfigValues writes its debug line and its error
        /// lines here.
        /// </summary>
        public static readonly ManualLogSource CretaceousCreaturesLogger =
            BepInEx.Logging.Logger.CreateLogSource(ModName);

        /// <summary>
        /// One ServerSync instance for the whole plugin. Every entry made through config&lt;T&gt;
        /// is added to it, and the lock entry created first in Awake decides whether clients may
        /// change synced values.
        /// </summary>
        private static readonly ConfigSync ConfigSync = new ConfigSync(ModGUID)
            { DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion };

        public Texture2D tex;

        private Sprite mySprite;
        private SpriteRenderer sr;
        /// <summary>
        /// Holds the lock entry. The null-forgiving initializer only silences nullable warnings;
        /// the field stays null until Awake assigns it.
        /// </summary>
        private static ConfigEntry<Toggle> _serverConfigLocked = null!;

        /// <summary>
        /// Runs once when BepInEx creates the plugin. Each pair of braces below keeps one
        /// registration in its own scope, which is what lets the names Resources and New_creature
        /// be declared again and again. Items, pieces and creatures refer to each other only by
        /// name, so the blocks can be reordered, but the lock entry comes first and the Harmony
        /// patching and file watcher come last.
        /// </summary>
        public void Awake()
        {

            // Defaults to On. Because it goes through config<T> with the synced default, the
            // description gains the " [Synced with Server]" suffix and the entry is added to
            // ConfigSync before it is made the locking entry.
            _serverConfigLocked = config("1 - General", "Lock Configuration", Toggle.On,
                    "If on, the configuration is locked and can be changed by server admins only.");
                // Makes this entry the lock for every synced setting; as its description says,
                // when it is On only server admins can change them.
                ConfigSync.AddLockingConfigEntry(_serverConfigLocked);

            {
                // Each call registers one effect or sound prefab from the "assets" folder of the
                // "dino" bundle. The name must match the asset name inside the bundle exactly.
                // These first six belong to the dilo sound set.
                var effect = ItemManager.PrefabManager.RegisterPrefab("dino", "fx_dilo_tarball_hit", "assets");
                var sound = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_dilo_hit", "assets");
                var sound1 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_dilo_alerted", "assets");
                var sound2 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_dilo_roar", "assets");
                var sound3 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_dilo_idle", "assets");
                var sound4 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_dilo_attack", "assets");

                // Raptor sounds. This set has an extra area attack sound that the other creatures'
                // sets lack.
                var sound5 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_raptor_hit", "assets");
                var sound6 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_raptor_alerted", "assets");
                var sound7 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_raptor_roar", "assets");
                var sound8 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_raptor_idle", "assets");
                var sound9 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_raptor_attack", "assets");
                var sound10 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_raptor_attack_aoe", "assets");

                // Gig sounds: the same five roles as the dilo set, hit, alerted, roar, idle and
                // attack.
                var sound11 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_gig_hit", "assets");
                var sound12 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_gig_alerted", "assets");
                var sound13 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_gig_roar", "assets");
                var sound14 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_gig_idle", "assets");
                var sound15 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_gig_attack", "assets");

                // The trex set has no roar sound. Instead it adds a separate footstep sound and
                // footstep visual effect, registered right below.
                var sound16 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_trex_hit", "assets");
                var sound17 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_trex_alerted", "assets");
                var sound18 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_trex_idle", "assets");
                var sound19 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_trex_attack", "assets");
                var footstepEffect = ItemManager.PrefabManager.RegisterPrefab("dino", "vfx_trex_footstep", "assets");
                var footstepSound = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_trex_footstep", "assets");

                // The pachy set registers only alerted and idle sounds.
                var sound24 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_pachy_alerted", "assets");
                var sound25 = ItemManager.PrefabManager.RegisterPrefab("dino", "sfx_pachy_idle", "assets");
            }
            {
                // PieceManager build pieces. The third argument of RequiredItems.Add marks whether
                // the material is given back when the piece is taken down: here the 20 FineWood
                // are returned but the trex trophy is not.
                PieceManager.BuildPiece Piece = new PieceManager.BuildPiece("dino", "DinoThrone_miratix", "assets");
                Piece.Name.English("Dino Throne");
                Piece.Description.English("A throne worthy of a Dino slayer");
                Piece.RequiredItems.Add("FineWood", 20, true);
                Piece.RequiredItems.Add("TrophyTrex_miratix", 1, false);
                // Furniture tab of the build menu; placing it needs a Workbench nearby.
                Piece.Category.Set(PieceManager.BuildPieceCategory.Furniture);
                Piece.Crafting.Set(PieceManager.CraftingTable.Workbench);

                // The rug needs 8 hide, which is returned on removal, and one dilo trophy, which
                // is not. Both trophy pieces therefore use up a trophy that drops only from a
                // single creature prefab.
                PieceManager.BuildPiece Piece2 = new PieceManager.BuildPiece("dino", "DinoRug_miratix", "assets");
                Piece2.Name.English("Dino Rug");
                Piece2.Description.English("A rug worthy of a Dino slayer (placeholder)");
                Piece2.RequiredItems.Add("DinoHide_miratix", 8, true);
                Piece2.RequiredItems.Add("TrophyDilo_miratix", 1, false);
                Piece2.Category.Set(PieceManager.BuildPieceCategory.Furniture);
                Piece2.Crafting.Set(PieceManager.CraftingTable.Workbench);

            }
            
                // Three status effects created from the bundle by name. They get no name,
                // description or trigger in this file, so what they do is set by the asset data
                // alone.
                StatusEffectManager.CustomSE Deafened = new StatusEffectManager.CustomSE("dino", "Deafened", "assets");
                StatusEffectManager.CustomSE Frightened = new StatusEffectManager.CustomSE("dino", "Frightened", "assets");
                StatusEffectManager.CustomSE Primal = new StatusEffectManager.CustomSE("dino", "Primal", "assets");
            {
                // Trike helmet: made at a Workbench of level 1 from 5 hide and 1 triceratops
                // trophy. Each upgrade step asks for 4 hide and another trophy, and that trophy
                // drops at 0.15f from Dino9_miratix or Dino22_miratix.
                var adorn2 = new ItemManager.Item("dino", "HelmetTrike_miratix", "assets");
                adorn2.Name.English("Trike Helmet");
                adorn2.Description.English("A helmet made from bone");
                // The second argument of Crafting.Add is the station level required, here 1.
                adorn2.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
                adorn2.RequiredItems.Add("DinoHide_miratix", 5);
                adorn2.RequiredItems.Add("TrophyTrike_miratix", 1);
                adorn2.RequiredUpgradeItems.Add("DinoHide_miratix", 4);
                adorn2.RequiredUpgradeItems.Add("TrophyTrike_miratix", 1);
            }
            {
                // Giga helmet: the same costs as the trike helmet, but its trophy drops from
                // Dino2_miratix alone, at 0.15f, and that prefab allows at most one at a time.
                var adorn3 = new ItemManager.Item("dino", "HelmetGig_miratix", "assets");
                adorn3.Name.English("Giga Helmet");
                adorn3.Description.English("A helmet made from bone");
                adorn3.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
                adorn3.RequiredItems.Add("DinoHide_miratix", 5);
                adorn3.RequiredItems.Add("TrophyGig_miratix", 1);
                adorn3.RequiredUpgradeItems.Add("DinoHide_miratix", 4);
                adorn3.RequiredUpgradeItems.Add("TrophyGig_miratix", 1);
            }
            {
                // The knife's upgrade needs a Pteranodon trophy, so upgrading it depends on
                // Dino12_miratix having spawned and dropped one.
                var weapon13 = new ItemManager.Item("dino", "PrimalKnife_miratix", "assets");
                weapon13.Name.English("Primal Knife");
                weapon13.Description.English("A simple knife made with stone");
                weapon13.Crafting.Add(ItemManager.CraftingTable.Workbench, 1);
                weapon13.RequiredItems.Add("DinoHide_miratix", 3);
                weapon13.RequiredItems.Add("Resin", 2);
                weapon13.RequiredItems.Add("Stone", 3);
                weapon13.RequiredItems.Add("Wood", 5);
                weapon13.RequiredUpgradeItems.Add("DinoHide_miratix", 3);
                weapon13.RequiredUpgradeItems.Add("Stone", 4);
                weapon13.RequiredUpgradeItems.Add("TrophyTera_miratix", 1);
            }
            {
                // Spear at a level 2 Workbench. Both eggs drop at 0.05f from six prefabs, so the
                // two Egg2 for an upgrade need about 40 kills of those prefabs on average. The
                // spino trophy for the upgrade drops only from Dino3_miratix.
                var weapon14 = new ItemManager.Item("dino", "PrimalSpear_miratix", "assets");
                weapon14.Name.English("Primal Spear");
                weapon14.Description.English("A spear made from flesh and bone");
                weapon14.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
                weapon14.RequiredItems.Add("DinoHide_miratix", 5);
                weapon14.RequiredItems.Add("TrophyDilo_miratix", 1);
                weapon14.RequiredItems.Add("Flint", 1);
                weapon14.RequiredItems.Add("Egg1_miratix", 1);
                weapon14.RequiredUpgradeItems.Add("Egg2_miratix", 2);
                weapon14.RequiredUpgradeItems.Add("DinoHide_miratix", 4);
                weapon14.RequiredUpgradeItems.Add("TrophySpino_miratix", 1);
            }
            {
                // The shield is the only item here made at a Forge (level 2). It takes the
                // stegosaurus trophy from Dino8_miratix and is upgraded with the raptor trophy
                // from Dino5_miratix or Dino6_miratix.
                var weapon15 = new ItemManager.Item("dino", "DinoShield_miratix", "assets");
                weapon15.Name.English("Primal Shield");
                weapon15.Description.English("A shield made from flesh and bone");
                weapon15.Crafting.Add(ItemManager.CraftingTable.Forge, 2);
                weapon15.RequiredItems.Add("DinoHide_miratix", 5);
                weapon15.RequiredItems.Add("TrophySteg_miratix", 1);
                weapon15.RequiredItems.Add("FineWood", 1);
                weapon15.RequiredItems.Add("Egg1_miratix", 1);
                weapon15.RequiredUpgradeItems.Add("Egg2_miratix", 1);
                weapon15.RequiredUpgradeItems.Add("DinoHide_miratix", 4);
                weapon15.RequiredUpgradeItems.Add("TrophyRaptor_miratix", 1);
            }
            {
                // Hide is the shared material: every recipe here except the Dino Throne and Marine
                // Slop needs it. Each of the 22 creature prefabs drops one at a chance of 0.1f, so
                // about one kill in ten. Five hide for a helmet takes about 50 kills on average.
                var resource = new ItemManager.Item("dino", "DinoHide_miratix", "assets");
                resource.Name.English("Dinohide");
                resource.Description.English("a piece of dinohide");
                resource.DropsFrom.Add("Dino1_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino2_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino3_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino4_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino5_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino6_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino7_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino8_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino9_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino10_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino11_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino12_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino13_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino14_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino15_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino16_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino17_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino18_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino19_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino20_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino21_miratix", 0.1f, 1);
                resource.DropsFrom.Add("Dino22_miratix", 0.1f, 1);
            }
            {
                // The first Cauldron stew, at level 1, made from the small raw meat that most land
                // creatures drop.
                var cons = new ItemManager.Item("dino", "DinoStew_miratix", "assets");
                cons.Name.English("Dino Stew");
                cons.Description.English("A bowl of delicious dino stew");
                cons.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
                cons.RequiredItems.Add("DinoMeat_miratix", 2);
                cons.RequiredItems.Add("DinoHide_miratix", 2);
                cons.RequiredItems.Add("MushroomYellow", 1);
            }
            {
                // Dilo stew uses up a trophy as an ingredient, so it competes with the rug and the
                // spear for the dilo trophies from Dino1_miratix.
                var cons1 = new ItemManager.Item("dino", "DinoStew2_miratix", "assets");
                cons1.Name.English("Dilo Stew");
                cons1.Description.English("A bowl of dilo stew");
                cons1.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
                cons1.RequiredItems.Add("DinoMeat_miratix", 2);
                cons1.RequiredItems.Add("DinoHide_miratix", 2);
                cons1.RequiredItems.Add("TrophyDilo_miratix", 1);
                cons1.RequiredItems.Add("MushroomYellow", 2);
            }
            {
                // Needs a level 2 Cauldron and uses up a raptor trophy, the same trophy the shield
                // upgrade needs.
                var cons2 = new ItemManager.Item("dino", "DinoStew3_miratix", "assets");
                cons2.Name.English("Raptor Soup");
                cons2.Description.English("A bowl of delicious Raptor soup");
                cons2.Crafting.Add(ItemManager.CraftingTable.Cauldron, 2);
                cons2.RequiredItems.Add("DinoMeat_miratix", 2);
                cons2.RequiredItems.Add("DinoHide_miratix", 2);
                cons2.RequiredItems.Add("TrophyRaptor_miratix", 1);
                cons2.RequiredItems.Add("Carrot", 1);
            }
            {
                // Needs a level 3 Cauldron. It takes a spino trophy, which drops at the odd chance
                // of 0.12f, about one kill in eight and a third.
                var cons3 = new ItemManager.Item("dino", "DinoStew4_miratix", "assets");
                cons3.Name.English("Spino Broth");
                cons3.Description.English("A bowl of delicious Spinosaurus broth");
                cons3.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
                cons3.RequiredItems.Add("DinoMeat_miratix", 2);
                cons3.RequiredItems.Add("DinoHide_miratix", 2);
                cons3.RequiredItems.Add("TrophySpino_miratix", 1);
                cons3.RequiredItems.Add("Turnip", 1);
            }
            {
                // The only stew that uses big meat without a trophy, at a level 1 Cauldron.
                var cons4 = new ItemManager.Item("dino", "DinoStew5_miratix", "assets");
                cons4.Name.English("Dino Chunky stew");
                cons4.Description.English("A bowl of delicious chunky dino stew");
                cons4.Crafting.Add(ItemManager.CraftingTable.Cauldron, 1);
                cons4.RequiredItems.Add("DinoMeatBig_miratix", 2);
                cons4.RequiredItems.Add("DinoHide_miratix", 2);
                cons4.RequiredItems.Add("MushroomYellow", 1);
                cons4.RequiredItems.Add("Onion", 1);
            }
            {
                // Trex broth needs a level 4 Cauldron, the highest Cauldron level any recipe here
                // asks for. It shares the trex trophy with the Dino Throne.
                var cons5 = new ItemManager.Item("dino", "DinoStew6_miratix", "assets");
                cons5.Name.English("Trex Broth");
                cons5.Description.English("A bowl of delicious trex broth");
                cons5.Crafting.Add(ItemManager.CraftingTable.Cauldron, 4);
                cons5.RequiredItems.Add("DinoMeatBig_miratix", 2);
                cons5.RequiredItems.Add("DinoHide_miratix", 2);
                cons5.RequiredItems.Add("TrophyTrex_miratix", 1);
                cons5.RequiredItems.Add("Barley", 1);

            }
            {
                // Marine Slop is the only stew made from ocean meat, and that meat is dropped only
                // by Dino19_miratix and Dino21_miratix.
                var cons6 = new ItemManager.Item("dino", "DinoStew7_miratix", "assets");
                cons6.Name.English("Marine Slop");
                cons6.Description.English("A bowl of ferocious delight");
                cons6.Crafting.Add(ItemManager.CraftingTable.Cauldron, 3);
                cons6.RequiredItems.Add("OceanDinoMeat_miratix", 2);
                cons6.RequiredItems.Add("Onion", 2);
                cons6.RequiredItems.Add("Mushroom", 1);
            }
            {
                // The meat items get only a name and description here. Raw small meat comes from
                // the creatures' Drops entries below; no recipe or drop in this file produces any
                // of the cooked kinds.
                var Resources = new ItemManager.Item("dino", "DinoMeat_miratix", "assets");
                Resources.Name.English("Raw Dinosaur meat");
                Resources.Description.English("a piece of uncooked meat");
            }
            {
                // Cooked version of the small meat. Nothing in this file drops it or crafts it.
                var Resources = new ItemManager.Item("dino", "DinoMeatCooked_miratix", "assets");
                Resources.Name.English("Cooked Dinosaur meat");
                Resources.Description.English("a piece of cooked meat");
            }
            {
                // Big raw meat drops from Dino2_miratix, Dino3_miratix, Dino4_miratix,
                // Dino10_miratix, Dino14_miratix, Dino16_miratix and Dino22_miratix. The chunky
                // stew and trex broth each need 2.
                var Resources = new ItemManager.Item("dino", "DinoMeatBig_miratix", "assets");
                Resources.Name.English("Big Raw Dinosaur meat");
                Resources.Description.English("a piece of uncooked meat");
            }
            {
                var Resources = new ItemManager.Item("dino", "DinoMeatCookedBig_miratix", "assets");
                Resources.Name.English("Big Cooked Dinosaur meat");
                Resources.Description.English("a piece of cooked meat");
            }
            {
                // Ocean meat comes from the two ocean prefabs, 3 to 6 per Dino19_miratix kill and
                // 3 to 5 per Dino21_miratix kill. One kill therefore always covers the 2 needed
                // for Marine Slop.
                var Resources = new ItemManager.Item("dino", "OceanDinoMeat_miratix", "assets");
                Resources.Name.English("Ocean Dinosaur meat");
                Resources.Description.English("a piece of uncooked meat");
            }
            {
                // Cooked ocean meat has no drop or recipe in this file.
                var Resources = new ItemManager.Item("dino", "OceanDinoMeatCooked_miratix", "assets");
                Resources.Name.English("Cooked Ocean Dinosaur meat");
                Resources.Description.English("a nice hunk of cooked meat");
            }
            {
                // Both egg kinds drop only from Dino1_miratix through Dino6_miratix, at a chance
                // of 0.05f each. That is roughly one kill in twenty per egg kind.
                var Resources = new ItemManager.Item("dino", "Egg1_miratix", "assets");
                // The red egg goes into the spear and the shield as an ingredient. At 0.05f,
                // getting one takes twenty kills on average.
                Resources.Name.English("Red Dinosaur Egg");
                Resources.Description.English("An egg from a prehistoric beast");
                Resources.DropsFrom.Add("Dino1_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino2_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino3_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino4_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino5_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino6_miratix", 0.05f, 1);
            }
            {
                // The grey egg is needed only for upgrades: 2 per spear upgrade step and 1 per
                // shield upgrade step.
                var Resources = new ItemManager.Item("dino", "Egg2_miratix", "assets");
                Resources.Name.English("Grey Dinosaur Egg");
                Resources.Description.English("An egg from a prehistoric beast");
                Resources.DropsFrom.Add("Dino1_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino2_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino3_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino4_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino5_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino6_miratix", 0.05f, 1);
            }
            {
                // At a chance of 0.5f, half of all Dino5_miratix kills drop a claw.
                var Resources = new ItemManager.Item("dino", "RaptorClaw_miratix", "assets");
                Resources.Name.English("Raptor Claw");
                Resources.Description.English("A severed claw from a vicious beast");
                Resources.DropsFrom.Add("Dino5_miratix", 0.5f, 1);
            }
            {
                // The dilo trophy is the one with the most uses here: the rug, the spear and the
                // dilo stew. Yet it has a single source at 0.1f, so each use costs about ten
                // Dino1_miratix kills on average.
                var Resources = new ItemManager.Item("dino", "TrophyDilo_miratix", "assets");
                Resources.Name.English("Dilophosaurus Trophy");
                Resources.Description.English("A severed head from a vicious beast");
                Resources.DropsFrom.Add("Dino1_miratix", 0.1f, 1);
            }
            {
                // Needed only for the Giga helmet and its upgrades.
                var Resources = new ItemManager.Item("dino", "TrophyGig_miratix", "assets");
                Resources.Name.English("Giganotosaurus Trophy");
                Resources.Description.English("A severed head from a vicious beast");
                Resources.DropsFrom.Add("Dino2_miratix", 0.15f, 1);
            }
            {
                // Used for the spear upgrade and the spino broth; drops only from Dino3_miratix.
                var Resources = new ItemManager.Item("dino", "TrophySpino_miratix", "assets");
                Resources.Name.English("Spinosaurus Trophy");
                Resources.Description.English("A severed head from a vicious beast");
                Resources.DropsFrom.Add("Dino3_miratix", 0.12f, 1);
            }
            {
                // Drops at 0.1f from Dino4_miratix, which allows at most one alive at a time. Both
                // the throne and trex broth use one up.
                var Resources = new ItemManager.Item("dino", "TrophyTrex_miratix", "assets");
                Resources.Name.English("Tyrannosaurus Trophy");
                Resources.Description.English("A severed head from a vicious beast");
                Resources.DropsFrom.Add("Dino4_miratix", 0.1f, 1);
            }
            {
                // Both raptor prefabs, Dino5_miratix and Dino6_miratix, drop the same trophy.
                var Resources = new ItemManager.Item("dino", "TrophyRaptor_miratix", "assets");
                Resources.Name.English("Velociraptor Trophy");
                Resources.Description.English("A severed head from a vicious beast");
                Resources.DropsFrom.Add("Dino5_miratix", 0.15f, 1);
                Resources.DropsFrom.Add("Dino6_miratix", 0.15f, 1);
            }
            {
                // No recipe in this file uses this trophy.
                var Resources = new ItemManager.Item("dino", "TrophyPachy_miratix", "assets");
                Resources.Name.English("Pachycephalosaurus Trophy");
                Resources.Description.English("A severed head from a vicious beast");
                Resources.DropsFrom.Add("Dino7_miratix", 0.15f, 1);
            }
            {
                // Needed for the shield only.
                var Resources = new ItemManager.Item("dino", "TrophySteg_miratix", "assets");
                Resources.Name.English("stegosaurus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino8_miratix", 0.15f, 1);
            }
            {
                // Both triceratops prefabs, Dino9_miratix and Dino22_miratix, share this trophy.
                // The Dino Throne and the Trike Helmet both need it.
                var Resources = new ItemManager.Item("dino", "TrophyTrike_miratix", "assets");
                Resources.Name.English("Triceratops Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino9_miratix", 0.15f, 1);
                Resources.DropsFrom.Add("Dino22_miratix", 0.15f, 1);
            }
            {
                // No recipe in this file uses the brachiosaurus trophy.
                var Resources = new ItemManager.Item("dino", "TrophyBrach_miratix", "assets");
                Resources.Name.English("Brachiosaurus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino10_miratix", 0.15f, 1);
            }
            {
                // Both compy prefabs, Dino11_miratix and Dino20_miratix, drop this trophy.
                var Resources = new ItemManager.Item("dino", "TrophyCompy_miratix", "assets");
                Resources.Name.English("Compsognathus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino11_miratix", 0.15f, 1);
                Resources.DropsFrom.Add("Dino20_miratix", 0.15f, 1);
            }
            {
                // The knife upgrade is the only use of this trophy, and Dino12_miratix is the only
                // source. Dino18_miratix also has the English name Ptera but does not drop it.
                var Resources = new ItemManager.Item("dino", "TrophyTera_miratix", "assets");
                Resources.Name.English("Pteranodon Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino12_miratix", 0.15f, 1);
            }
            {
                // No recipe in this file uses the Gallimimus trophy.
                var Resources = new ItemManager.Item("dino", "TrophyGall_miratix", "assets");
                Resources.Name.English("Gallimimus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino13_miratix", 0.15f, 1);
            }
            {
                // No recipe in this file uses the Argentinosaurus trophy.
                var Resources = new ItemManager.Item("dino", "TrophyArg_miratix", "assets");
                Resources.Name.English("Argentinosaurus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino14_miratix", 0.15f, 1);
            }
            {
                // No recipe in this file uses the Kentrosaurus trophy.
                var Resources = new ItemManager.Item("dino", "TrophyKent_miratix", "assets");
                Resources.Name.English("Kentrosaurus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino15_miratix", 0.15f, 1);
            }
            {
                // No recipe in this file uses the Parasaurolophus trophy.
                var Resources = new ItemManager.Item("dino", "TrophyPara_miratix", "assets");
                Resources.Name.English("Parasaurolophus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino16_miratix", 0.15f, 1);
            }
            {
                // Dino17_miratix gets its own Dilophosaurus trophy. It is separate from
                // TrophyDilo_miratix, which only Dino1_miratix drops.
                var Resources = new ItemManager.Item("dino", "TrophyDilo2_miratix", "assets");
                Resources.Name.English("Dilophosaurus Trophy");
                Resources.Description.English("A severed head from a cretaceous beast");
                Resources.DropsFrom.Add("Dino17_miratix", 0.15f, 1);
            }
            {
                // Drops from the Plesi ocean prefab at 0.15f; no recipe in this file uses it.
                var Resources = new ItemManager.Item("dino", "TrophyPlesi_miratix", "assets");
                Resources.Name.English("Plesiosaurus Trophy");
                Resources.Description.English("A severed head from a oceanic cretaceous beast");
                Resources.DropsFrom.Add("Dino19_miratix", 0.15f, 1);
            }
            {
                // Drops from the Mosasaurus ocean prefab at 0.15f; no recipe in this file uses it.
                var Resources = new ItemManager.Item("dino", "TrophyMosa_miratix", "assets");
                Resources.Name.English("Mosasaurus Trophy");
                Resources.Description.English("A severed head from a oceanic cretaceous beast");
                Resources.DropsFrom.Add("Dino21_miratix", 0.15f, 1);
            }
            {
                // Amber drops from Dino1_miratix to Dino5_miratix, one prefab fewer than the eggs,
                // since Dino6_miratix is left out. No recipe in this file uses it.
                var Resources = new ItemManager.Item("dino", "TrophyAmber_miratix", "assets");
                Resources.Name.English("Mosquito Amber");
                Resources.Description.English("A chunk of amber with an insect inside");
                Resources.DropsFrom.Add("Dino1_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino2_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino3_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino4_miratix", 0.05f, 1);
                Resources.DropsFrom.Add("Dino5_miratix", 0.05f, 1);
            }
            {
                // Land creature template, repeated with small changes below. It spawns in Meadows
                // by day at an altitude of 5 to 1000, above sea level, with no ocean depth
                // required. Groups hold 0 to 1, and the spawner allows at most 1 at once. Every
                // 1500 it makes a spawn check with a 10 percent chance. With ConfigurationEnabled,
                // CreatureManager makes config entries for these settings, so the values here act
                // as defaults.
                var New_creature = new CreatureManager.Creature("dino", "Dino1_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Meadows,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                // English display name. Dino17_miratix shows the same name, so players cannot tell
                // the two apart by name.
                New_creature.Localize().English("Dilo");
                // The Drops indexer is keyed by the item's prefab name. Amount 1 to 2 means each
                // kill gives one or two raw meat, and DropChance 100 puts that roll on every kill.
                // This percent scale differs from the 0 to 1 fractions passed to DropsFrom above.
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(1, 2);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // The first of three creatures that cannot be tamed (Dino2_miratix, Dino3_miratix,
                // Dino4_miratix). This one spawns in the Black Forest.
                var New_creature = new CreatureManager.Creature("dino", "Dino2_miratix", "assets")
                {
                    CanBeTamed = false,
                    FoodItems = "TrophyLox",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.BlackForest,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                New_creature.Localize().English("Giga");
                // The range starts at 0, so a kill can give no big meat at all; the average is
                // about one.
                New_creature.Drops["DinoMeatBig_miratix"].Amount = new CreatureManager.Range(0, 2);
                New_creature.Drops["DinoMeatBig_miratix"].DropChance = 100;
            }
            {
                // Untamable and spawns in the Swamp.
                var New_creature = new CreatureManager.Creature("dino", "Dino3_miratix", "assets")
                {
                    CanBeTamed = false,
                    FoodItems = "TrophyLox",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Swamp,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                New_creature.Localize().English("Spino");
                New_creature.Drops["DinoMeatBig_miratix"].Amount = new CreatureManager.Range(0, 2);
                New_creature.Drops["DinoMeatBig_miratix"].DropChance = 100;
            }
            {
                // Untamable, in the Plains. Its big meat roll of 0 to 4 is wider than the other
                // big predators' 0 to 2.
                var New_creature = new CreatureManager.Creature("dino", "Dino4_miratix", "assets")
                {
                    CanBeTamed = false,
                    FoodItems = "TrophyLox",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Plains,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                New_creature.Localize().English("Tyrannosaurus");
                New_creature.Drops["DinoMeatBig_miratix"].Amount = new CreatureManager.Range(0, 4);
                New_creature.Drops["DinoMeatBig_miratix"].DropChance = 100;
            }
            {
                // Biome is a flags enum, so OR-ing Swamp and BlackForest makes this raptor
                // eligible in either biome. It can be tamed with TrophyLox as its food item.
                var New_creature = new CreatureManager.Creature("dino", "Dino5_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "TrophyLox",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Swamp | Heightmap.Biome.BlackForest,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                New_creature.Localize().English("Velociraptor");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(1, 2);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // The female raptor spawns only in the Mistlands. It shares the raptor trophy with
                // Dino5_miratix but is the only one of the pair that drops no claws.
                var New_creature = new CreatureManager.Creature("dino", "Dino6_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "TrophyLox",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Mistlands,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                New_creature.Localize().English("Velociraptor Female");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(1, 2);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Meat range 0 to 1, so on average only half a meat per kill.
                var New_creature = new CreatureManager.Creature("dino", "Dino7_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Meadows,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                New_creature.Localize().English("Pachy");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 1);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Groups of up to 2 and a cap of 2. It is the sole source of the stegosaurus
                // trophy the shield needs.
                var New_creature = new CreatureManager.Creature("dino", "Dino8_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Meadows,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 2),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Stegasaurus");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 2);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Groups of up to 3, while the spawner allows at most 2 at once.
                var New_creature = new CreatureManager.Creature("dino", "Dino9_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.BlackForest,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 3),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Triceratops");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 2);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Plains herbivore. Big meat 1 to 4, so every kill gives at least one.
                var New_creature = new CreatureManager.Creature("dino", "Dino10_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Plains,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Brachiosaurus");
                New_creature.Drops["DinoMeatBig_miratix"].Amount = new CreatureManager.Range(1, 4);
                New_creature.Drops["DinoMeatBig_miratix"].DropChance = 100;
            }
            {
                // Spawns in groups of 3 to 5 in the Meadows.
                var New_creature = new CreatureManager.Creature("dino", "Dino11_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Meadows,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(3, 5),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Compy");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 1);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Eligible in three biomes through the OR-ed flags, with a spawn chance of 8
                // instead of the usual 10.
                var New_creature = new CreatureManager.Creature("dino", "Dino12_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Meadows | Heightmap.Biome.BlackForest | Heightmap.Biome.Plains,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 2),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 8,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Ptera");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 1);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Black Forest, in groups of up to 4.
                var New_creature = new CreatureManager.Creature("dino", "Dino13_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.BlackForest,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 4),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Gallimimus");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 1);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // The most generous land drop here: 2 to 6 big meat per kill, averaging 4. At most
                // one is allowed at once.
                var New_creature = new CreatureManager.Creature("dino", "Dino14_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Plains,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 1),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 1,
                };
                New_creature.Localize().English("Argentinosaurus");
                New_creature.Drops["DinoMeatBig_miratix"].Amount = new CreatureManager.Range(2, 6);
                New_creature.Drops["DinoMeatBig_miratix"].DropChance = 100;
            }
            {
                // Plains, in groups of up to 3; every kill gives 1 or 2 meat.
                var New_creature = new CreatureManager.Creature("dino", "Dino15_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Plains,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 3),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Kentrosaurus");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(1, 2);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Meadows creature that always drops 3 or 4 big meat, more than the Meadows
                // predators give.
                var New_creature = new CreatureManager.Creature("dino", "Dino16_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Meadows,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 2),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Parasaur");
                New_creature.Drops["DinoMeatBig_miratix"].Amount = new CreatureManager.Range(3, 4);
                New_creature.Drops["DinoMeatBig_miratix"].DropChance = 100;
            }
            {
                // Second Dilo prefab. It shares the display name with Dino1_miratix but drops its
                // own trophy, TrophyDilo2_miratix.
                var New_creature = new CreatureManager.Creature("dino", "Dino17_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Meadows,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 2),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Dilo");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 2);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Ocean creature template. It spawns at altitude -1000 to -5, below sea level,
                // with SpawnAltitude 20 and SpawnTime Always instead of Day. Checks come every 800
                // rather than 1500. ForestSpawn, CanHaveStars, AttackImmediately and
                // RequiredGlobalKey are not set here, so they keep whatever CreatureManager
                // defaults them to. Its food item is Bread.
                var New_ocean_creature = new CreatureManager.Creature("dino", "Dino18_miratix", "assets")
                {
                    ConfigurationEnabled = true,
                    CanBeTamed = true,
                    FoodItems = "Bread",
                    CanSpawn = true,
                    Biome = Heightmap.Biome.Ocean,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    RequiredAltitude = new CreatureManager.Range(-1000, -5),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    CheckSpawnInterval = 800,
                    SpawnChance = 15,
                    SpawnAltitude = 20,
                    GroupSize = new CreatureManager.Range(0, 1),
                    Maximum = 2,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                };
                // Shares the name Ptera with Dino12_miratix but spawns as an ocean creature and
                // drops small meat, not ocean meat.
                New_ocean_creature.Localize().English("Ptera");
                New_ocean_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(1, 2);
                New_ocean_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Limited to the Center spawn area, with a spawn chance of 7 and at most one at
                // once. It is one of only two sources of ocean meat.
                var New_ocean_creature = new CreatureManager.Creature("dino", "Dino19_miratix", "assets")
                {
                    ConfigurationEnabled = true,
                    CanBeTamed = true,
                    FoodItems = "Bread",
                    CanSpawn = true,
                    Biome = Heightmap.Biome.Ocean,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Center,
                    RequiredAltitude = new CreatureManager.Range(-1000, -5),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    CheckSpawnInterval = 800,
                    SpawnChance = 7,
                    SpawnAltitude = 20,
                    GroupSize = new CreatureManager.Range(0, 1),
                    Maximum = 1,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                };
                New_ocean_creature.Localize().English("Plesi");
                New_ocean_creature.Drops["OceanDinoMeat_miratix"].Amount = new CreatureManager.Range(3, 6);
                New_ocean_creature.Drops["OceanDinoMeat_miratix"].DropChance = 100;
            }
            {
                // Plains twin of Dino11_miratix with the same name, group size and drops. Both
                // feed the compy trophy.
                var New_creature = new CreatureManager.Creature("dino", "Dino20_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "RawMeat",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Plains,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(3, 5),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Compy");
                New_creature.Drops["DinoMeat_miratix"].Amount = new CreatureManager.Range(0, 1);
                New_creature.Drops["DinoMeat_miratix"].DropChance = 100;
            }
            {
                // Second ocean meat source, also Center only, with a spawn chance of 8 and at most
                // one at once.
                var New_ocean_creature = new CreatureManager.Creature("dino", "Dino21_miratix", "assets")
                {
                    ConfigurationEnabled = true,
                    CanBeTamed = true,
                    FoodItems = "Bread",
                    CanSpawn = true,
                    Biome = Heightmap.Biome.Ocean,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Center,
                    RequiredAltitude = new CreatureManager.Range(-1000, -5),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    CheckSpawnInterval = 800,
                    SpawnChance = 8,
                    SpawnAltitude = 20,
                    GroupSize = new CreatureManager.Range(0, 1),
                    Maximum = 1,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Always,
                };
                New_ocean_creature.Localize().English("Mosasaurus");
                New_ocean_creature.Drops["OceanDinoMeat_miratix"].Amount = new CreatureManager.Range(3, 5);
                New_ocean_creature.Drops["OceanDinoMeat_miratix"].DropChance = 100;
            }
            {
                // Plains triceratops. Unlike Dino9_miratix it eats TrophyLox and drops big meat
                // instead of small meat, but it shares the same trophy.
                var New_creature = new CreatureManager.Creature("dino", "Dino22_miratix", "assets")
                {
                    CanBeTamed = true,
                    FoodItems = "TrophyLox",
                    ConfigurationEnabled = true,
                    CanSpawn = true,
                    SpecificSpawnTime = CreatureManager.SpawnTime.Day,
                    RequiredAltitude = new CreatureManager.Range(5, 1000),
                    RequiredOceanDepth = new CreatureManager.Range(0, 0),
                    RequiredGlobalKey = CreatureManager.GlobalKey.None,
                    Biome = Heightmap.Biome.Plains,
                    SpecificSpawnArea = CreatureManager.SpawnArea.Everywhere,
                    GroupSize = new CreatureManager.Range(0, 3),
                    CheckSpawnInterval = 1500,
                    SpawnChance = 10,
                    ForestSpawn = CreatureManager.Forest.Both,
                    CanHaveStars = false,
                    AttackImmediately = false,
                    Maximum = 2,
                };
                New_creature.Localize().English("Triceratops");
                New_creature.Drops["DinoMeatBig_miratix"].Amount = new CreatureManager.Range(0, 2);
                New_creature.Drops["DinoMeatBig_miratix"].DropChance = 100;
            }

            // The executing assembly is this plugin's own, so PatchAll applies only the Harmony
            // patch classes it contains.
            Assembly assembly = Assembly.GetExecutingAssembly();
            _harmony.PatchAll(assembly);
            // Starts watching the config file only after every entry is bound and every prefab
            // registered.
            SetupWatcher();
        }

        /// <summary>
        /// Writes the in-memory config values back to the file when Unity destroys the plugin.
        /// </summary>
        private void OnDestroy()
        {
            Config.Save();
        }

        /// <summary>
        /// Watches the config folder for this plugin's file name and reloads on change, create or
        /// rename. Deletion is not handled, and the existence check in ReadConfigValues covers the
        /// case where the file is gone.
        /// </summary>
        private void SetupWatcher()
        {
            FileSystemWatcher watcher = new FileSystemWatcher(BepInEx.Paths.ConfigPath, ConfigFileName);
            watcher.Changed += ReadConfigValues;
            watcher.Created += ReadConfigValues;
            watcher.Renamed += ReadConfigValues;
            // Subfolders are watched too, so a file with the same name in a subfolder also
            // triggers a reload; the reload still reads the top-level file.
            watcher.IncludeSubdirectories = true;
            // Sends the watcher's events through BepInEx's synchronizing object. ReadConfigValues
            // then runs on the main thread rather than on the watcher's worker thread.
            watcher.SynchronizingObject = ThreadingHelper.SynchronizingObject;
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Shared handler for all three watcher events. It returns early if the file is missing,
        /// for example after a rename moved it away, so Reload never runs without a file.
        /// </summary>
        private void ReadConfigValues(object sender, FileSystemEventArgs e)
        {
            if (!File.Exists(ConfigFileFullPath)) return;
            try
            {
                CretaceousCreaturesLogger.LogDebug("ReadConfigValues called");
                // Re-reads every bound entry from the file into this plugin's Config.
                Config.Reload();
            }
            catch
            {
                CretaceousCreaturesLogger.LogError($"There was an issue loading your {ConfigFileName}");
                CretaceousCreaturesLogger.LogError("Please check your config entries for spelling and format!");
            }
        }

        /// <summary>
        /// Used as a config value type so the file shows On or Off instead of true or false. The
        /// numbers keep Off equal to 0 and On equal to 1.
        /// </summary>
        public enum Toggle
        {
            On = 1,
            Off = 0
        }
        /// <summary>
        /// Tag class that the Configuration Manager plugin reads by reflection when it finds it
        /// among an entry's tags. The fields are nullable so that unset options are left alone;
        /// UsedImplicitly keeps analyzers from reporting them as unused.
        /// </summary>
        private class ConfigurationManagerAttributes
        {
            [UsedImplicitly] public int? Order;
            [UsedImplicitly] public bool? Browsable;
            [UsedImplicitly] [CanBeNull] public string Category;
            [UsedImplicitly] [CanBeNull] public Action<ConfigEntryBase> CustomDrawer;
        }

        /// <summary>
        /// Validator for KeyboardShortcut entries that accepts every value. It exists to add the
        /// list of key codes to the config file description.
        /// </summary>
        class AcceptableShortcuts : AcceptableValueBase
        {
            public AcceptableShortcuts() : base(typeof(KeyboardShortcut))
            {
            }

            /// <summary>
            /// Clamp returns the value unchanged and IsValid is always true, so no shortcut is ever
            /// rejected or altered.
            /// </summary>
            public override object Clamp(object value) => value;
            public override bool IsValid(object value) => true;

            /// <summary>
            /// Writes all key names that KeyboardShortcut knows as a comma-separated list after the
            /// "# Acceptable values: " prefix.
            /// </summary>
            public override string ToDescriptionString() =>
                "# Acceptable values: " + string.Join(", ", KeyboardShortcut.AllKeyCodes);
        }
        #region ConfigOptions

        /// <summary>
        /// Binds one config entry and registers it with ConfigSync. The description gets a suffix
        /// telling the player whether the value follows the server: "If on, ..." becomes "If on,
        /// ... [Synced with Server]". The description's acceptable values and tags are carried over
        /// unchanged.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description, bool synchronizedSetting = true)
        {
            ConfigDescription extendedDescription =
                new ConfigDescription(
                    description.Description +
                    (synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]"),
                    description.AcceptableValues, description.Tags);
            // If the file already holds a value for this group and name, Bind returns that value;
            // the default passed in applies only when the entry is new.
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

            // Every entry goes to ConfigSync, synced or not. SynchronizedConfig then decides
            // whether the server's value overrides the local one.
            SyncedConfigEntry<T> syncedConfigEntry = ConfigSync.AddConfigEntry(configEntry);
            syncedConfigEntry.SynchronizedConfig = synchronizedSetting;

            return configEntry;
        }

        /// <summary>
        /// Convenience overload that wraps a plain description string, with no acceptable values or
        /// tags, and forwards to the overload above.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description, bool synchronizedSetting = true) => config(group, name, value, new ConfigDescription(description), synchronizedSetting);

        #endregion
    }
}
