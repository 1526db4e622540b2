// Stand-in for UnityEngine's Debug: console messages go to the host log.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            HostLog.Write("log: " + message);
        }

        public static void LogError(object message)
        {
            HostLog.Write("error: " + message);
        }
    }
}
