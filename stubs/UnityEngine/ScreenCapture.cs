// Stand-in for Unity's ScreenCapture: writes the blank screen (Screen.width x Screen.height, black) as a PNG.
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            Texture2D screen = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            File.WriteAllBytes(filename, screen.EncodeToPNG());
        }
    }
}
