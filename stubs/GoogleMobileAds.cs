// Stand-in for the AdMob ad network (GoogleMobileAdsBanner, GoogleMobileAdsRewarded and the
// GoogleMobileAds.Api namespace): ads are logged, and a rewarded ad is always watched.
using UnityEngine;

namespace GoogleMobileAds.Api { }

public class GoogleMobileAdsBanner : MonoBehaviour
{
    public static GoogleMobileAdsBanner instance;

    void Awake() => instance = this;

    public void showBanner(bool show = true) => Host.Log(show ? "AdMob: banner shown" : "AdMob: banner hidden");

    public void ShowInterstitial() => Host.Log("AdMob: interstitial shown");
}

public class GoogleMobileAdsRewarded : MonoBehaviour
{
    public delegate void RewardResulVoidtDelegate();

    public static GoogleMobileAdsRewarded instance;

    void Awake() => instance = this;

    public bool showAd(RewardResulVoidtDelegate onRewarded)
    {
        Host.Log("AdMob: rewarded ad watched");
        onRewarded?.Invoke();
        return true;
    }
}
