// Stand-in for the ad plug-in (banner and interstitial ads): ads are not rebuilt here. Each call
// prints what it would do; an interstitial is ready once loaded and used up when shown.
using System;

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
    }

    public class Admob
    {
        bool interstitialReady;

        public static Admob Instance() => UnityEngine.Engine.Single<Admob>();

        public void initAdmob(string bannerID, string fullID) => Console.WriteLine("[ad] init");
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) => Console.WriteLine("[ad] banner " + instanceName);
        public void loadInterstitial() { interstitialReady = true; Console.WriteLine("[ad] interstitial loaded"); }
        public bool isInterstitialReady() => interstitialReady;
        public void showInterstitial() { interstitialReady = false; Console.WriteLine("[ad] interstitial shown"); }
    }
}
