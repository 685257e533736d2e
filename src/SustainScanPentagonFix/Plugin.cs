/*
 * After each expedition starts, finds every bioscan graphic under the current floor, inactive ones
 * included. On child meshes whose object name contains "zone" and whose material name contains
 * "pentagon", it replaces the _Mask texture with a plain white texture. Load registers this on
 * EventAPI.OnExpeditionStarted and also applies Harmony patches from the assembly.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Configuration;
using BepInEx.Logging;
using GameData;
using GTFO.API;
using System;
using LevelGeneration;
using HarmonyLib;
using ChainedPuzzles;
using UnityEngine;

namespace SustainScanPentagonFix
{
    [BepInPlugin("Elrelix.SustainScanPentagonFix", "SustainScanPentagonFix", "1.0.0")]
    public class Plugin : BasePlugin
    {
        public override void Load()
        {
            Harmony harmony = new Harmony("SustainScanFix");
            harmony.PatchAll();

            EventAPI.OnExpeditionStarted += SustainScanFix;
        }
        public static void SustainScanFix()
        {
            int fixcount = 0;
            foreach (CP_Bioscan_Graphics graphic in LevelGeneration.Builder.CurrentFloor.GetComponentsInChildren<CP_Bioscan_Graphics>(true))
            {
                Transform[] transforms = graphic.GetComponentsInChildren<Transform>(true);
                foreach (Transform t in transforms)
                {
                    // Both names are lowercased before Contains, so matching ignores case.
                    if (t.name.ToLower().Contains("zone"))
                    {
                        if (t.GetComponent<MeshRenderer>() != null)
                        {
                            if (t.GetComponent<MeshRenderer>().material.name.ToLower().Contains("pentagon"))
                            {
                                fixcount = fixcount + 1;
                                // In Unity, reading .material gives this renderer its own material
                                // instance, so the texture change stays on this object.
                                t.GetComponent<MeshRenderer>().material.SetTexture("_Mask", Texture2D.whiteTexture);
                            }
                        }
                    }
                }
            }
        }
    }
}
