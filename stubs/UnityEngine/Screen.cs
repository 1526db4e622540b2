// Stand-in for UnityEngine's Screen: a pretend display size the host can change.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;

        public static void ResetForHost()
        {
            width = 1920;
            height = 1080;
        }
    }
}
