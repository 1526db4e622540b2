/*
 * Offers the player a timed chance to continue after losing. Display goes straight to game over
 * when there is no internet or the continue has been used. Otherwise it shows the panel, pushes it
 * on the UIController stack, pauses the game and starts a countdown. Update drains that countdown
 * on unscaled time into a progress bar and asks the controller to hide near the end. Yes stops the
 * countdown and, outside the Windows editor, marks the choice and requests a rewarded video. Hide
 * resumes play and calls game over unless Yes was chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class UIGameContinue: MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    // Editor references
    [SerializeField] private Image _progressBarImage;
    /// <summary>
    /// Chooses whether the bar fills from empty or drains from full; both modes reach their hide
    /// threshold when about 0.8% of _maxTime is left.
    /// </summary>
    [SerializeField] bool _countUp = false;

    // Members
    [ReadOnly] [SerializeField] private bool _timerEnabled = false;
    [SerializeField] [Range(0f, 10f)] private float _maxTime = 5.0f;
    [ReadOnly] [SerializeField] private float _timer;
    [ReadOnly] [Range(0f, 1f)] [SerializeField] private float _amount;
    /// <summary>
    /// While false, Display skips the offer entirely; GameContinue clears it and GameContinueReset
    /// sets it again.
    /// </summary>
    [ReadOnly] [SerializeField] private bool _gameContinueEnabled = true;
    /// <summary>
    /// Set by Yes and read by Hide to decide whether game over follows; Hide clears it every time.
    /// </summary>
    private bool _selectedYes = false;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (_timerEnabled == false)
            return;
        // Unscaled time keeps the countdown running even when Time.timeScale is zero, which
        // matters because Display pauses the game. A long frame stops at zero, which still hides.
        _timer = Mathf.Max(_timer - Time.unscaledDeltaTime, 0.0f);
        if (_timer >= 0.0f)
        {
            if (_countUp)
            {
                // With _maxTime 5, after 4.96 s _timer is 0.04 and _amount is 0.992, which meets
                // the threshold below.
                _amount = 1f - (_timer / _maxTime);
                SetProgressBarAmount(_amount);
                if (_amount >= 0.992f)
                {
                    _uiController.UIHide();
                }
            }
            else
            {
                _amount = _timer / _maxTime;
                SetProgressBarAmount(_amount);
                if (_amount <= 0.008f)
                {
                    _uiController.UIHide();
                }
            }
        }
    }

    public void Display(bool displayUIBackground)
    {
        // Both checks must pass before any animation or pause happens, so a failing check leaves
        // the game unpaused and hands over to game over.
        if (GameController.Instance.CheckInternetAvailability() == false)
        {
            _uiController.UIGameOver();
            return;
        }
        if (_gameContinueEnabled == false)
        {
            _uiController.UIGameOver();
            return;
        }
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.GameContinue);
        // The countdown restarts from the full _maxTime on every Display.
        _timer = _maxTime;
        _timerEnabled = true;
        GameController.Instance.PauseGame();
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
        GameController.Instance.ResumeGame();
        _timerEnabled = false;
        // Any hide without a prior Yes leads to game over, and the flag is reset afterward so the
        // next Display starts from false.
        if (_selectedYes == false)
            _uiController.UIGameOver();
        _selectedYes = false;
    }

    public void GameContinue()
    {
        _gameContinueEnabled = false;
    }

    public void GameContinueReset()
    {
        _gameContinueEnabled = true;
    }

    public void Yes()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        // Stopping the timer first keeps Update from hiding the panel while the choice is handled.
        _timerEnabled = false;
        // In the Windows editor the panel hides at once, no ad is requested and _selectedYes stays
        // false.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            _uiController.UIHide();
            return;
        }
        _selectedYes = true;
        AdController.Instance.DisplayRewardBasedVideo(AdController.RewardBasedVideoAdType.GameContinue);
    }

    /// <summary>
    /// fillAmount takes 0 to 1; Update passes _timer / _maxTime or its complement, both within that
    /// range.
    /// </summary>
    public void SetProgressBarAmount(float amount)
    {
        _progressBarImage.fillAmount = amount;
    }
}
