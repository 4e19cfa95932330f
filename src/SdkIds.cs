/// <summary>
/// 第三方SDK的Id
/// </summary>
public class SdkIds
{
    /// <summary>
    /// TrackEventTests expects these exact texts in what Init prints.
    /// </summary>
    public const string BuglyId = "BUGLY_ID_PLACEHOLDER";
    public const string UmId = "UM_ID_PLACEHOLDER";
    public const string AppsFlyerKey = "APPSFLYER_KEY_PLACEHOLDER";
}
