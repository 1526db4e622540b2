// Stand-in for UnityEngine's QualitySettings: only the vsync setting, kept as set.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }
}
