// Stand-in for the Bugly crash-reporting SDK: prints its calls and the crashes it would report.
using System;

public static class BuglyAgent
{
    public static void InitWithAppId(string appId)
    {
        SdkLog.Print("Bugly", "InitWithAppId", appId);
    }

    public static void EnableExceptionHandler()
    {
        SdkLog.Print("Bugly", "EnableExceptionHandler");
        AppDomain.CurrentDomain.UnhandledException += (sender, e) => SdkLog.Print("Bugly", "ReportException", e.ExceptionObject);
    }
}
