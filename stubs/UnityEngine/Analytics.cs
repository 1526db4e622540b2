// Stand-in for UnityEngine.Analytics' AnalyticsTracker: nothing is sent; each event is printed.
namespace UnityEngine.Analytics
{
    public class AnalyticsTracker : MonoBehaviour
    {
        public string eventName;

        public void TriggerEvent()
        {
            HostLog.Write("analytics: " + eventName);
        }
    }
}
