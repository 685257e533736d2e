/*
 * Enables offline gear blocks 9128 and 9129 for specific Steam accounts. Load binds three boolean
 * config entries, each defaulting to true, and subscribes a handler to EventAPI.OnManagersSetup
 * for each entry that is on. Each handler compares the local Steam ID with its own fixed ID. On a
 * match it records the ID in UnlockedFor and enables both blocks; otherwise it disables 9129
 * unless UnlockedFor already holds this ID. Because the handlers share UnlockedFor, the matching
 * handler's unlock survives whichever order they run in.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Configuration;
using BepInEx.Logging;
using GameData;
using GTFO.API;
using LevelGeneration;

namespace Weapons;

[BepInPlugin("com.elrelix.rennolor", "Rennolor", "1.0.0")]
public class Weapons : BasePlugin
{
    private ConfigEntry<bool> PurrsonaSpear;
    private ConfigEntry<bool> ZevKatana;
    private ConfigEntry<bool> ElrelixDevGun;
    // The account an earlier handler unlocked 9129 for, so a later handler whose ID does not match keeps it.
    private static ulong? UnlockedFor;
    /// <summary>
    /// Turning a flag off means its handler is never subscribed, so that handler neither enables
    /// nor disables anything.
    /// </summary>
    public override void Load()
    {
        PurrsonaSpear = base.Config.Bind("Easter Egg", "MikaShotgunSentry", true, "LMAO");
        ZevKatana = base.Config.Bind("Easter Egg", "TaroKatana", true, "Wake the fuck up samurai");
        ElrelixDevGun = base.Config.Bind("Easter Egg", "ElrelixDevGun", true, "Dev Mode: Enabled");
        if (PurrsonaSpear.Value)
        {
            base.Log.LogInfo($"Funny For Mika");
            EventAPI.OnManagersSetup += PurrsonaBadSpear;
        }
        if (ZevKatana.Value)
        {
            base.Log.LogInfo($"Wake the fuck up samurai, we have a city to burn");
            EventAPI.OnManagersSetup += KatanaForZev;
        }
        if (ElrelixDevGun.Value)
        {
            base.Log.LogInfo($"Dev Mode: Enabled");
            EventAPI.OnManagersSetup += ElrelixDev;
        }
    }
    private static void PurrsonaBadSpear()
    {
        // With no account matching, UnlockedFor stays null, which never equals the local ID, so
        // each subscribed handler disables 9129.
        if (SteamManager.LocalPlayerID == 76561199245163649)
        {
            UnlockedFor = SteamManager.LocalPlayerID;
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9129).internalEnabled = true;
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9128).internalEnabled = true;
        }
        else if (UnlockedFor != SteamManager.LocalPlayerID)
        { 
            // Block 9128 is never disabled here.
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9129).internalEnabled = false;
        }
    }
    /// <summary>
    /// Same logic as the handler above, with a different account ID.
    /// </summary>
    private static void KatanaForZev()
    {
        if (SteamManager.LocalPlayerID == 76561199103241805)
        {
            UnlockedFor = SteamManager.LocalPlayerID;
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9129).internalEnabled = true;
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9128).internalEnabled = true;
        }
        else if (UnlockedFor != SteamManager.LocalPlayerID)
        {
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9129).internalEnabled = false;
        }
    }
    /// <summary>
    /// Same logic again, with a third account ID.
    /// </summary>
    private static void ElrelixDev()
    {
        if (SteamManager.LocalPlayerID == 76561199239663214)
        {
            UnlockedFor = SteamManager.LocalPlayerID;
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9129).internalEnabled = true;
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9128).internalEnabled = true;
        }
        else if (UnlockedFor != SteamManager.LocalPlayerID)
        {
            GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9129).internalEnabled = false;
        }
    }
}
