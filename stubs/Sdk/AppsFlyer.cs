// Stand-in for the AppsFlyer attribution SDK: prints each call.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        SdkLog.Print("AppsFlyer", "setAppsFlyerKey", key);
    }

    public static void setAppID(string appleAppId)
    {
        SdkLog.Print("AppsFlyer", "setAppID", appleAppId);
    }

    public static void init(string devKey, string callbackObjectName)
    {
        SdkLog.Print("AppsFlyer", "init", devKey, callbackObjectName);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        SdkLog.Print("AppsFlyer", "trackRichEvent", eventName, eventValues);
    }
}
