/*
 * Keeps track of which UI screen is shown using a stack of UIType entries. Each screen's Display
 * pushes its type through PushUI, and its Hide pops it through PopUI, so ActiveUI always names the
 * top of the stack. The public navigation methods check ActiveUI to choose a transition. Full
 * screens swap by hiding one and displaying the next with no background, while overlays display
 * over the current screen together with the shared background. UIHide is the back action. For
 * overlays it uses PreviousUI to decide whether the background is hidden or moved under the screen
 * below. Awake finds every screen and seeds the stack with Display, and Start then opens the
 * configured first screen.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class UIController : MonoBehaviour
{
    #region Private Variables
    /// <summary>
    /// When set, Awake makes sure the canvas has an enabled RectMask2D, adding one if it is
    /// missing, so child UI is clipped to the canvas rectangle.
    /// </summary>
    [SerializeField]
    private bool _enableRectMask;
    private Canvas _canvas;
    /// <summary>
    /// Shared background used by overlays. SetUIBackgroundToPreviousUI reparents it so it can stay
    /// behind an overlay that is still open after another one closes.
    /// </summary>
    [SerializeField]
    private GameObject _uiBackgroundGO;
    /// <summary>
    /// Top of the UI stack. PushUI and PopUI update it, and every navigation method branches on it.
    /// It is serialized read-only so it can be watched in the inspector at runtime.
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private UIType _activeUI;
    /// <summary>
    /// The entry that was active just before the most recent PushUI. PopUI leaves it unchanged, so
    /// it reflects the last push rather than the new top.
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private UIType _previousUI;
    /// <summary>
    /// While true, UIHide returns at once, so neither Escape nor a close button leaves the current
    /// screen. It is set only through UISetLock.
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private bool _uiLocked;
    /// <summary>
    /// Chooses the screen that Start opens and the one that HideAllUIExceptFirstUI leaves in its
    /// display position.
    /// </summary>
    [SerializeField]
    private FirstUIType _firstUI;
    /// <summary>
    /// When true, Awake resets the layout through HideAllUIExceptFirstUI before any screen is
    /// opened.
    /// </summary>
    [SerializeField]
    private bool _hideAllExceptFirstUIOnLaunch;
    /// <summary>
    /// Screen components found once in Awake with FindObjectOfType, which returns a single match,
    /// so one of each per scene is expected.
    /// </summary>
    private UIGame _uiGame;
    private UIMainMenu _uiMainMenu;
    private UIOptions _uiOptions;
    private UICredits _uiCredits;
    private UIShop _uiShop;
    private UIPause _uiPause;
    private UIGameContinue _uiGameContinue;
    private UIGameOver _uiGameOver;
    private UITutorial _uiTutorial;
    private UICrossPromotion _uiCrossPromotion;
    private UIFeedback _uiFeedback;
    private UIRateGame _uiRateGame;
    private UIConfirm _uiConfirm;
    private UIInfo _uiInfo;
    /// <summary>
    /// Awake puts Display at the bottom as the base entry. Above it, each screen's Display pushes
    /// and its Hide pops.
    /// </summary>
    private Stack<UIType> _uiStack = new Stack<UIType>();
    #endregion

    #region Public Properties
    public GameObject UIBackgroundGO
    {
        get => _uiBackgroundGO;
        private set => _uiBackgroundGO = value;
    }

    /// <summary>
    /// Returns the live stack, not a copy, so callers see later pushes and pops.
    /// </summary>
    public Stack<UIType> UIStack
    {
        get => _uiStack;
        private set => _uiStack = value;
    }

    public UIType ActiveUI
    {
        get => _activeUI;
        private set => _activeUI = value;
    }

    public UIType PreviousUI
    {
        get => _previousUI;
        private set => _previousUI = value;
    }

    public bool UILocked
    {
        get => _uiLocked;
        private set => _uiLocked = value;
    }
    #endregion

    #region Enums
    private enum FirstUIType
    {
        MainMenu,
        Game
    }

    /// <summary>
    /// Display is not a screen. It is the base entry pushed in Awake, and it is ActiveUI until the
    /// first screen opens.
    /// </summary>
    public enum UIType
    {
        Display,
        Game,
        MainMenu,
        Options,
        Credits,
        Shop,
        Pause,
        GameContinue,
        GameOver,
        Tutorial,
        CrossPromotion,
        RateGame,
        Feedback,
        Confirm,
        Info
    }
    #endregion

    #region Functions
    private void Awake()
    {
        // Launch hiding runs first and looks up its screens on its own, because the fields below
        // are still unset at this point.
        HideAllUIExceptFirstUIOnLaunch();
        _canvas = GetComponentInChildren<Canvas>();
        // The canvas is taken from a child object and bound to the main camera at runtime.
        _canvas.worldCamera = Camera.main;
        _uiGame = FindObjectOfType<UIGame>();
        _uiMainMenu = FindObjectOfType<UIMainMenu>();
        _uiOptions = FindObjectOfType<UIOptions>();
        _uiCredits = FindObjectOfType<UICredits>();
        _uiShop = FindObjectOfType<UIShop>();
        _uiPause = FindObjectOfType<UIPause>();
        _uiGameContinue = FindObjectOfType<UIGameContinue>();
        _uiGameOver = FindObjectOfType<UIGameOver>();
        _uiTutorial = FindObjectOfType<UITutorial>();
        _uiCrossPromotion = FindObjectOfType<UICrossPromotion>();
        _uiRateGame = FindObjectOfType<UIRateGame>();
        _uiFeedback = FindObjectOfType<UIFeedback>();
        _uiConfirm = FindObjectOfType<UIConfirm>();
        _uiInfo = FindObjectOfType<UIInfo>();
        
        if (_enableRectMask)
        {
            // An existing RectMask2D is reused and enabled rather than a second one being added.
            if (_canvas.GetComponent<RectMask2D>() == null)
            {
                _canvas.gameObject.AddComponent<RectMask2D>();
            }
            else
            {
                _canvas.GetComponent<RectMask2D>().enabled = true;
            }
        }

        // Seeding Display makes ActiveUI equal Display when Start runs, which is the case UIGame
        // and UIMainMenu handle for the first screen. It also leaves an entry for PopUI's Peek to
        // return after the first screen is popped.
        PushUI(UIType.Display);
    }

    private void Start()
    {
        // Start runs after every Awake, so the info screen reference is set. A save flagged as
        // Hacked is reported to it before the first screen opens.
        if (SaveGameController.Instance.Hacked)
        {
            _uiInfo.Hacked();
        }
        UnityAnalyticsController.Instance.TriggerEvent("GameLaunch");
        
        // Example: with _firstUI set to MainMenu, ActiveUI is still Display here, so UIMainMenu
        // takes its Display branch and calls _uiMainMenu.Display(false).
        if (_firstUI == FirstUIType.MainMenu)
        {
            UIMainMenu();
        }
        else if (_firstUI == FirstUIType.Game)
        {
            UIGame();
        }
    }
    
    private void Update()
    {
        // Escape acts as the back action through UIHide. It is ignored on iPhone builds, when the
        // save is flagged Hacked, and while Confirm is the active entry.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer) 
                return;
            if (SaveGameController.Instance.Hacked)
                return;
            
            if (_activeUI != UIType.Confirm)
            {
                UIHide();
            }
        }
    }

    public void PushUI(UIType activeUI)
    {
        // The current top is recorded before the push so overlays can later tell what they were
        // opened over. Example: with Pause active, pushing Info gives PreviousUI = Pause and
        // ActiveUI = Info.
        _previousUI = _activeUI;
        _uiStack.Push(activeUI);
        _activeUI = activeUI;
    }

    public void PopUI()
    {
        // Needs at least two entries. With only Display left, Pop would empty the stack and Peek
        // would throw InvalidOperationException.
        _uiStack.Pop();
        _activeUI = _uiStack.Peek();
    }

    public void UISetLock(bool state)
    {
        _uiLocked = state;
    }

    public void UIGame()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        // Enters gameplay from launch, the main menu, the continue prompt or game over. The menu
        // is a full screen hidden without background, while the two overlays hide their background
        // as well.
        if (_activeUI == UIType.Display)
        {
            _uiGame.Display(false);
        }
        else if (_activeUI == UIType.MainMenu)
        {
            // The outgoing screen is hidden before the incoming one is displayed. When a Hide
            // pops, as the shown screens' Hide methods do, doing it after the new Display would
            // pop the entry just pushed.
            _uiMainMenu.Hide(false);
            _uiGame.Display(false);
        }
        else if (_activeUI == UIType.GameContinue)
        {
            _uiGameContinue.Hide(true);
            _uiGame.Display(false);
        }
        else if (_activeUI == UIType.GameOver)
        {
            _uiGameOver.Hide(true);
            _uiGame.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIMainMenu()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        // Returns to the main menu from launch, options, pause or game over. With Info active the
        // call does nothing, not even the log.
        if (_activeUI == UIType.Display)
        {
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Options)
        {
            _uiOptions.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Pause)
        {
            // From pause or game over, both the overlay and the game screen under it are hidden
            // before the menu shows.
            _uiPause.Hide(true);
            _uiGame.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.GameOver)
        {
            _uiGameOver.Hide(true);
            _uiGame.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Info)
        {
            
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIOptions()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // Options, credits and shop open only from the main menu and replace it as full screens.
        // From anywhere else each call only logs.
        if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiOptions.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    
    public void UICredits()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // Same main-menu-only swap as options.
        if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiCredits.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    
    public void UIShop()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // Same main-menu-only swap as options.
        if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiShop.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIPause()
    {
        // The click sound depends on the pause screen reporting PauseEnabled, but the overlay
        // still opens from Game either way.
        if (_uiPause.PauseEnabled)
        {
            AudioController.Instance.PlayButtonClickSoundEffect();
        }

        if (_activeUI == UIType.Game)
        {
            _uiPause.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    
    public void UIGameContinue()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // Opens as an overlay with background, and only during gameplay.
        if (_activeUI == UIType.Game)
        {
            _uiGameContinue.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    
    public void UIGameOver()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // Opens as an overlay with background, and only during gameplay.
        if (_activeUI == UIType.Game)
        {
            _uiGameOver.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UITutorial()
    {
        // Unlike most navigation methods, this plays no click sound.
        if (_activeUI == UIType.Game)
        {
            _uiTutorial.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UICrossPromotion()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        // The four accepted states all open the same overlay with background. The branches differ
        // only in which state they accept.
        if (_activeUI == UIType.MainMenu)
        {
            _uiCrossPromotion.Display(true);
        }
        else if (_activeUI == UIType.Options)
        {
            _uiCrossPromotion.Display(true);
        }
        else if (_activeUI == UIType.Credits)
        {
            _uiCrossPromotion.Display(true);
        }
        else if (_activeUI == UIType.GameOver)
        {
            _uiCrossPromotion.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIRateGame()
    {
        // No click sound here. Rating opens from the main menu, credits or game over.
        if (_activeUI == UIType.MainMenu)
        {
            _uiRateGame.Display(true);
        }
        else if (_activeUI == UIType.Credits)
        {
            _uiRateGame.Display(true);
        }
        else if (_activeUI == UIType.GameOver)
        {
            _uiRateGame.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIFeedback()
    {
        // No click sound here. Feedback opens from the main menu, options, credits or game over.
        if (_activeUI == UIType.MainMenu)
        {
            _uiFeedback.Display(true);
        }
        else if (_activeUI == UIType.Options)
        {
            _uiFeedback.Display(true);
        }
        else if (_activeUI == UIType.Credits)
        {
            _uiFeedback.Display(true);
        }
        else if (_activeUI == UIType.GameOver)
        {
            _uiFeedback.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    
    public void UIConfirm()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // Confirm can open over gameplay or any main-menu-side screen, but not over another
        // overlay.
        if (_activeUI == UIType.Game)
        {
            _uiConfirm.Display(true);
        }
        else if (_activeUI == UIType.MainMenu)
        {
            _uiConfirm.Display(true);
        }
        else if (_activeUI == UIType.Options)
        {
            _uiConfirm.Display(true);
        }
        else if (_activeUI == UIType.Credits)
        {
            _uiConfirm.Display(true);
        }
        else if (_activeUI == UIType.Shop)
        {
            _uiConfirm.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIInfo()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        // Info can open even over the Display base entry, before any screen is opened. Over
        // Feedback or Confirm the call does nothing and logs nothing.
        if (_activeUI == UIType.Display)
        {
            _uiInfo.Display(true);
        }
        else if (_activeUI == UIType.Game)
        {
            _uiInfo.Display(true);
        }
        else if (_activeUI == UIType.MainMenu)
        {
            _uiInfo.Display(true);
        }
        else if (_activeUI == UIType.Options)
        {
            _uiInfo.Display(true);
        }
        else if (_activeUI == UIType.Credits)
        {
            _uiInfo.Display(true);
        }
        else if (_activeUI == UIType.Shop)
        {
            _uiInfo.Display(true);
        }
        else if (_activeUI == UIType.GameOver)
        {
            _uiInfo.Display(true);
        }
        else if (_activeUI == UIType.Feedback)
        {
            
        }
        else if (_activeUI == UIType.Confirm)
        {
            
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    #endregion

    #region Hide
    public void UIHide()
    {
        // The lock is checked before the click sound, so a locked UI ignores the back action
        // silently.
        if (_uiLocked) return;
        
        AudioController.Instance.PlayButtonClickSoundEffect();

        // From Game the back action opens pause instead of leaving. From MainMenu it hands off to
        // the confirm screen's QuitApplication.
        if (_activeUI == UIType.Game)
        {
            _uiPause.Display(true);
        }
        else if (_activeUI == UIType.MainMenu)
        {
            _uiConfirm.QuitApplication();
        }
        else if (_activeUI == UIType.Options)
        {
            // Options, credits and shop each go back to the main menu, hiding without background
            // and then displaying the menu.
            _uiOptions.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Credits)
        {
            _uiCredits.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Shop)
        {
            _uiShop.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Pause)
        {
            _uiPause.Hide(true);
        }
        else if (_activeUI == UIType.GameContinue)
        {
            _uiGameContinue.Hide(true);
        }
        else if (_activeUI == UIType.GameOver)
        {
            // From game over, the back action continues into the game through UIGame, which hides
            // the game-over overlay with its background.
            UIGame();
        }
        else if (_activeUI == UIType.Tutorial)
        {
            _uiTutorial.Hide(true);
        }
        else if (_activeUI == UIType.CrossPromotion)
        {
            // If the overlay was opened over another overlay, Hide(false) keeps the background and
            // moves it under that overlay through SetUIBackgroundToPreviousUI. Over a full screen,
            // Hide(true) hides the background. Example: opened from GameOver, PushUI set
            // PreviousUI to GameOver, so the background ends up under the game-over screen.
            if (_previousUI == UIType.Pause || _previousUI == UIType.GameOver || _previousUI == UIType.Tutorial || _previousUI == UIType.RateGame || _previousUI == UIType.Feedback || _previousUI == UIType.Confirm || _previousUI == UIType.Info)
            {
                _uiCrossPromotion.Hide(false);
            }
            else
            {
                _uiCrossPromotion.Hide(true);
            }
        }
        else if (_activeUI == UIType.RateGame)
        {
            // Same rule as for cross promotion. The four lists differ only in leaving out the type
            // being closed.
            if (_previousUI == UIType.Pause || _previousUI == UIType.GameOver || _previousUI == UIType.Tutorial || _previousUI == UIType.CrossPromotion || _previousUI == UIType.Feedback || _previousUI == UIType.Confirm || _previousUI == UIType.Info)
            {
                _uiRateGame.Hide(false);
            }
            else
            {
                _uiRateGame.Hide(true);
            }
        }
        else if (_activeUI == UIType.Feedback)
        {
            // Feedback always hides the background, whatever it was opened over.
            _uiFeedback.Hide(true);
        }
        else if (_activeUI == UIType.Confirm)
        {
            if (_previousUI == UIType.Pause || _previousUI == UIType.GameOver || _previousUI == UIType.Tutorial || _previousUI == UIType.CrossPromotion || _previousUI == UIType.RateGame || _previousUI == UIType.Feedback || _previousUI == UIType.Info)
            {
                _uiConfirm.Hide(false);
            }
            else
            {
                _uiConfirm.Hide(true);
            }
        }
        else if (_activeUI == UIType.Info)
        {
            if (_previousUI == UIType.Pause || _previousUI == UIType.GameOver || _previousUI == UIType.Tutorial || _previousUI == UIType.CrossPromotion || _previousUI == UIType.RateGame || _previousUI == UIType.Feedback || _previousUI == UIType.Confirm)
            {
                _uiInfo.Hide(false);
            }
            else
            {
                _uiInfo.Hide(true);
            }
        }
        else
        {
            Debug.Log("The hide for this UI is not implemented yet...");
        }
    }
    #endregion

    public void RemoveUIBackgroundButtonListeners()
    {
        // Disables the background's Button component, so clicks on the background stop reaching
        // its handlers while the listeners themselves stay registered.
        _uiBackgroundGO.GetComponent<Button>().enabled = false;
    }

    public void SetUIBackgroundToPreviousUI()
    {
        // Called from a screen's Hide(false) to leave the shared background behind the screen
        // recorded as PreviousUI. Display means no screen was open, so the background stays where
        // it is.
        if (_previousUI == UIType.Display)
        {
            return;
        }
        
        Transform previousUITransform = null;
        
        if (_previousUI == UIType.Game)
        {
            previousUITransform = _uiGame.transform;
        }
        else if (_previousUI == UIType.MainMenu)
        {
            previousUITransform = _uiMainMenu.transform;
        }
        else if (_previousUI == UIType.Options)
        {
            previousUITransform = _uiOptions.transform;
        }
        else if (_previousUI == UIType.Credits)
        {
            previousUITransform = _uiCredits.transform;
        }
        else if (_previousUI == UIType.Shop)
        {
            previousUITransform = _uiShop.transform;
        }
        else if (_previousUI == UIType.Pause)
        {
            previousUITransform = _uiPause.transform;
        }
        else if (_previousUI == UIType.GameOver)
        {
            previousUITransform = _uiGameOver.transform;
        }
        else if (_previousUI == UIType.Tutorial)
        {
            previousUITransform = _uiTutorial.transform;
        }
        else if (_previousUI == UIType.CrossPromotion)
        {
            previousUITransform = _uiCrossPromotion.transform;
        }
        else if (_previousUI == UIType.RateGame)
        {
            previousUITransform = _uiRateGame.transform;
        }
        else if (_previousUI == UIType.Confirm)
        {
            previousUITransform = _uiConfirm.transform;
        }
        else if (_previousUI == UIType.Info)
        {
            previousUITransform = _uiInfo.transform;
        }
        else
        {
            Debug.Log("The UI background previous UI is not implemented yet...");
        }
        
        // SetParent with the default worldPositionStays keeps the background's world placement.
        // SetAsFirstSibling makes it render first among the screen's children, and so behind them.
        _uiBackgroundGO.transform.SetParent(previousUITransform);
        _uiBackgroundGO.transform.SetAsFirstSibling();
    }

    #region UI Hide All
    /// <summary>
    /// Also an inspector button, disabled in play mode, for resetting the scene layout while
    /// editing. Every UIAnimator is set to its hidden position, then only the first screen's
    /// animator is set back to its display position.
    /// </summary>
    [DisableInPlayMode]
    [Button("Hide All UI Except First UI")]
    public void HideAllUIExceptFirstUI()
    {
        HideAllUI();

        if (_firstUI == FirstUIType.MainMenu)
        {
            UIMainMenu uiMainMenu = FindObjectOfType<UIMainMenu>();
            UIAnimator uiMainMenuAnimator = uiMainMenu.GetComponent<UIAnimator>();
            uiMainMenuAnimator.SetDisplayPosition();
        }
        else if (_firstUI == FirstUIType.Game)
        {
            UIGame uiGame = FindObjectOfType<UIGame>();
            UIAnimator uiGameAnimator = uiGame.GetComponent<UIAnimator>();
            uiGameAnimator.SetDisplayPosition();
        }
    }

    public void HideAllUIExceptFirstUIOnLaunch()
    {
        // Called from Awake. Leaving the flag off keeps the scene's editor layout at launch.
        if (!_hideAllExceptFirstUIOnLaunch) return;

        HideAllUIExceptFirstUI();
    }

    [DisableInPlayMode]
    [Button("Hide All UI")]
    private void HideAllUI()
    {
        // FindObjectsOfType without the inactive flag returns only active objects, so screens on
        // inactive GameObjects are not reset.
        UIAnimator[] uiAnimatorList = FindObjectsOfType<UIAnimator>();
        foreach (var uiAnimator in uiAnimatorList)
        {
            uiAnimator.SetHidePosition();
        }
    }
    #endregion
}
