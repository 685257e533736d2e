// Plays the host's part: signs in, loads the plugins as BepInEx does, then does what the game does.
using System;
using BepInEx;
using ChainedPuzzles;
using GameData;
using GTFO.API;
using LevelGeneration;
using UnityEngine;

// Sign-in: the Steam ID given as the argument, 0 when none is given.
SteamManager.LocalPlayerID = args.Length > 0 ? ulong.Parse(args[0]) : 0;

// Loader.
foreach (Type plugin in new[] { typeof(Death.AllVanityKiller), typeof(NegativeSnatcherBoxAltitude.Plugin),
    typeof(SustainScanPentagonFix.Plugin), typeof(Weapons.Weapons) })
    Chainloader.LoadPlugins(plugin.Assembly);

// Managers setup: the offline gear blocks are loaded enabled.
uint[] gearBlocks = { 9128, 9129 };
foreach (uint id in gearBlocks)
    PlayerOfflineGearDataBlock.AddBlock(new PlayerOfflineGearDataBlock { persistentID = id, internalEnabled = true });
EventAPI.OnManagersSetup?.Invoke();
foreach (uint id in gearBlocks)
    Console.WriteLine($"Gear block {id} internalEnabled: {PlayerOfflineGearDataBlock.GetBlock(id).internalEnabled}");

// Level build.
LG_Floor floor = new GameObject("Floor").AddComponent<LG_Floor>();
Builder.CurrentFloor = floor;
Vector3 position = new Vector3(120, 35, -60);
foreach ((eDimensionIndex index, bool arena) in new[] { (eDimensionIndex.Reality, false), (eDimensionIndex.Dimension_1, false),
    (eDimensionIndex.Dimension_5, true), (eDimensionIndex.Dimension_17, true), (eDimensionIndex.Dimension_20, true) })
    Console.WriteLine($"{index} (arena: {arena}) asked at {position}, built at {floor.CreateDimension(index, arena, position).Position}");

// Expedition start: two bioscans under the floor, the second one inactive.
foreach (string scanName in new[] { "Bioscan", "InactiveBioscan" })
{
    GameObject scan = new GameObject(scanName) { activeSelf = scanName == "Bioscan" };
    scan.AddComponent<CP_Bioscan_Graphics>();
    scan.transform.SetParent(floor.transform);
    foreach ((string name, string material) in new[] { ("ZoneMarker", "PentagonZone_Mat"), ("inner_zone", "Circle_Mat"), ("Outline", "Pentagon_Mat") })
    {
        GameObject child = new GameObject($"{scanName}/{name}");
        child.transform.SetParent(scan.transform);
        child.AddComponent<MeshRenderer>().material = new Material { name = material };
    }
}
EventAPI.OnExpeditionStarted?.Invoke();
foreach (MeshRenderer renderer in floor.GetComponentsInChildren<MeshRenderer>(true))
    Console.WriteLine($"{renderer.name}: material {renderer.material.name}, _Mask {renderer.material.GetTexture("_Mask")?.name ?? "none"}");
