/*
 * Sends each tracking event to Umeng, the Facebook SDK and AppsFlyer at once, and starts Bugly
 * crash reporting in Init. Init must run first: every public method returns without doing anything
 * while _isInit is false. The three Event overloads do the actual sending; Pay, AdRequireTrack,
 * AdShowTrack, TopUpTimes and LoginDays build on them. All calls share two dictionaries, which
 * each one clears before filling. The top-up count and the login milestones are stored through
 * SaveData, so they carry over between launches.
 */
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// 埋点接口封装
/// </summary>
public class TrackEvent
{
    /// <summary>
    /// Set in Init. LoginDays waits until 2000 ms (about two seconds) have passed since then.
    /// </summary>
    private static long _startTime;
    
    /// <summary>
    /// Guards every public method; it is set at the start of Init and never cleared.
    /// </summary>
    private static bool _isInit = false;

    /// <summary>
    /// Shared buffers reused by every call and cleared before each use, so an event carries only
    /// the keys added by that call.
    /// </summary>
    private static Dictionary<string, object> _eventObjectDictionary = new Dictionary<string, object>();
    private static Dictionary<string, string> _eventStringDictionary = new Dictionary<string, string>();
    
    public static void Init()
    {
        _isInit = true;
        FB.Init();
        BuglyAgent.InitWithAppId(SdkIds.BuglyId);
        BuglyAgent.EnableExceptionHandler();
        // The Umeng channel is fixed to "GooglePlay".
        Umeng.Analytics.StartWithAppKeyAndChannelId(SdkIds.UmId, "GooglePlay");
        AppsFlyer.setAppsFlyerKey (SdkIds.AppsFlyerKey);
        LogTool.LogDebug(UnityEngine.Application.identifier);
        AppsFlyer.setAppID(UnityEngine.Application.identifier);
        AppsFlyer.init(SdkIds.AppsFlyerKey, "AppsFlyerTrackerCallbacks");

        _startTime = TimeTool.GetTime();
        // LoginDays is handed to AdGameObject, which may call it several times; it does nothing
        // until the wait described on _startTime is over.
        AdGameObject.Instance.AddAction(LoginDays);
    }

    /// <summary>
    /// 基础事件埋点
    /// </summary>
    /// <param name="eventName"></param>
	public static void Event(string eventName)
    {
        if (!_isInit)
        {
            return;
        }

        Umeng.Analytics.Event(eventName);

        // Facebook events are skipped while FB is not yet initialized; Umeng and AppsFlyer still
        // get them.
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(eventName);
        }
        
        // AppsFlyer gets the bare event with an empty parameter map.
        AppsFlyer.trackRichEvent(eventName, new Dictionary<string, string>());
    }

    /// <summary>
    /// 基础事件与事件标签埋点
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="eventLabel"></param>
    public static void Event(string eventName, string eventLabel)
    {
        if (!_isInit)
        {
            return;
        }
        
        Umeng.Analytics.Event(eventName, eventLabel);
        
        // The label goes to Facebook as fb_description with no value to sum, and to AppsFlyer
        // under the key "type".
        _eventObjectDictionary.Clear();
        _eventObjectDictionary.Add("fb_description", eventLabel);
        if (FB.IsInitialized)
        {
            FB.LogAppEvent(eventName, null, _eventObjectDictionary);
        }
        
        _eventStringDictionary.Clear();
        _eventStringDictionary.Add("type", eventLabel);
        AppsFlyer.trackRichEvent(eventName, _eventStringDictionary);
    }

    /// <summary>
    /// 带数字的基础事件与事件标签埋点
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="eventLabel"></param>
    public static void Event(string eventName, string eventLabel, float num)
    {
        if (!_isInit)
        {
            return;
        }
        
        // The label becomes the key and the number its text value: Event("Shop", "coins", 5) sends
        // {"coins": "5"} to Umeng and to AppsFlyer.
        _eventStringDictionary.Clear();
        _eventStringDictionary.Add(eventLabel, num.ToString());
        Umeng.Analytics.Event(eventName, _eventStringDictionary);
        
        _eventObjectDictionary.Clear();
        _eventObjectDictionary.Add("fb_description", eventLabel);
        if (FB.IsInitialized)
        {
            // Here the number goes to Facebook as the value to sum, with the label as
            // fb_description.
            FB.LogAppEvent(eventName, num, _eventObjectDictionary);
        }
        
        AppsFlyer.trackRichEvent(eventName, _eventStringDictionary);
    }

    /// <summary>
    /// 关卡开始埋点
    /// </summary>
    /// <param name="levelId"></param>
    public static void StartLevel(string levelId)
    {
        if(!_isInit){
            return;
        }
        
        // Level start and fail go only to Umeng; FinishLevel also sends the standard
        // level-achieved events to Facebook and AppsFlyer.
        Umeng.GA.StartLevel(levelId);
    }

    /// <summary>
    /// 关卡失败埋点
    /// </summary>
    /// <param name="levelId"></param>
    public static void FailLevel(string levelId)
    {
        if(!_isInit){
            return;
        }

        Umeng.GA.FailLevel(levelId);
    }

    /// <summary>
    /// 关卡完成埋点
    /// </summary>
    /// <param name="levelId"></param>
    public static void FinishLevel(string levelId)
    {
        if(!_isInit){
            return;
        }

        Umeng.GA.FinishLevel(levelId);
        
        
        _eventObjectDictionary.Clear();
        _eventObjectDictionary.Add("fb_level", levelId);
        if (FB.IsInitialized)
        {
            FB.LogAppEvent("fb_mobile_level_achieved", null, _eventObjectDictionary);
        }
        
        _eventStringDictionary.Clear();
        _eventStringDictionary.Add("af_level", levelId);
        AppsFlyer.trackRichEvent("af_level_achieved", _eventStringDictionary);
    }

    /// <summary>
    /// 充值埋点
    /// </summary>
    /// <param name="cash">金额</param>
    /// <param name="payId">充值Id</param>
    public static void Pay(float cash,string payId, double coin = 0)
    {
        if (!_isInit)
        {
            return;   
        }

        // The payment source is always Paypal and coin defaults to 0.
        Umeng.GA.Pay(cash, Umeng.GA.PaySource.Paypal, coin);
        // This call clears and refills both shared dictionaries, so it must come before they are
        // filled below.
        Event("Pay", payId);
        
        
        _eventObjectDictionary.Clear();
        _eventObjectDictionary.Add("fb_content_id", payId);
        // The currency is fixed to USD for both Facebook and AppsFlyer, whatever cash stands for.
        _eventObjectDictionary.Add("fb_currency", "USD");
        
        if (FB.IsInitialized)
        {
            FB.LogPurchase(cash, null, _eventObjectDictionary);
        }
        _eventStringDictionary.Clear();
        _eventStringDictionary.Add("af_content_id", payId);
        _eventStringDictionary.Add("af_revenue", cash.ToString());
        _eventStringDictionary.Add("af_currency", "USD");
        AppsFlyer.trackRichEvent("af_purchase", _eventStringDictionary);
    }

    /// <summary>
    /// 广告请求埋点
    /// </summary>
    /// <param name="adsType"></param>
    /// <param name="unitId"></param>
    public static void AdRequireTrack(AdsType adsType, int unitId)
    {
        if (!_isInit)
        {
            return;
        }
        
        // Only interstitial and rewarded ads get a typed event with the unit id as label; any type
        // gets the generic AdRequire.
        if(adsType == AdsType.InterstitialAds)
        {
            Event("PageAdsRequire", unitId.ToString());
        }
        else if(adsType == AdsType.RewardedVideo)
        {
            Event("VideoAdsRequire", unitId.ToString());
        }
        
        Event("AdRequire");
    }

    /// <summary>
    /// 广告展示埋点
    /// </summary>
    /// <param name="adsType"></param>
    /// <param name="unitId"></param>
    public static void AdShowTrack(AdsType adsType, int unitId)
    {
        if (!_isInit)
        {
            return;
        }
        
        if(adsType == AdsType.InterstitialAds)
        {
            Event("PageAdsShow",unitId.ToString());
        }
        else if(adsType == AdsType.RewardedVideo)
        {
            Event("VideoAdsShow", unitId.ToString());
            // Each rewarded video shown also counts as a Daily_Video event.
            Event("Daily_Video");
        }

        Event("AdShow");
    }

    /// <summary>
    /// 充值次数
    /// </summary>
    /// <param name="time"></param>
    public static void TopUpTimes(int time)
    {
        if (!_isInit)
        {
            return;
        }
        
        // The stored count is only updated after Init, so calls made before Init are lost.
        int topUpTimes = int.Parse(SaveData.GetSecretString("TopUpTimes", "0"));
        topUpTimes += time;
        // First_TopUp fires only when the total becomes exactly 1: stored 0 plus 1 fires, while
        // stored 0 plus 2 skips it for good.
        if (topUpTimes == 1)
        {
            Event("First_TopUp");
        }
        SaveData.SetSecretString("TopUpTimes", topUpTimes.ToString());
    }

    /// <summary>
    /// 登录第几天
    /// </summary>
    private static void LoginDays()
    {
        long now = TimeTool.GetTime();
        if (now - _startTime < 2000)
        {
            return;
        }
        // After the first call past the wait LoginDays unregisters itself, so the checks below run
        // once per launch.
        AdGameObject.Instance.RemoveAction(LoginDays);
        
        if (!_isInit)
        {
            return;
        }
        
        // Each key holds "0" when never set, a due time in the same units as TimeTool.GetTime, or
        // "-1" once its event has been sent.
        string nextDay = SaveData.GetSecretString("Login_Next_Day", "0");
        string threeDay = SaveData.GetSecretString("Login_Three_Day", "0");
        string sevenDay = SaveData.GetSecretString("Login_Seven_Day", "0");
        // The first launch only stores the three due times and sends nothing.
        if (nextDay == "0")
        {
            SaveData.SetSecretString("Login_Next_Day", TimeTool.GetTomorrowTime().ToString());
            SaveData.SetSecretString("Login_Three_Day", TimeTool.GetThreeDay().ToString());
            SaveData.SetSecretString("Login_Seven_Day", TimeTool.GetSevenDay().ToString());
            return;
        }
        
        // Each branch returns, so one launch sends at most one milestone: if the next-day and
        // three-day times have both passed, only Login_Next_Day is sent, and Login_Three_Day waits
        // for a later launch.
        if ((nextDay != "-1") && (now > long.Parse(nextDay)))
        {
            Event("Login_Next_Day");
            SaveData.SetSecretString("Login_Next_Day", "-1");
            return;
        }
        
        if ((threeDay != "-1") && (now > long.Parse(threeDay)))
        {
            Event("Login_Three_Day");
            SaveData.SetSecretString("Login_Three_Day", "-1");
            return;
        }
        
        if ((sevenDay != "-1") && (now > long.Parse(sevenDay)))
        {
            Event("Login_Seven_Day");
            SaveData.SetSecretString("Login_Seven_Day", "-1");
        }
    }
}
