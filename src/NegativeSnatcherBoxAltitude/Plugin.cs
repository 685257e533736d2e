/*
 * Moves arena dimensions of the level floor to fixed negative heights. A Harmony prefix on
 * LG_Floor.CreateDimension rewrites the position argument before the original method runs. Load
 * stores the plugin logger in a static field for the patch to use, then applies every patch in the
 * assembly.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using GTFO.API;
using UnityEngine;
using GameData;
using LevelGeneration;
using HarmonyLib;
using BepInEx.Logging;

namespace NegativeSnatcherBoxAltitude;

[BepInPlugin("Elrelix.NegativeSnatcherBoxAltitude", "NegativeSnatcherBoxAltitude", "1.0.0" /*Version of your MOD. Needs to follow SemVer -> [Major].[Minor].[Patch] */)]
public class Plugin : BasePlugin
{
    public static ManualLogSource L;
    public override void Load()
    {
        L = base.Log;
        Harmony harmony = new Harmony("DimBeGone");
        harmony.PatchAll();
    }
    [HarmonyPatch]
    private class Dbgpatches
    {
        [HarmonyPatch(typeof(LG_Floor), nameof(LG_Floor.CreateDimension))]
        [HarmonyPrefix]
        private static void MoveDimensionPrefix(eDimensionIndex dimensionIndex, bool arenaDimension, ref Vector3 position)
        {
            // Only arena dimensions are moved. Dimension_17 to Dimension_20 get -380 to -500 in
            // steps of 40, any other arena index gets 0, and x and z stay as passed in.
            if (arenaDimension)
            {
                L?.LogInfo($"Snatcher Box Found At {(int)dimensionIndex}");
                float level = 0;
                if (dimensionIndex == eDimensionIndex.Dimension_20) level = -500;
                if (dimensionIndex == eDimensionIndex.Dimension_19) level = -460;
                if (dimensionIndex == eDimensionIndex.Dimension_18) level = -420;
                if (dimensionIndex == eDimensionIndex.Dimension_17) level = -380;
                position.y = level;
            }
        }
    }
}
