/*
 * Reads three boolean settings in the "Easter Egg" section, each defaulting to true, and
 * subscribes one handler to the managers-setup event for each enabled setting. Each handler flips
 * the internalEnabled flag of player offline gear data blocks fetched by ID. One handler enables
 * block 70 and the other two disable blocks from 9026 to 9028. The handlers branch on the local
 * Steam player ID, but both branches of each make the same assignments, so every player gets the
 * same result.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using HarmonyLib;
using GameData;
using BepInEx.Configuration;
using GTFO.API;
using UnityEngine;
using LevelGeneration;

namespace Weapons
{
    [BepInPlugin("com.elrelix.rennolor", "Rennolor", "1.0.0")]
    public class Weapons : BasePlugin
    {
        /// <summary>
        /// Held as fields so Load can read .Value right after binding; when a setting is false its
        /// handler is never subscribed and the block keeps its existing flag.
        /// </summary>
        private ConfigEntry<bool> BradarexSpear;
        private ConfigEntry<bool> RalritroKatana;
        private ConfigEntry<bool> ElrelixDevGun;
        public override void Load()
        {
            // Bind returns the value already stored in the plugin's config file, or creates the
            // entry with the default true if it is missing.
            this.BradarexSpear = this.Config.Bind<bool>("Easter Egg", "BradarexShotgunSentry", true, "LMAO");
            this.RalritroKatana = this.Config.Bind<bool>("Easter Egg", "RalritroKatana", true, "Wake the fuck up samurai");
            this.ElrelixDevGun = this.Config.Bind<bool>("Easter Egg", "ElrelixDevGun", true, "Dev Mode: Enabled");
            if (this.BradarexSpear.Value) 
            {
                Log.LogInfo($"Funny For Bradarex");
                GTFO.API.EventAPI.OnManagersSetup += BradarexBadSpear;
            }
            if (this.RalritroKatana.Value)
            {
                Log.LogInfo($"Wake the fuck up samurai, we have a city to burn");
                GTFO.API.EventAPI.OnManagersSetup += KatanaForRalritro;
            }
            if (this.ElrelixDevGun.Value)
            {
                Log.LogInfo($"Dev Mode: Enabled");
                GTFO.API.EventAPI.OnManagersSetup += ElrelixDev;
            }
        }

        private static void BradarexBadSpear()
        {
            if (SteamManager.LocalPlayerID == 76561199245163649)
            {
                // This is the only handler that turns gear on, and block 70 is not touched by the
                // other two, so its subscription order does not matter.
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(70).internalEnabled = true; //Enemy Guard Shotun Sentry 70
            }
            else
            {
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(70).internalEnabled = true;
            }
        }
        
        private static void KatanaForRalritro() 
        {
            if (SteamManager.LocalPlayerID == 76561199103241805)
            {
                // Block 9028 is also disabled by the dev handler, and both write false, so running
                // either or both gives the same end state.
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9028).internalEnabled = false; //Hard disable katana
            }
            else
            {
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9028).internalEnabled = false; //Hard disable katana
            }
        }

        private static void ElrelixDev() 
        {
            if (SteamManager.LocalPlayerID == 76561199239663214)
            {
                // The two branches are identical, so these three blocks are disabled for every
                // player whenever this setting is on.
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9026).internalEnabled = false; //Hard Disable and Block Darts
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9027).internalEnabled = false; //Hard Disable and Block Cryobomb
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9028).internalEnabled = false; //Hard Disable and Block Katana
            }
            else
            {
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9026).internalEnabled = false; //Hard Disable and Block Darts
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9027).internalEnabled = false; //Hard Disable and Block Cryobomb
                GameDataBlockBase<PlayerOfflineGearDataBlock>.GetBlock(9028).internalEnabled = false; //Hard Disable and Block Katana
            }
        }
    }
}
