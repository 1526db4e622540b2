using UnityEngine;

/// <summary>
/// Game screen. Displaying it starts a new match and hiding it ends the match. Its first child is
/// the parent for the countdown and the goal banners.
/// </summary>
[DisallowMultipleComponent]
public class UIGame : MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;
    private UIGameContinue _uiGameContinue;
    private UITutorial _uiTutorial;
    private UIViewScore _uiViewScore;
    // Taken before the shared background can be put in front of it as the first child.
    private Transform _bannerTransform;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
        _uiGameContinue = FindObjectOfType<UIGameContinue>();
        _uiTutorial = FindObjectOfType<UITutorial>();
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _bannerTransform = transform.GetChild(0);
    }

    private void Start()
    {
    }

    #endregion // UNITY_FUNCTIONS

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        // Pushed before the tutorial, which opens only while Game is the active UI.
        _uiController.PushUI(UIController.UIType.Game);

        GameController.Instance.IncrementGamePlayCounter();
        SaveGameController.Instance.SaveGameData.GamePlayUIRateGameCounter++;
        // One continue a match.
        _uiGameContinue.GameContinueReset();
        WorldController.Instance.NewGame();
        // The new match's scores are on screen from its start.
        _uiViewScore.UpdateScoreText();

        if (SaveGameController.Instance.SaveGameData.TutorialOn)
        {
            _uiTutorial.DisplayTutorial();
        }
        UnityAnalyticsController.Instance.TriggerEvent("UIGame");
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            // When the background stays, it goes back to the previous UI instead of animating out.
            _uiController.SetUIBackgroundToPreviousUI();
        }
        _uiAnimator.HideAnimation();
        _uiController.PopUI();
        // Ends the match as WorldController.GameOver does: the power-ups go, with the countdown
        // and banners under the first child, the players and the ball are put away and the clock
        // stops.
        FindObjectOfType<PowerUpContainer>().RemovePowerUps();
        for (int i = _bannerTransform.childCount - 1; i >= 0; i--)
        {
            Destroy(_bannerTransform.GetChild(i).gameObject);
        }
        WorldController.Instance.SetGameActive(false);
    }
}
