public class TrackEventTests
{
    /// <summary>
    /// What the test run's one Init printed, with an event sent before it.
    /// </summary>
    private static readonly string _init;

    static TrackEventTests()
    {
        _init = Printed.Run(() =>
        {
            // Sent before Init, so the Init lines can show that it was dropped.
            TrackEvent.Event("Early");
            TrackEvent.Init();
        });
    }

    private static string[] Lines(Action action)
    {
        return Printed.Run(action).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void InitStartsEverySdkAndCallsBeforeItAreDropped()
    {
        Assert.Equal(new[]
        {
            "Facebook Init",
            "Bugly InitWithAppId BUGLY_ID_PLACEHOLDER",
            "Bugly EnableExceptionHandler",
            "Umeng StartWithAppKeyAndChannelId UM_ID_PLACEHOLDER GooglePlay",
            "AppsFlyer setAppsFlyerKey APPSFLYER_KEY_PLACEHOLDER",
            "[Debug] com.example.game",
            "AppsFlyer setAppID com.example.game",
            "AppsFlyer init APPSFLYER_KEY_PLACEHOLDER AppsFlyerTrackerCallbacks",
        }, _init.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void EventSendsEachFormToEverySdk()
    {
        // Each overload reaches Umeng, Facebook and AppsFlyer in that order. A label becomes
        // fb_description on Facebook or type on AppsFlyer. A value becomes Facebook's valueToSum
        // and the label's value elsewhere, as 5 in {Shop=5}.
        Assert.Equal(new[]
        {
            "Umeng Event Gold", "Facebook LogAppEvent Gold", "AppsFlyer trackRichEvent Gold {}",
            "Umeng Event Gold Shop", "Facebook LogAppEvent Gold {fb_description=Shop}", "AppsFlyer trackRichEvent Gold {type=Shop}",
            "Umeng Event Gold {Shop=5}", "Facebook LogAppEvent Gold 5 {fb_description=Shop}", "AppsFlyer trackRichEvent Gold {Shop=5}",
        }, Lines(() =>
        {
            TrackEvent.Event("Gold");
            TrackEvent.Event("Gold", "Shop");
            TrackEvent.Event("Gold", "Shop", 5);
        }));
    }

    [Fact]
    public void FinishLevelIsALevelAchieved()
    {
        Assert.Equal(new[]
        {
            "Umeng GA.FinishLevel 3",
            "Facebook LogAppEvent fb_mobile_level_achieved {fb_level=3}",
            "AppsFlyer trackRichEvent af_level_achieved {af_level=3}",
        }, Lines(() => TrackEvent.FinishLevel("3")));
    }

    [Fact]
    public void PayIsAPayEventAndAPurchase()
    {
        // Pay(2, "gems_100") gives a Umeng GA.Pay with source Paypal and coin 0, then the ordinary
        // Pay event, then a purchase in USD on Facebook and AppsFlyer.
        Assert.Equal(new[]
        {
            "Umeng GA.Pay 2 Paypal 0",
            "Umeng Event Pay gems_100", "Facebook LogAppEvent Pay {fb_description=gems_100}", "AppsFlyer trackRichEvent Pay {type=gems_100}",
            "Facebook LogPurchase 2 {fb_content_id=gems_100, fb_currency=USD}",
            "AppsFlyer trackRichEvent af_purchase {af_content_id=gems_100, af_revenue=2, af_currency=USD}",
        }, Lines(() => TrackEvent.Pay(2, "gems_100")));
    }

    [Fact]
    public void AdsAreTrackedByType()
    {
        // Interstitial ads take the Page prefix and rewarded video the Video prefix, and only a
        // rewarded show adds Daily_Video.
        Assert.Equal(new[]
        {
            "Umeng Event PageAdsRequire 1", "Umeng Event AdRequire",
            "Umeng Event VideoAdsRequire 2", "Umeng Event AdRequire",
            "Umeng Event PageAdsShow 3", "Umeng Event AdShow",
            "Umeng Event VideoAdsShow 4", "Umeng Event Daily_Video", "Umeng Event AdShow",
        }, Lines(() =>
        {
            TrackEvent.AdRequireTrack(AdsType.InterstitialAds, 1);
            TrackEvent.AdRequireTrack(AdsType.RewardedVideo, 2);
            TrackEvent.AdShowTrack(AdsType.InterstitialAds, 3);
            TrackEvent.AdShowTrack(AdsType.RewardedVideo, 4);
        }).Where(l => l.StartsWith("Umeng")));
    }

    [Fact]
    public void FirstTopUpIsSentOnlyWhenTheTotalReachesOne()
    {
        // From a stored 0, the first TopUpTimes(1) brings the total to 1 and sends First_TopUp.
        // The second brings it to 2, prints nothing and is saved.
        SaveData.SetSecretString("TopUpTimes", "0");
        Assert.Contains("Umeng Event First_TopUp", Lines(() => TrackEvent.TopUpTimes(1)));
        Assert.Empty(Lines(() => TrackEvent.TopUpTimes(1)));
        Assert.Equal("2", SaveData.GetSecretString("TopUpTimes", "0"));
    }

    [Fact]
    public void LoginDaysSendsOnePassedMilestoneAndStops()
    {
        // A stored 1 is one millisecond after 1970 and long past, while the seven-day mark is a
        // week ahead, so only two milestones are due.
        SaveData.SetSecretString("Login_Next_Day", "1");
        SaveData.SetSecretString("Login_Three_Day", "1");
        SaveData.SetSecretString("Login_Seven_Day", TimeTool.GetSevenDay().ToString());
        Thread.Sleep(2100);
        Assert.Equal(new[]
        {
            "Umeng Event Login_Next_Day", "Facebook LogAppEvent Login_Next_Day", "AppsFlyer trackRichEvent Login_Next_Day {}",
        }, Lines(() =>
        {
            // Two frames run and both past milestones are due, yet only Login_Next_Day is sent,
            // and its stored value becomes -1.
            AdGameObject.Instance.Update();
            AdGameObject.Instance.Update();
        }));
        Assert.Equal("-1", SaveData.GetSecretString("Login_Next_Day", "0"));
    }
}
