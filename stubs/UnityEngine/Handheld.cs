// Stand-in for Unity's Handheld: Vibrate makes the device stand-in record a vibration.
namespace UnityEngine
{
    public class Handheld
    {
        public static void Vibrate()
        {
            Android.Device.Vibrate();
        }
    }
}
