using TMPro;
using UnityEngine;

/// <summary>
/// Yes/No dialog. QuitApplication and ResetGame set the question and open the dialog; Yes carries
/// out what was asked, and the No button closes it through UIController.UIHide.
/// </summary>
[DisallowMultipleComponent]
public class UIConfirm : MonoBehaviour
{
    /// <summary>
    /// What Yes does.
    /// </summary>
    private enum ConfirmType
    {
        QuitApplication,
        ResetGame
    }

    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    // Editor references
    [SerializeField] private TextMeshProUGUI _messageText;

    // Members
    private ConfirmType _confirmType;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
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
        _uiController.PushUI(UIController.UIType.Confirm);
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

    public void QuitApplication()
    {
        _confirmType = ConfirmType.QuitApplication;
        _messageText.text = "Are you sure you want to quit?";
        _uiController.UIConfirm();
    }

    public void ResetGame()
    {
        _confirmType = ConfirmType.ResetGame;
        _messageText.text = "Reset the game?\nAll coins, characters and settings will be lost.";
        _uiController.UIConfirm();
    }

    public void Yes()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_confirmType == ConfirmType.QuitApplication)
        {
            Application.Quit();
        }
        else if (_confirmType == ConfirmType.ResetGame)
        {
            SaveGameController.Instance.SaveGameData = new SaveGameData();
            SaveGameController.Instance.SaveGame();
            // Brings the options, coin and score views in line with the new save.
            FindObjectOfType<UIOptions>().UpdateGameUI();
        }
        _uiController.UIHide();
    }
}
