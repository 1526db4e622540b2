// Stand-in for UnityEngine's Handheld: a vibration is printed.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            HostLog.Write("vibrate");
        }
    }
}
