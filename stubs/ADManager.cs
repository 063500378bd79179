// Stand-in for the ad network (ADManager): no ad is shown; a rewarded video ends at once, watched.
using System;
using UnityEngine;

public class ADManager : MonoBehaviour
{
    public static ADManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowRewardedVideo(Action onWatched)
    {
        Console.WriteLine("[ads] rewarded video watched");
        onWatched();
    }

    public void ShowInterstitialAd() => Console.WriteLine("[ads] interstitial shown");
}
