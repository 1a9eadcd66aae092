// Stand-in for the Chartboost ads plug-in (ChartboostSDK), not the service: shows are recorded and
// logged; with no ad network every ad fails to load and its event fires, unless a test's own call
// lets the next ads play (a rewarded video then completes, an interstitial closes).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        private readonly string name;

        private CBLocation(string name)
        {
            this.name = name;
        }

        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        InternetUnavailable,
        NoAdFound
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCloseInterstitial;

        /// <summary>"interstitial Default", "rewarded Home Screen" ...</summary>
        public static readonly List<string> Shown = new List<string>();
        private static bool adsPlay;

        internal static void Reset()
        {
            didCompleteRewardedVideo = null;
            didFailToLoadRewardedVideo = null;
            didFailToLoadInterstitial = null;
            didCloseInterstitial = null;
            Shown.Clear();
            adsPlay = false;
        }

        /// <summary>For a test's own call only: the next ads play to the end.</summary>
        public static void PlayAdsForTest(bool play)
        {
            adsPlay = play;
        }

        public static void showInterstitial(CBLocation location)
        {
            Shown.Add("interstitial " + location);
            Debug.Log("Chartboost interstitial " + location);
            if (adsPlay) didCloseInterstitial?.Invoke(location);
            else didFailToLoadInterstitial?.Invoke(location, CBImpressionError.InternetUnavailable);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Shown.Add("rewarded " + location);
            Debug.Log("Chartboost rewarded video " + location);
            if (adsPlay) didCompleteRewardedVideo?.Invoke(location, 1);
            else didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.InternetUnavailable);
        }
    }
}
