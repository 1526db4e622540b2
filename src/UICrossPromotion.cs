/*
 * Overlay that promotes another game, picked at random from a configured list each time it opens.
 * Display pushes CrossPromotion onto the controller's stack, then Setup fills the name text and
 * image from the chosen entry. Yes opens that entry's store link for the platform and closes the
 * overlay through UIController.UIHide, which decides how Hide is called. Hide pops the stack and
 * clears the selection, so Yes relies on the overlay being open. A separate check method logs an
 * error when the list is empty or an entry has an empty field.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UICrossPromotion : MonoBehaviour
{
    #region Private Variables
    [SerializeField]
    private TextMeshProUGUI _gameNameText;
    [SerializeField]
    private Image _gameImage;
    /// <summary>
    /// Set by Setup on each Display and cleared by Hide.
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private CrossPromotionGameData _selectedCrossPromotionGameData;
    /// <summary>
    /// Pool for the random pick. The pre-publish check expects it to be non-empty, with a name,
    /// sprite and both store URLs in every entry.
    /// </summary>
    [SerializeField]
    private List<CrossPromotionGameData> _crossPromotionGameDataList;
    private UIController _uiController;
    private UIAnimator _uiAnimator;
    #endregion
    
    #region Private Functions
    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
        
    }
    #endregion

    #region Animation Display
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.CrossPromotion);
        
        UnityAnalyticsController.Instance.TriggerEvent("UICrossPromotion");
        
        // Setup runs on every opening, so a new game can be shown each time.
        Setup();
    }
    #endregion
    
    #region Animation Hide
    public void Hide(bool hideUIBackground)
    {
        // The controller passes false when this overlay closes onto another overlay, keeping the
        // background for that overlay.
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
        _selectedCrossPromotionGameData = null;
    }
    #endregion
    
    #region Clicks
    public void Yes()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        
        UnityAnalyticsController.Instance.TriggerEvent("UICrossPromotionButtonYes");
        
        // The Windows editor opens the Android link. Other platforms log an error, and the overlay
        // still closes.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Application.OpenURL(_selectedCrossPromotionGameData.AndroidURL);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(_selectedCrossPromotionGameData.IOSURL);
        }
        else
        {
            Debug.LogError("Cross Promotion - Platform not supported!");
        }
        
        // Closing goes through UIHide rather than Hide, so the controller's background rule
        // applies. If the UI is locked, UIHide returns and the overlay stays open after the link
        // opens.
        _uiController.UIHide();
    }
    #endregion

    public void CheckUICrossPromotionrBeforePublish()
    {
        if (_crossPromotionGameDataList.Count <= 0)
        {
            Debug.LogError("Build Error - UI Cross Promotion Game List is empty.\nWill fail publish build.");
            return;
        }
        
        // Only the first entry with an empty field is logged, because the method returns right
        // after it.
        for (int crossPromotionGameDataListIndex = 0; crossPromotionGameDataListIndex < _crossPromotionGameDataList.Count; crossPromotionGameDataListIndex++)
        {
            if (_crossPromotionGameDataList[crossPromotionGameDataListIndex].Name == string.Empty
                || _crossPromotionGameDataList[crossPromotionGameDataListIndex].Sprite == null
                || _crossPromotionGameDataList[crossPromotionGameDataListIndex].AndroidURL == string.Empty
                || _crossPromotionGameDataList[crossPromotionGameDataListIndex].IOSURL == string.Empty)
            {
                Debug.LogError("Build Error - UI Cross Promotion Game Data has an empty field in Game List.\nWill fail publish build.");
                return;
            }
        }
    }

    #region Setup
    public void SetupView()
    {
    }
    
    private void Setup()
    {
        // The chosen entry is kept so Yes can read its store URLs later.
        _selectedCrossPromotionGameData = _crossPromotionGameDataList.GetRandomItem();
        _gameNameText.text = _selectedCrossPromotionGameData.Name;
        _gameImage.sprite = _selectedCrossPromotionGameData.Sprite;
    }
    #endregion
}
