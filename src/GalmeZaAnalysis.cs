/*
 * Reports player accounts and a few counters (ad views, ad clicks, payments, rating) to a remote
 * collection server by HTTP POST through HttpTool. Init restores a stored account and, if there is
 * one, sends a login request. FbLogin gets the player's email through the Facebook SDK and hands
 * it to NewPlayer as the account. Every request body is the key pair in _param followed by
 * '&'-joined fields. SuccessComplete sets _isLogin when a setBaseData or login reply arrives, and
 * the four counter methods send nothing until then, so Init or NewPlayer must run first.
 */
using System.Collections.Generic;
using Umeng;

public class GalmeZaAnalysis
{
    private static string _testParam = "key=TEST_KEY_PLACEHOLDER&keyvalue=TEST_KEY_VALUE_PLACEHOLDER";
    private static string _androidParam = "key=ANDROID_KEY_PLACEHOLDER&keyvalue=ANDROID_KEY_VALUE_PLACEHOLDER";
    private static string _iosParam = "key=IOS_KEY_PLACEHOLDER&keyvalue=IOS_KEY_VALUE_PLACEHOLDER";
    /// <summary>
    /// Prefix of every request body, holding the key and keyvalue pair; it stays null until Init
    /// assigns it, so a request sent before Init carries only its own fields.
    /// </summary>
    private static string _param;
    private static string _server = System.Environment.GetEnvironmentVariable("ANALYSIS_SERVER") ?? "https://data-collector.example:11000/user_data_server";
    
    private static string _account;
    /// <summary>
    /// Sent as "type" with every request; Init reloads it from storage with "2" as the default, and
    /// nothing in this class writes that stored value.
    /// </summary>
    private static string _type = "2";
    private static bool _isLogin = false;
    /// <summary>
    /// 初始化分析参数
    /// </summary>
    public static void Init()
    {
        // Init always picks the Android key pair here.
        _param = _androidParam;

        // The first-launch time is written only once, when no value is stored yet; NewPlayer
        // counts days from it.
        if (SaveData.GetSecretString("GalmeZaAnalysisFirstTime", "") == "")
        {
            SaveData.SetSecretString("GalmeZaAnalysisFirstTime", TimeTool.GetTodayTime().ToString());
        }

        _account = SaveData.GetSecretString("GalmeZaAnalysisAccount", "");
        _type = SaveData.GetSecretString("GalmeZaAnalysisAccountType", "2");
        // A returning player with a saved account logs in at once, which is what lets the counter
        // methods start sending.
        if (_account != "")
        {
            Login();
        }
    }

    public static void FbLogin(System.Action successAct)
    {		
        List<string> permissions = new List<string>();
        permissions.Add("public_profile");
        permissions.Add("email");
        Facebook.Unity.FB.LogInWithReadPermissions(permissions, (result) =>
        {
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                // After a successful login the Graph API is asked for the email; a missing or
                // empty email means NewPlayer is never called.
                Facebook.Unity.FB.API("me?fields=email", Facebook.Unity.HttpMethod.GET, delegate (Facebook.Unity.IGraphResult graphResult)
                {
                    object email = "";
                    UnityEngine.Debug.Log(graphResult);
                    if (graphResult.ResultDictionary.TryGetValue("email", out email))
                    {
                        if (email.ToString() != "")
                        {

                            UnityEngine.Debug.Log("email  " + email);
                            NewPlayer(email.ToString());
                        }
                    }
                });

                // This runs as soon as the Graph request is issued, without waiting for its reply,
                // so NewPlayer may run after successAct.
                successAct();
            }
            else
            { 
				// On a cancelled or failed login successAct is not called.
				LogTool.Log("User cancelled login");
            }
        });
    }

    /// <summary>
    /// 服务器新玩家数据采集
    /// </summary>
    /// <param name="account">账号id</param>
    public static void NewPlayer(string account)
    {
        // With no stored first-launch time the fallback is the current time, which makes totalDay
        // 0.
        long firstTime = long.Parse(SaveData.GetSecretString("GalmeZaAnalysisFirstTime", TimeTool.GetTime().ToString()));
        // The difference is treated as milliseconds and truncated to whole days: 172,800,000 gives
        // 2, and 1.9 days gives 1.
        int totalDay = (int)((TimeTool.GetTime() - firstTime) / 86400000L);
        _account = account;
        SaveData.SetSecretString("GalmeZaAnalysisAccount", account);
        // accountType is fixed to 1 and gpsEquipment is sent empty; region and language come from
        // the device.
        string param = "&account=" + _account + "&type=" + _type +
                       "&accountType=1" + "&regionEquipment=" + System.Globalization.RegionInfo.CurrentRegion.Name +
                       "&languagesEquipment=" + UnityEngine.Application.systemLanguage + "&gpsEquipment=" +
                       "&lastloginDays=" + totalDay;
        HttpTool.Instance.Post(_server, "setBaseData", _param + param, ErrorComplete, SuccessComplete);
    }

    /// <summary>
    /// 服务器老玩家登录数据采集
    /// </summary>
    public static void Login()
    {
        if (_account == "")
        {
            return;
        }

        string param = "&account=" + _account + "&type=" + _type;
        UnityEngine.Debug.Log(param);
        HttpTool.Instance.Post(_server, "login", _param + param, ErrorComplete, SuccessComplete);
    }

    /// <summary>
    /// 每次打开广告的数据采集
    /// </summary>
    public static void AddVideoWatchTime()
    {
        if (_account == "" || !_isLogin)
        {
            return;
        }
        
        string param = "&account=" + _account + "&type=" + _type; 
        HttpTool.Instance.Post(_server, "updateAdInitiativeNum", _param +param, ErrorComplete, SuccessComplete);
    }

    /// <summary>
    /// 每次打开广告且点击的数据采集
    /// </summary>
    public static void AddVideoClickTime()
    {
        if (_account == "" || !_isLogin)
        {
            return;
        }
        
        string param = "&account=" + _account + "&type=" + _type; 
        HttpTool.Instance.Post(_server, "updateClickNum", _param +param, ErrorComplete, SuccessComplete);
    }

    /// <summary>
    /// 成功支付的数据采集
    /// </summary>
    public static void AddPayTimes()
    {
        if (_account == "" || !_isLogin)
        {
            return;
        }
        
        string param = "&account=" + _account + "&type=" + _type; 
        HttpTool.Instance.Post(_server, "updateCostNum", _param +param, ErrorComplete, SuccessComplete);
    }

    /// <summary>
    /// 用户是否评论的数据采集
    /// </summary>
    public static void AddRate()
    {
        if (_account == "" || !_isLogin)
        {
            return;
        }
        
        string param = "&account=" + _account + "&type=" + _type; 
        HttpTool.Instance.Post(_server, "updateIsEvaluation", _param +param, ErrorComplete, SuccessComplete);
    }
    
    /// <summary>
    /// Reads "interfaceName" from the JSON reply to learn which request succeeded; other interface
    /// names change nothing.
    /// </summary>
    private static void SuccessComplete(string result)
    {
        JSONNode node = JSON.Parse(result);
        string interfaceName = node["interfaceName"];
        UnityEngine.Debug.Log("GalmeZaAnalysis " + interfaceName);
        switch (interfaceName)
        {
            case "setBaseData":
            case "login":
                // Only these two replies set _isLogin. Nothing sets it back to false.
                _isLogin = true;
                break;
        }
    }

    /// <summary>
    /// Failures are dropped, so after a failed login _isLogin stays false and later counter calls
    /// send nothing.
    /// </summary>
    private static void ErrorComplete(string result)
    {
    }
}
