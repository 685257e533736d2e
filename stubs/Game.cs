// Stand-in for the game's own assembly: the level builder, the bioscan graphics, gear data blocks
// and the Steam account. The host (the example, the tests) fills them in as the game would.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace LevelGeneration
{
    public enum eDimensionIndex
    {
        Reality, Dimension_1, Dimension_2, Dimension_3, Dimension_4, Dimension_5, Dimension_6, Dimension_7,
        Dimension_8, Dimension_9, Dimension_10, Dimension_11, Dimension_12, Dimension_13, Dimension_14,
        Dimension_15, Dimension_16, Dimension_17, Dimension_18, Dimension_19, Dimension_20
    }

    public record Dimension(eDimensionIndex DimensionIndex, bool IsArenaDimension, Vector3 Position);

    public class LG_Floor : Component
    {
        // Not inlined, so that a Harmony patch reaches every call.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dimension CreateDimension(eDimensionIndex dimensionIndex, bool arenaDimension, Vector3 position) =>
            new Dimension(dimensionIndex, arenaDimension, position);
    }

    public static class Builder
    {
        public static LG_Floor CurrentFloor { get; set; }
    }
}

namespace ChainedPuzzles
{
    public class CP_Bioscan_Graphics : Component
    {
    }
}

namespace GameData
{
    /// <summary>
    /// The game's loaded data blocks of one kind, by persistent ID.
    /// </summary>
    public class GameDataBlockBase<T> where T : GameDataBlockBase<T>
    {
        private static readonly Dictionary<uint, T> blocks = new Dictionary<uint, T>();
        public uint persistentID;
        public static T GetBlock(uint id) => blocks.GetValueOrDefault(id);
        public static void AddBlock(T block) => blocks[block.persistentID] = block;
    }

    public class PlayerOfflineGearDataBlock : GameDataBlockBase<PlayerOfflineGearDataBlock>
    {
        public bool internalEnabled;
    }
}

/// <summary>
/// Steam sign-in is not rebuilt: the host sets the signed-in account's ID.
/// </summary>
public static class SteamManager
{
    public static ulong LocalPlayerID { get; set; }
}
