/*
 * Awake keeps the first instance as the static Instance across scene loads and destroys any later
 * duplicate's object; CheckAppsflyerBeforePublish logs an error when the serialized app ID is
 * empty.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class AppsFlyerApi : MonoBehaviour
{
    public static AppsFlyerApi Instance;

    [SerializeField]
    private string _appID;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void CheckAppsflyerBeforePublish()
    {
        // Only an exactly empty string fails this check; a whitespace-only ID passes silently.
        if (_appID == string.Empty)
        {
            Debug.LogError("Build Error - Appsflyer not setup properly, make sure to input the app ID.\nWill fail iOS publish build.");
        }
    }
}
