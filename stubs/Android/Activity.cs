// Stand-in for the game's Android activity (UnityPlayer.currentActivity): login, banner and interstitial ads, toasts, analytics events.
namespace Android
{
    public class Activity
    {
        public void Login()
        {
            Device.Log("Login");
        }

        public void ShowBannerAd()
        {
            Device.Log("ShowBannerAd");
            Device.banner = true;
        }

        public void DestroyBannerAd()
        {
            Device.Log("DestroyBannerAd");
            Device.banner = false;
        }

        public void ShowInterstitialAd()
        {
            Device.Log("ShowInterstitialAd");
            Device.interstitial = true;
        }

        public void ShowToast(string text)
        {
            Device.Log("ShowToast " + text);
            Device.toasts.Add(text);
        }

        public void GA_Event(string name, HashMap map)
        {
            string gaEvent = name + " " + (map != null ? map.ToString() : "null");
            Device.Log("GA_Event " + gaEvent);
            Device.events.Add(gaEvent);
        }

        public void GA_Event(string name, HashMap map, int duration)
        {
            string gaEvent = name + " " + (map != null ? map.ToString() : "null") + " duration " + duration;
            Device.Log("GA_Event " + gaEvent);
            Device.events.Add(gaEvent);
        }
    }
}
