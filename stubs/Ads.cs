// Stand-in for the ad service: nothing is fetched or shown. The banner counts as loaded once
// Ads_Script starts, and an interstitial is only logged.
using UnityEngine;

public class Ads_Script : MonoBehaviour
{
    public static bool IsBanner_Loaded;

    void Start()
    {
        IsBanner_Loaded = true;
    }
}

public class AdsCalling : MonoBehaviour
{
    public void googleInterstitialAds()
    {
        Debug.Log("interstitial ad would show here");
    }
}
