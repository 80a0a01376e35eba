// Stand-in for the ZY SDK's Java class com.zongyi.zysdk.unity.ZYSDKU3D: online parameters from a file, rating dialog, icon and big-picture ads.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Android
{
    public static class ZYSDKU3D
    {
        // Remembers the callback object, reads the key=value params file and answers on the next frame.
        public static void Init(string objectName, string key, string channel)
        {
            Device.Log("Init SDK, object " + objectName + ", key " + key + ", channel " + channel);
            Device.sdkObject = objectName;
            Device.parameters.Clear();
            string file = Player.ParamsFile;
            if (file == null)
            {
                Player.UnitySendMessage(objectName, "GetParamBack", "ok");
                return;
            }
            if (!File.Exists(file))
            {
                Device.Log("params file missing: " + file);
                Player.UnitySendMessage(objectName, "GetParamError", "params file missing: " + file);
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    Device.parameters[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
                }
            }
            Player.UnitySendMessage(objectName, "GetParamBack", file);
        }

        public static void InitAdSdk()
        {
            Device.Log("InitAdSdk");
        }

        public static string GetParamOf(string key)
        {
            string value;
            if (!Device.parameters.TryGetValue(key, out value))
            {
                value = string.Empty;
            }
            Device.Log("GetParamOf " + key + " = \"" + value + "\"");
            return value;
        }

        public static bool IsCanRate()
        {
            Device.Log("IsCanRate true");
            return true;
        }

        public static void RateWithTip(string objectName, string title, string message, string yesButton, string noButton, string market, string successText)
        {
            Device.Log("RateWithTip " + title);
            Device.rateObject = objectName;
            Device.rateSuccess = successText;
            Device.rateDialog = "rating dialog \"" + title + "\" \"" + message.Replace("\n", " ").Trim() + "\" [" + yesButton + "] [" + noButton + "] " + market;
        }

        public static void RateWithUrl(string objectName, string successText)
        {
            Device.Log("RateWithUrl");
            Device.rateObject = objectName;
            Device.rateSuccess = successText;
            Device.rateDialog = "rating page of the market";
        }

        public static void ShowAdCircle(float left, float top, float size)
        {
            Device.Log("ShowAdCircle");
            Device.circleAd = string.Format(CultureInfo.InvariantCulture, "circle ad at {0}, {1} size {2}", left, top, size);
        }

        public static void HideAdCircle()
        {
            Device.Log("HideAdCircle");
            Device.circleAd = null;
        }

        public static void ShowAdTriangle(float size)
        {
            Device.Log("ShowAdTriangle");
            Device.triangleAd = string.Format(CultureInfo.InvariantCulture, "triangle ad size {0}", size);
        }

        public static void HideAdTriangle()
        {
            Device.Log("HideAdTriangle");
            Device.triangleAd = null;
        }

        public static void ShowBigPic()
        {
            Device.Log("ShowBigPic");
            Device.bigPicAd = true;
        }

        public static void OnResume()
        {
            Device.Log("OnResume");
        }
    }
}
