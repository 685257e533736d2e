/*
 * When an expedition starts, changes the mask on pentagon-style zone markers in bioscan graphics
 * under the current floor. It searches inactive objects too, and replaces the _Mask texture with a
 * plain white texture. Load hooks the handler to the expedition-start event and applies Harmony
 * patches.
 */
using System.Linq;
using BepInEx.Unity.IL2CPP;
using ChainedPuzzles;
using HarmonyLib;
using LevelGeneration;
using UnityEngine;


namespace SustainScanPentagonFix
{
    [BepInEx.BepInPlugin("Elrelix.SustainScanPentagonFix", "SustainScanPentagonFix", "1.0.0")]
    public class Plugin : BasePlugin
    {

        public override void Load()
        {            
            new Harmony("SustainScanFix").PatchAll();
            GTFO.API.EventAPI.OnExpeditionStarted += SustainScanFix;
        }

        public static void SustainScanFix()
        {
            int fixcount = 0;
            foreach (CP_Bioscan_Graphics cp_Bioscan_Graphics in Builder.CurrentFloor.GetComponentsInChildren<CP_Bioscan_Graphics>(true))
            {
                foreach (Transform transform in cp_Bioscan_Graphics.GetComponentsInChildren<Transform>(true))
                {
                    // Both names are lowercased, so the match ignores case; the null check skips
                    // child transforms that have no MeshRenderer before its material is read.
                    if (transform.name.ToLower().Contains("zone") && transform.GetComponent<MeshRenderer>() != null && transform.GetComponent<MeshRenderer>().material.name.ToLower().Contains("pentagon"))
                    {
                        fixcount++;
                        // Reading .material in Unity gives this renderer its own material
                        // instance, so other renderers sharing the source material keep their
                        // mask.
                        transform.GetComponent<MeshRenderer>().material.SetTexture("_Mask", Texture2D.whiteTexture);
                    }
                }
            }
        }
    }
}
