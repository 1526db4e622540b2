/*
 * Credits screen opened from the main menu. Display and Hide run its UIAnimator and keep the
 * controller's UI stack in step by pushing and popping Credits. Its buttons open developer pages
 * or the store page for rating, and each click sends an analytics event.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UICredits : MonoBehaviour
{
    #region Private Variables
    /// <summary>
    /// Both are set in Awake, and Display and Hide depend on both.
    /// </summary>
    private UIController _uiController;
    private UIAnimator _uiAnimator;
    #endregion

    #region Private Functions
    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
        
    }
    #endregion

    #region Display
    public void Display(bool displayUIBackground)
    {
        // The controller opens credits with false, because it replaces the main menu as a full
        // screen.
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Credits);
        
        UnityAnalyticsController.Instance.TriggerEvent("UICredits");
    }
    #endregion
    
    #region Hide
    public void Hide(bool hideUIBackground)
    {
        // With false, the background is not hidden but moved under the screen recorded as
        // PreviousUI. The pop comes last.
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            _uiController.SetUIBackgroundToPreviousUI();
        }
        
        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }
    #endregion
    
    #region Developer Links
    public void IxdetroGames()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // The analytics event fires before the platform check, so it is sent even where no page
        // opens. The Windows editor takes the Android link.
        UnityAnalyticsController.Instance.TriggerEvent("UIButtonIxdetroGamesStore");
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            DisplayWebpage("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DisplayWebpage("https://itunes.apple.com/us/developer/example-studio/id0000000000?mt=8");
        }
    }
    
    public void IxdetroGamesFacebook()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // The page is passed on for every platform, and DisplayWebpage decides whether it actually
        // opens.
        UnityAnalyticsController.Instance.TriggerEvent("UIButtonIxdetroGamesFacebook");
        DisplayWebpage("https://www.facebook.com/pg/Example-Studio-000000000000000/about/");
    }
    #endregion
    
    #region Rate Game
    public void RateGame()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // The store links are read from GameController rather than stored here, and the Windows
        // editor uses the Android one.
        UnityAnalyticsController.Instance.TriggerEvent("UIButtonRateGame");
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            DisplayWebpage(GameController.Instance.AndroidURL);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DisplayWebpage(GameController.Instance.IOSURL);
        }
    }
    #endregion

    /// <summary>
    /// Links open only on Android, iOS or the Windows editor; other platforms just log. The click
    /// sound is played by the calling button handler.
    /// </summary>
    private void DisplayWebpage(string url)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(url);
        }
        else
        {
            Debug.Log("Display webpage not implemented for this platform...");
        }
    }
}
