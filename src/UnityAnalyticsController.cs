/*
 * Keeps one static instance that passes named events to the AnalyticsTracker on the same object. A
 * later copy destroys its game object and returns before the tracker lookup.
 */
using UnityEngine;
using UnityEngine.Analytics;

[DisallowMultipleComponent]
[RequireComponent(typeof(AnalyticsTracker))]
public class UnityAnalyticsController : MonoBehaviour
{
    public static UnityAnalyticsController Instance;

    private AnalyticsTracker _analyticsTracker;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        _analyticsTracker = GetComponent<AnalyticsTracker>();
    }

    // Start is called before the first frame update
    private void Start() { }

    /// <summary>
    /// Trigger a predefined event.
    /// </summary>
    /// <param name="eventName">Event tag.</param>
    public void TriggerEvent(string eventName)
    {
        // The name is set just before the trigger, so each call sends its own name.
        _analyticsTracker.eventName = eventName;
        _analyticsTracker.TriggerEvent();
    }
}
