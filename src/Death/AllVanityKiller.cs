using BepInEx;
using BepInEx.Unity.IL2CPP;
using System;

namespace Death;

/// <summary>
/// This plugin only registers its ID and version. Load does nothing.
/// </summary>
[BepInPlugin("WeakPointOverpenetration", "WeakPointOverpenetration.Death", "999.999.999" /*Version of your MOD. Needs to follow SemVer -> [Major].[Minor].[Patch] */)]
public class AllVanityKiller : BasePlugin
{
    public override void Load()
    {
    }
}
