/*
 * Shows and hides the feedback overlay on request of other UI code. Display starts the overlay's
 * animations, and the background animation if asked, then pushes Feedback on the UIController
 * stack. Hide either hides the background or calls SetUIBackgroundToPreviousUI, then plays the
 * closing animation and pops the stack.
 */
using UnityEngine;

/// <summary>
/// Feedback overlay. It pushes itself on the UIController stack when displayed and pops itself when
/// hidden.
/// </summary>
[DisallowMultipleComponent]
public class UIFeedback : MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    #region UNITY_FUNCTIONS

    /// <summary>
    /// References are found here, so Display and Hide must not run before Awake.
    /// </summary>
    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        // GetComponent gives null when this GameObject has no UIAnimator, and Display or Hide
        // would then throw.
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
        _uiController.PushUI(UIController.UIType.Feedback);
    }

    /// <summary>
    /// Each Hide pops one stack entry, as each Display pushes one, so the calls must pair up.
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
}
