/*
 * Shows the end-of-match panel with the final player and CPU scores, awarding 25 coins on a win
 * and recording analytics. Display also counts game overs, cycles the ads and pauses the game,
 * while Hide pops the panel, hides the banner and resumes.
 */
using UnityEngine;
using TMPro;

[DisallowMultipleComponent]
public class UIGameOver : MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    // Editor references
    [SerializeField] TextMeshProUGUI _messageText;
    [SerializeField] TextMeshProUGUI _scoreText;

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
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.GameOver);
        SetScoreText();
        // The counter is incremented before the check, so the first game over sends "GameOver" and
        // every later one sends "GameOverMultiple".
        GameController.Instance.IncrementGameOverCounter();
        if (GameController.Instance.GameOverCounter == 1)
        {
            UnityAnalyticsController.Instance.TriggerEvent("GameOver");
        }
        else
        {
            UnityAnalyticsController.Instance.TriggerEvent("GameOverMultiple");
        }
        AdController.Instance.CheckInternetConnectionAndRequest();
        // The banner is hidden before the interstitial and shown again after it.
        AdController.Instance.HideBanner();
        AdController.Instance.DisplayInterstitial();
        AdController.Instance.DisplayBanner();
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
        AdController.Instance.HideBanner();
        GameController.Instance.ResumeGame();
    }

    public void SetScoreText()
    {
        // Only a strictly higher player score wins, so a tie shows "You Lose!". The 25 coins are
        // added each time this runs on a win, and the scene's UIViewCoin is then asked to refresh
        // its text.
        _scoreText.text = "Final Score:\n" + "Player: " + SaveGameController.Instance.SaveGameData.PlayerScore + " - " + "CPU: " + SaveGameController.Instance.SaveGameData.ComputerScore;
        if (SaveGameController.Instance.SaveGameData.PlayerScore > SaveGameController.Instance.SaveGameData.ComputerScore)
        {
            _messageText.text = "You Win!\n<color=#FFB607>+25 coins";
            SaveGameController.Instance.SaveGameData.Coin += 25;
            FindObjectOfType<UIViewCoin>().UpdateCoinText(0.25f);
        }
        else
        {
            _messageText.text = "You Lose!";
        }
    }
}
