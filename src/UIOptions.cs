using UnityEngine;
using UnityEngine.UI; // Added to use the UI Slider and Toggle types.

/// <summary>
/// Options screen. Changes update the in-memory save data right away but are written to storage
/// only when the screen hides.
/// </summary>
[DisallowMultipleComponent]
public class UIOptions: MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIConfirm _uiConfirm;
    private UIViewCoin _uiViewCoin;
    private UIViewScore _uiViewScore;
    private UIAnimator _uiAnimator;

    // Editor references
    [SerializeField] private Slider _backgroundMusicSlider;
    [SerializeField] private Slider _soundEffectsSlider;
    [SerializeField] private Toggle _vibrateToggle;
    [SerializeField] private Toggle _tutorialToggle;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        // Looked up once here. UpdateGameUI in Start depends on all of them.
        _uiConfirm = FindObjectOfType<UIConfirm>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    /// <summary>
    /// Start runs after Awake, so the lookups above are set before UpdateGameUI uses them.
    /// </summary>
    private void Start()
    {
        // Update all the UI elements to the latest settings
        UpdateGameUI();
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Options);
        UnityAnalyticsController.Instance.TriggerEvent("UIOptions");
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
        // This is the one place that persists the changes made by the setters below.
        SaveGameController.Instance.SaveGame();
    }

    // Update the background music slider. This is triggered when the on value change event happens for the slider
    public void SetBackgroundMusicVolume(float volume)
    {
        AudioController.Instance.SetBackgroundMusicVolume(volume);
        // Not saved here; Hide writes it.
        SaveGameController.Instance.SaveGameData.BackgroundMusicVolume = volume;
    }

    // Update the sound effects slider. This is triggered when the on value change event happens for the slider
    public void SetSoundEffectsVolume(float volume)
    {
        AudioController.Instance.SetSoundEffectsVolume(volume);
        SaveGameController.Instance.SaveGameData.SoundEffectsVolume = volume;
    }

    // Update the vibrate setting. This is triggered when the on value change event happens for the toggle
    public void SwitchVibrate()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        // Reads the toggle's new state. SetupVibrate then writes the same value back, so the
        // toggle does not change again.
        SaveGameController.Instance.SaveGameData.VibrateOn = _vibrateToggle.isOn;
        SetupVibrate();
    }
    
    // Update the tutorial setting. This is triggered when the on value change event happens for the toggle
    public void SwitchTutorial()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        SaveGameController.Instance.SaveGameData.TutorialOn = _tutorialToggle.isOn;
        SetupTutorial();
    }

    // Called when the Reset button is clicked
    public void ConfirmResetGame()
    {
        _uiConfirm.ResetGame();
    }

    // Function to call when the game UI needs updating
    public void UpdateGameUI()
    {
        // Update the volume of the background music
        SetupBackgroundMusic();

        // Update the volume of the sound effects
        SetupSoundEffects();

        // Setup and turn on/off the vibrate
        SetupVibrate();

        // Setup and turn on/off the tutorial
        SetupTutorial();

        // Update the UI visuals of the coin
        _uiViewCoin.UpdateCoinText(0f);

        // Update the UI visuals of the score
        _uiViewScore.UpdateScoreText();
    }

    // Called to setup the background music
    private void SetupBackgroundMusic()
    {
        AudioController.Instance.SetBackgroundMusicVolume(SaveGameController.Instance.SaveGameData.BackgroundMusicVolume);
        // Setting the slider may raise its change event, which calls SetBackgroundMusicVolume with
        // this same saved value.
        _backgroundMusicSlider.value = SaveGameController.Instance.SaveGameData.BackgroundMusicVolume;
    }

    // Called to setup the sound effects
    private void SetupSoundEffects()
    {
        AudioController.Instance.SetSoundEffectsVolume(SaveGameController.Instance.SaveGameData.SoundEffectsVolume);
        // Setting the slider may raise its change event, which calls SetSoundEffectsVolume with
        // this same saved value.
        _soundEffectsSlider.value = SaveGameController.Instance.SaveGameData.SoundEffectsVolume;
    }

    // Called to setup the vibrate
    private void SetupVibrate()
    {
        // If the saved value differs from the toggle, setting it raises the toggle event, which
        // runs SwitchVibrate and plays its click sound.
        _vibrateToggle.isOn = SaveGameController.Instance.SaveGameData.VibrateOn;
    }

    // Called to setup the tutorial
    private void SetupTutorial()
    {
        // If the saved value differs from the toggle, setting it raises the toggle event, which
        // runs SwitchTutorial and plays its click sound.
        _tutorialToggle.isOn = SaveGameController.Instance.SaveGameData.TutorialOn;
    }

    public void GodMode()
    {
    }
}
