// Stand-in for the publisher's tracker and cross-promotion (Percent, Percent.Event): nothing is sent;
// it prints what it is asked, and an interstitial may always be shown.
using System;
using UnityEngine;

namespace Percent
{
    public class PercentTracker : MonoBehaviour
    {
        public void triggerSeeAdsReward() => Console.WriteLine("[tracker] rewarded video seen");

        public void triggerSeeAdsInterstitial() => Console.WriteLine("[tracker] interstitial seen");
    }
}

namespace Percent.Event
{
    public static class CrossPromotion
    {
        public static bool isInterstitialShowable() => true;

        public static void reportShowInterstitial() => Console.WriteLine("[cross promotion] interstitial shown");
    }
}
