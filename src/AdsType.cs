/// <summary>
/// 广告类型
/// </summary>
public enum AdsType
{
    InterstitialAds,
    RewardedVideo
}
