using UnityEngine;
using UnityEngine.UI; // Added to use the UI Toggle types.

/// <summary>
/// Prompt asking the player to rate the game. It shows only while enabled in the save data and
/// after enough plays.
/// </summary>
[DisallowMultipleComponent]
public class UIRateGame : MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    // Editor references
    [SerializeField] private Toggle _dontShowThisAgainToggle;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
    }
    
    public void Display(bool displayUIBackground)
    {
        // Set to false by Yes or by the don't-show toggle, and then the prompt never appears.
        if (SaveGameController.Instance.SaveGameData.UIRateGameOn == false)
            return;
        // Needs the counter to reach 5. It is reset to 0 below, so the next prompt needs it to
        // reach 5 again.
        if (SaveGameController.Instance.SaveGameData.GamePlayUIRateGameCounter < 5)
            return;
		
		// Reset the game play counter to zero as we are about to request to rate again.
		SaveGameController.Instance.SaveGameData.GamePlayUIRateGameCounter = 0;

		// Resave the game as we may close it at any moment
		SaveGameController.Instance.SaveGame();
		
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.RateGame);
        UnityAnalyticsController.Instance.TriggerEvent("UIRateGame");

        // Reset this toggle back to off.
        _dontShowThisAgainToggle.isOn = false;
    }

    public void Hide(bool hideUIBackground)
    {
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

    public void Yes()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        UnityAnalyticsController.Instance.TriggerEvent("UIRateGameButtonYes");
        // The Windows editor opens the Android URL too.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(GameController.Instance.AndroidURL);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(GameController.Instance.IOSURL);
        }
        else
        {
            Debug.LogError("Rate Game - Platform not supported!");
        }
        // Marked as done and saved at once even when no store page opened, so after Yes the prompt
        // never returns.
        SaveGameController.Instance.SaveGameData.UIRateGameOn = false;
        SaveGameController.Instance.SaveGame();
        _uiController.UIHide();
    }

    // Update this Not Now toggle: If this is on then you should not remind me latter another time
    public void SwitchRateGame()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        // On means never prompt again, and turning it back off re-enables the prompt. The choice
        // is saved on every change.
        if (_dontShowThisAgainToggle.isOn)
        {
            SaveGameController.Instance.SaveGameData.UIRateGameOn = false;
        }
        else
        {
            SaveGameController.Instance.SaveGameData.UIRateGameOn = true;
        }
        SaveGameController.Instance.SaveGame();
    }
}
