/// <summary>
/// 日志工具
/// </summary>
public class LogTool
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogDebug(string message)
    {
        // Prefixes "[Debug] ", so LogDebug("x") prints "[Debug] x" where Log would print "x".
        UnityEngine.Debug.Log("[Debug] " + message);
    }
}
