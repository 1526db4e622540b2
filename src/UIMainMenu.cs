/*
 * Shows and hides the main menu through the shared UIController stack and this object's
 * UIAnimator, logging an analytics event on every Display.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIMainMenu: MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
    }
    
    /// <summary>
    /// With displayUIBackground false only the panel animates in and the current backdrop stays.
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.MainMenu);
        UnityAnalyticsController.Instance.TriggerEvent("UIMainMenu");
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            // When the background is kept, the controller restores the previous UI's background
            // instead of animating it away.
            _uiController.SetUIBackgroundToPreviousUI();
        }
        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }
}
