// Stand-in for the Android device's screen: what the activity and the ZY SDK show, for the host's `show`, and the player's answers to them.
using System.Collections.Generic;
using UnityEngine;

namespace Android
{
    public static class Device
    {
        internal static string sdkObject;
        internal static readonly Dictionary<string, string> parameters = new Dictionary<string, string>();
        internal static bool banner;
        internal static bool interstitial;
        internal static readonly List<string> toasts = new List<string>();
        internal static string rateDialog;
        internal static string rateObject;
        internal static string rateSuccess;
        internal static string circleAd;
        internal static string triangleAd;
        internal static bool bigPicAd;
        internal static int vibrations;
        internal static readonly List<string> events = new List<string>();

        // What the device shows now; toasts, vibrations and GA events only since the last call.
        public static IEnumerable<string> ShowLines()
        {
            List<string> lines = new List<string>();
            if (banner)
            {
                lines.Add("banner ad");
            }
            if (interstitial)
            {
                lines.Add("interstitial ad");
            }
            if (rateDialog != null)
            {
                lines.Add(rateDialog);
            }
            if (circleAd != null)
            {
                lines.Add(circleAd);
            }
            if (triangleAd != null)
            {
                lines.Add(triangleAd);
            }
            if (bigPicAd)
            {
                lines.Add("big-picture ad");
            }
            foreach (string toast in toasts)
            {
                lines.Add("toast \"" + toast + "\"");
            }
            if (vibrations > 0)
            {
                lines.Add("vibration x" + vibrations);
            }
            foreach (string gaEvent in events)
            {
                lines.Add("GA event " + gaEvent);
            }
            toasts.Clear();
            vibrations = 0;
            events.Clear();
            return lines;
        }

        // The player clicks (true) or closes the interstitial: the SDK object hears OnInterstitialAdClick "1" / "0".
        public static bool AnswerInterstitial(bool clicked)
        {
            if (!interstitial)
            {
                return false;
            }
            interstitial = false;
            Log("interstitial " + (clicked ? "clicked" : "closed"));
            if (sdkObject != null)
            {
                Player.UnitySendMessage(sdkObject, "OnInterstitialAdClick", clicked ? "1" : "0");
            }
            return true;
        }

        // The player confirms the rating dialog: its object hears RateBlock and the success text is toasted.
        public static bool ConfirmRate()
        {
            if (rateDialog == null)
            {
                return false;
            }
            rateDialog = null;
            Log("rating confirmed");
            Player.UnitySendMessage(rateObject, "RateBlock", null);
            toasts.Add(rateSuccess);
            return true;
        }

        internal static void Vibrate()
        {
            Log("Vibrate");
            vibrations++;
        }

        internal static void Log(string call)
        {
            Debug.Log("device: " + call);
        }
    }
}
