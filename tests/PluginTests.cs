using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Unity.IL2CPP;
using ChainedPuzzles;
using GameData;
using GTFO.API;
using LevelGeneration;
using UnityEngine;
using Xunit;

namespace Tests;

/// <summary>
/// Each test loads a plugin as the loader does, then plays the game's part. The stand-ins keep static
/// state, so the tests share one class (run one at a time) and reset what they use.
/// </summary>
public class PluginTests
{
    [Fact]
    public void Death_IsFoundAsPluginAndLoads()
    {
        // Assert.Single fails unless the loader finds exactly one plugin in the Death assembly,
        // and returns that plugin.
        BasePlugin plugin = Assert.Single(Chainloader.LoadPlugins(typeof(Death.AllVanityKiller).Assembly));
        BepInPlugin info = plugin.GetType().GetCustomAttribute<BepInPlugin>();
        // GUID and version are compared together as one tuple.
        Assert.Equal(("WeakPointOverpenetration", "999.999.999"), (info.GUID, info.Version));
    }

    [Fact]
    public void NegativeSnatcherBoxAltitude_LowersOnlyArenaDimensions()
    {
        Chainloader.LoadPlugins(typeof(NegativeSnatcherBoxAltitude.Plugin).Assembly);
        LG_Floor floor = new GameObject("Floor").AddComponent<LG_Floor>();
        float BuiltAtY(eDimensionIndex index, bool arena)
        {
            // Every dimension is asked for at (7, 50, -3), and only y may differ in the result.
            Vector3 built = floor.CreateDimension(index, arena, new Vector3(7, 50, -3)).Position;
            Assert.Equal((7f, -3f), (built.x, built.z));
            return built.y;
        }
        // Expected: arena dimensions 17 to 20 go down 40 per index, from -380 to -500; arena
        // dimension 5 lands at 0; non-arena dimension 17 keeps the asked 50.
        Assert.Equal(new[] { -380f, -420f, -460f, -500f, 0f, 50f }, new[]
        {
            BuiltAtY(eDimensionIndex.Dimension_17, true), BuiltAtY(eDimensionIndex.Dimension_18, true),
            BuiltAtY(eDimensionIndex.Dimension_19, true), BuiltAtY(eDimensionIndex.Dimension_20, true),
            BuiltAtY(eDimensionIndex.Dimension_5, true), BuiltAtY(eDimensionIndex.Dimension_17, false),
        });
    }

    [Fact]
    public void SustainScanPentagonFix_MasksZonePentagonChildrenOfBioscansAtExpeditionStart()
    {
        EventAPI.OnExpeditionStarted = null;
        Chainloader.LoadPlugins(typeof(SustainScanPentagonFix.Plugin).Assembly);
        Builder.CurrentFloor = new GameObject("Floor").AddComponent<LG_Floor>();
        // The scan is inactive, so the expected masking must also reach bioscans that are not
        // active.
        GameObject scan = new GameObject("Scan") { activeSelf = false };
        scan.AddComponent<CP_Bioscan_Graphics>();
        scan.transform.SetParent(Builder.CurrentFloor.transform);
        Material Child(Transform parent, string name, string material)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent);
            return child.AddComponent<MeshRenderer>().material = new Material { name = material };
        }
        // Masked cases: a name containing zone and a material containing pentagon, in any letter
        // case, under the bioscan.
        Material[] masked = { Child(scan.transform, "ZONE_A", "pentagon"), Child(scan.transform, "SubZone", "Big_PENTAGON") };
        // Each of these misses one condition: no pentagon in the material, no zone in the name, or
        // a parent that is the floor rather than the bioscan.
        Material[] unmasked = { Child(scan.transform, "zone", "Circle"), Child(scan.transform, "Ring", "Pentagon"),
            Child(Builder.CurrentFloor.transform, "Zone", "Pentagon") };
        // A zone child with no MeshRenderer must not stop the handler.
        new GameObject("zone without renderer").transform.SetParent(scan.transform);

        // Called without a null check, so the test throws if the load subscribed nothing.
        EventAPI.OnExpeditionStarted();

        Assert.All(masked, m => Assert.Same(Texture2D.whiteTexture, m.GetTexture("_Mask")));
        Assert.All(unmasked, m => Assert.Null(m.GetTexture("_Mask")));
    }

    [Fact]
    public void Weapons_SubscribesEnabledHandlersThatSetGearBlocksByAccount()
    {
        // Cleared so that the single-handler check below counts only this load's handlers.
        EventAPI.OnManagersSetup = null;
        Directory.CreateDirectory(Path.Combine("BepInEx", "config"));
        // Two easter-egg entries are turned off, so only one handler is expected.
        File.WriteAllLines(Path.Combine("BepInEx", "config", "com.elrelix.rennolor.cfg"),
            new[] { "[Easter Egg]", "MikaShotgunSentry = false", "TaroKatana = false" });
        Chainloader.LoadPlugins(typeof(Weapons.Weapons).Assembly);
        Assert.Single(EventAPI.OnManagersSetup.GetInvocationList());

        bool[] ManagersSetup(ulong account, bool enabled)
        {
            SteamManager.LocalPlayerID = account;
            // AddBlock replaces any block with the same ID, so these fresh blocks are the ones
            // GetBlock finds during the event.
            PlayerOfflineGearDataBlock[] blocks = { new() { persistentID = 9128, internalEnabled = enabled }, new() { persistentID = 9129, internalEnabled = enabled } };
            foreach (PlayerOfflineGearDataBlock block in blocks) PlayerOfflineGearDataBlock.AddBlock(block);
            EventAPI.OnManagersSetup();
            return blocks.Select(b => b.internalEnabled).ToArray();
        }
        // The first account, starting from disabled blocks, ends with both enabled.
        Assert.Equal(new[] { true, true }, ManagersSetup(76561199239663214, false));
        // Account 1, starting from enabled blocks, keeps 9128 enabled and ends with 9129 disabled.
        Assert.Equal(new[] { true, false }, ManagersSetup(1, true));

        // Default config: all three handlers, the account matching the first one keeps its unlock.
        EventAPI.OnManagersSetup = null;
        // With the file gone the plugin falls back to its defaults.
        File.Delete(Path.Combine("BepInEx", "config", "com.elrelix.rennolor.cfg"));
        Chainloader.LoadPlugins(typeof(Weapons.Weapons).Assembly);
        Assert.Equal(new[] { true, true }, ManagersSetup(76561199245163649, false));
    }
}
