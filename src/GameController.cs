/*
 * Keeps one game-wide controller that other code reaches through the static Instance. The first
 * copy to wake survives scene loads, and any later copy destroys itself. On Start it applies the
 * chosen frame-rate cap and multi-touch setting. Other code calls it to count plays and game
 * overs, pause through the global time scale, vibrate when the saved setting allows, and shake the
 * main camera. It can also capture a PNG of the main camera's view, which the share method hands
 * to an Android share sheet.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
public class GameController : MonoBehaviour
{
    public enum TargetFrameRateType
    {
        Uncapped,
        ThirtyFramesPerSecond,
        SixtyFramesPerSecond
    }

    /// <summary>
    /// Set by the first Awake, so code that reads it earlier finds null.
    /// </summary>
    public static GameController Instance;

    public int GamePlayCounter
    {
        get { return _gamePlayCounter; }
        private set { _gamePlayCounter = value; }
    }

    public int GameOverCounter
    {
        get { return _gameOverCounter; }
        private set { _gameOverCounter = value; }
    }

    public string AndroidURL
    {
        get { return _androidURL; }
        private set { _androidURL = value; }
    }

    public string IOSURL
    {
        get { return _iOSURL; }
        private set { _iOSURL = value; }
    }

    [SerializeField]
    private int _gamePlayCounter;
    [SerializeField]
    private int _gameOverCounter;

    [TitleGroup("Store Page Info")]
    [SerializeField]
    private string _androidURL;
    [SerializeField]
    private string _iOSURL;

    [TitleGroup("General Game Info")]
    [SerializeField]
    private TargetFrameRateType _targetFrameRate = TargetFrameRateType.SixtyFramesPerSecond;
    [SerializeField]
    private bool _multiTouchEnabled = true;

    private bool _shakingCamera;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    private void Start()
    {
        // Uncapped changes neither setting. Thirty syncs on every second vertical blank, which
        // gives 30 frames on a 60 Hz display. Sixty turns vSync off so that targetFrameRate alone
        // sets the rate.
        if (_targetFrameRate == TargetFrameRateType.ThirtyFramesPerSecond)
        {
            Application.targetFrameRate = 30;
            QualitySettings.vSyncCount = 2;
        }
        else if (_targetFrameRate == TargetFrameRateType.SixtyFramesPerSecond)
        {
            Application.targetFrameRate = 60;
            QualitySettings.vSyncCount = 0;
        }

        Input.multiTouchEnabled = _multiTouchEnabled;
    }

    #endregion // UNITY_FUNCTIONS

    public void IncrementGamePlayCounter()
    {
        _gamePlayCounter++;
    }

    public void IncrementGameOverCounter()
    {
        _gameOverCounter++;
    }

    /// <summary>
    /// Stops everything driven by scaled time, including physics and default tweens. Tweens set to
    /// unscaled update, like the tutorial ones, keep playing.
    /// </summary>
    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
    }

    public void Vibrate()
    {
        // Reads the saved vibrate setting on each call, so toggling it takes effect at once.
        if (SaveGameController.Instance.SaveGameData.VibrateOn)
            Handheld.Vibrate();
    }

    public void ShakeCamera(float duration, float strength, int vibrato, float randomness)
    {
        // A request made while a shake is running is dropped, not queued, so shakes never stack.
        if (_shakingCamera)
            return;

        _shakingCamera = true;
        Camera camera = Camera.main;
        // The flag clears when the tween is killed, which follows its completion too.
        camera.DOShakePosition(duration, strength, vibrato, randomness).OnKill(DoneShaking);
    }

    private void DoneShaking()
    {
        _shakingCamera = false;
    }

    /// <summary>
    /// Only reports whether a network route exists, over mobile data or a local network, not
    /// whether a request would succeed.
    /// </summary>
    public bool CheckInternetAvailability()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Renders the main camera once into an offscreen texture at screen size with a 24-bit depth
    /// buffer, then copies it into an RGB texture. It writes the result as PNG to Screenshot.png in
    /// persistent data, replacing the previous file. Only what that camera draws is captured, so
    /// screen-space overlay canvases are left out.
    /// </summary>
    public void TakeScreenshot()
    {
        int width = Screen.width;
        int height = Screen.height;
        Camera camera = Camera.main;

        RenderTexture render_texture = new RenderTexture(width, height, 24);
        camera.targetTexture = render_texture;

        Texture2D screen_shot_texture = new Texture2D(width,
            height, TextureFormat.RGB24, false);
        camera.Render();

        // ReadPixels copies from whichever render texture is active, so the target must be made
        // active first.
        RenderTexture.active = render_texture;

        screen_shot_texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);

        // Points the camera back at the screen and releases the temporary texture once its pixels
        // are copied.
        camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(render_texture);

        byte[] bytes = screen_shot_texture.EncodeToPNG();
        Destroy(screen_shot_texture);
        string path = System.IO.Path.Combine(Application.persistentDataPath, "Screenshot.png");

        System.IO.File.WriteAllBytes(path, bytes);
    }

    public void TakeScreenshotAndShare()
    {
        string shareText = "Check this out!\n";
        // Must match the path TakeScreenshot writes, because the file is read back from disk to be
        // shared.
        string screenshotPath = System.IO.Path.Combine(Application.persistentDataPath, "Screenshot.png");
        TakeScreenshot();
        if (Application.platform == RuntimePlatform.Android)
        {
            string storeText = "Try the game on play store at:\n" + _androidURL;
            string subject = Application.productName;

            // Builds an ACTION_SEND intent through the Java bridge. It carries the PNG, the share
            // text with the store URL, and the product name as subject, and is started from
            // Unity's current activity.
            AndroidJavaClass intentClass =
                new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject =
                new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>(
                "setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass unity =
                new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>(
                "currentActivity");

            // A content URI from the FileProvider declared in Plugins/Android, readable by the
            // receiving app; newer Android refuses file URIs.
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", screenshotPath);
            AndroidJavaClass fileProviderClass = new AndroidJavaClass("androidx.core.content.FileProvider");
            AndroidJavaObject uriObject = fileProviderClass.CallStatic<AndroidJavaObject>(
                "getUriForFile", currentActivity, Application.identifier + ".fileprovider", fileObject);

            intentObject.Call<AndroidJavaObject>(
                "putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"),
                uriObject);
            // Lets the receiving app read the content URI without holding a storage permission of
            // its own.
            intentObject.Call<AndroidJavaObject>(
                "addFlags", intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION"));
            intentObject.Call<AndroidJavaObject>(
                "putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),
                shareText + storeText);
            intentObject.Call<AndroidJavaObject>(
                "putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            currentActivity.Call("startActivity", intentObject);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.LogError("Sharing not implemented for iOS yet...");
        }
    }

    /// <summary>
    /// Only logs; nothing here stops a build.
    /// </summary>
    public void CheckStorePageURLsBeforePublish()
    {
        if (_androidURL.IsNullOrEmpty())
            Debug.LogError("Build Error - Android store page URL not setup properly.\nWill fail android publish build.");
        if (_iOSURL.IsNullOrEmpty())
            Debug.LogError("Build Error - iOS store page URL not setup properly.\nWill fail iOS publish build.");
    }

    /// <summary>
    /// Groups thousands by the current culture and shows no decimals: 1234567 becomes "1,234,567"
    /// under an English culture.
    /// </summary>
    public string NumberToStringCommaNumber(int number)
    {
        return string.Format("{0:n0}", number);
    }
}
