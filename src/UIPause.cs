/*
 * Pause menu panel: Display pushes it, pauses the game and asks AdController to check the
 * connection and request ads; Hide pops it and resumes play. The PauseEnabled flag is set in the
 * inspector or through SetPause, but Display and Hide never read it.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIPause: MonoBehaviour
{
    // UI components
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    // Members
    [SerializeField] private bool _pauseEnabled = true;
    
    public bool PauseEnabled
    {
        get
        {
            return _pauseEnabled;
        }
        // The private setter means outside code can change the flag only through SetPause.
        private set
        {
            _pauseEnabled = value;
        }
    }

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
        _uiController.PushUI(UIController.UIType.Pause);
        GameController.Instance.PauseGame();
        AdController.Instance.CheckInternetConnectionAndRequest();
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
    }

    public void SetPause(bool state)
    {
        _pauseEnabled = state;
    }
}
