/*
 * Moves arena ("snatcher box") dimensions to fixed negative heights by adding a Harmony prefix to
 * LG_Floor.CreateDimension, which rewrites the requested position before the dimension is built.
 * Load keeps the plugin logger in a static field so the static patch method can log, then applies
 * every patch in the assembly.
 */
using BepInEx.Logging;
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using LevelGeneration;
using UnityEngine;

namespace NegativeSnatcherBoxAltitude
{
	[BepInEx.BepInPlugin("Elrelix.NegativeSnatcherBoxAltitude", "NegativeSnatcherBoxAltitude", "1.0.0")]
	public class Plugin : BasePlugin
	{
		public static ManualLogSource L;

		public override void Load()
		{
			L = Log;
			Harmony harmony = new Harmony("DimBeGone");
			harmony.PatchAll();
		}

		[HarmonyPatch]
		private class Dbgpatches
		{
			[HarmonyPatch(typeof(LG_Floor), "CreateDimension")]
			[HarmonyPrefix]
			private static void MoveDimensionPrefix(eDimensionIndex dimensionIndex, bool arenaDimension, ref Vector3 position)
			{
				// Non-arena dimensions pass through untouched, and for arena ones only the y
				// component of the ref position is replaced while x and z are kept.
				if (arenaDimension)
				{
                    L?.LogInfo($"Snatcher Box Found At {(int)dimensionIndex}");

					// Indices other than Dimension_17 to Dimension_20 keep this 0, so for example
					// an arena created as Dimension_5 ends up at height 0 rather than its
					// requested height.
					float y = 0f;
                    if (dimensionIndex == eDimensionIndex.Dimension_20) //5 dimensions down - 500
                    {
                        y = -500f;
                    }
                    if (dimensionIndex == eDimensionIndex.Dimension_19) //4 dimensions down - 460
                    {
                        y = -460f;
                    }
                    if (dimensionIndex == eDimensionIndex.Dimension_18) //3 dimensions down - 420
                    {
                        y = -420f;
                    }
                    if (dimensionIndex == eDimensionIndex.Dimension_17) //2 dimensions down - 380
                    {
                        y = -380f;
                    }


                    position = new Vector3(position.x, y, position.z);
				}
			}
		}
	}
}
