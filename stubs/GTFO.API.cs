// Stand-in for GTFO.API's events: the plugins subscribe, and the game (here the host) raises them.
using System;

namespace GTFO.API;

public static class EventAPI
{
    public static Action OnManagersSetup;
    public static Action OnExpeditionStarted;
}
