/*
 * Shows and hides the tutorial panel through UIController's stack and the UIAnimator, and also
 * pauses the game when it is displayed. DisplayTutorial uses two inspector settings to decide
 * whether the tutorial is requested from the controller at all.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
public class UITutorial : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;
    [SerializeField] private bool _displayTutorial = false;
    /// <summary>
    /// Odin shows this field in the inspector only while the tutorial is enabled.
    /// </summary>
    [ShowIf("_displayTutorial", true)]
    [SerializeField] private DisplayType _displayType;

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
        _uiController.PushUI(UIController.UIType.Tutorial);
        GameController.Instance.PauseGame();
        UnityAnalyticsController.Instance.TriggerEvent("UITutorial");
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

    public void DisplayTutorial()
    {
        if (_displayTutorial == false)
        {
            return;
        }

        if (_displayType == DisplayType.FirstLaunch)
        {
            // A GamePlayCounter of 0 or 1 counts as a first launch; from 2 on, the tutorial is no
            // longer requested.
            if (GameController.Instance.GamePlayCounter <= 1)
            {
                _uiController.UITutorial();
            }
        }
        else if (_displayType == DisplayType.Always)
        {
            _uiController.UITutorial();
        }
    }

    private enum DisplayType
    {
        FirstLaunch,
        Always
    }
}
