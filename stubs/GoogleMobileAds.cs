// Stand-in for the AdMob ad network (GoogleMobileAdsBanner, GoogleMobileAdsRewarded and the
// GoogleMobileAds.Api namespace): ads are logged, and a rewarded ad is watched whenever one is
// loaded, which is always unless a test says otherwise.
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
    public static bool loaded = true;

    void Awake() => instance = this;

    public bool showAd(RewardResulVoidtDelegate onRewarded)
    {
        if (!loaded) return false;
        Host.Log("AdMob: rewarded ad watched");
        onRewarded?.Invoke();
        return true;
    }
}
