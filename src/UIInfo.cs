/*
 * Message dialog on the UIController stack. Display and Hide push and pop Info the same way the
 * other overlays do. Hacked and FailedCoinPurchase do not call Display themselves; they hand
 * opening to UIController.UIInfo.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Message dialog. Hacked and FailedCoinPurchase set the message and open the dialog.
/// </summary>
[DisallowMultipleComponent]
public class UIInfo : MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    // Editor references
    [SerializeField] private TextMeshProUGUI _messageText;

    #region UNITY_FUNCTIONS

    /// <summary>
    /// _messageText comes from the editor, not from Awake, so a missing reference only fails when a
    /// message is set.
    /// </summary>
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
        _uiController.PushUI(UIController.UIType.Info);
    }

    /// <summary>
    /// With false the background is not animated away; SetUIBackgroundToPreviousUI runs instead,
    /// before the pop.
    /// </summary>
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

    public void Hacked()
    {
        // The text is set before UIInfo is called, so the dialog opens with the new message.
        _messageText.text = "The save data has been tampered with.\nThe game cannot continue.";
        _uiController.UIInfo();
    }

    public void FailedCoinPurchase()
    {
        _messageText.text = "Not enough coins!";
        _uiController.UIInfo();
    }
}
