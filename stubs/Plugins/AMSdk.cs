// Stand-in for the publisher's SDK: ads (AMEvents.Ad), the privacy policy (AMEvents.Policy), the
// network check (AMUtils.AMNetwork) and the build parameters (AMConfigsParser). No ad network is
// reached: an ad is always ready, and Show raises Impression, then Success for a rewarded video,
// then Closed. The network counts as connected. The build parameters are an ordinary store build:
// nothing unlocked, not a free build.
using System;
using UnityEngine;

namespace AMEvents
{
    public static class Ad
    {
        public static class Banner
        {
            static bool disabled;
            public static bool IsAdDisabled() { return disabled; }
            public static void DisableAd() { disabled = true; }
            /// <summary>Stand-in only: puts banners back on (for tests).</summary>
            public static void ResetForTest() { disabled = false; }
        }

        public static class Interstitial
        {
            public static event Action Impression;
            public static event Action Closed;
            /// <summary>Stand-in only: how many interstitials were shown.</summary>
            public static int ShownCount { get; private set; }
            public static void Show()
            {
                ShownCount++;
                Debug.Log("Ad: interstitial shown");
                Impression?.Invoke();
                Closed?.Invoke();
            }
        }

        public static class RewardedVideo
        {
            /// <summary>The reward the stand-in grants for a watched video.</summary>
            public const int Reward = 1;
            public static event Action Impression;
            public static event Action<int> Success;
            public static event Action Closed;
            public static bool IsReady() { return true; }
            public static void Show()
            {
                Debug.Log("Ad: rewarded video shown");
                Impression?.Invoke();
                Success?.Invoke(Reward);
                Closed?.Invoke();
            }
        }
    }

    public static class Policy
    {
        /// <summary>Stand-in: the policy page the SDK would hand out, and whether it has it yet.</summary>
        public static string PrivacyUrl = "https://localhost/privacy";
        public static bool Ready = true;
        public static bool IsReady() { return Ready; }
        public static string GetPrivacyUrl() { return PrivacyUrl; }
    }
}

namespace AMUtils
{
    public static class AMNetwork
    {
        /// <summary>Stand-in: the device is online unless a test says otherwise.</summary>
        public static bool Connected = true;
        public static bool IsConnected() { return Connected; }
    }
}

public class AMBuildParams
{
    public string build_type = "release";
    public string payment = "paid";
    public string platform = "android";
    public bool unlock;
}

public static class AMConfigsParser
{
    public static AMBuildParams AMBuildParamsInside { get; } = new AMBuildParams();
}
