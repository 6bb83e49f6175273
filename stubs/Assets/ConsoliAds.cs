// Stand-in for the ConsoliAds ad SDK: shows no ad, only logs each request; no reward is ever watched here.
using UnityEngine;

public class ConsoliAds : MonoBehaviour {

    public static ConsoliAds Instance;
    // Set by the SDK when a rewarded video was watched to the end: never by this stand-in.
    public static bool rewardWatched;

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Debug.Log("ConsoliAds: interstitial asked for at " + sceneIndex + " (no ad shown)");
    }

    public void ShowRewardedVideo(int sceneIndex)
    {
        Debug.Log("ConsoliAds: rewarded video asked for at " + sceneIndex + " (no ad shown)");
    }

    public void HideBanner()
    {
        Debug.Log("ConsoliAds: banner hidden");
    }

    public void LogScreen(string screenName)
    {
        Debug.Log("ConsoliAds: " + screenName);
    }
}
