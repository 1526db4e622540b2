/*
 * Runs the character shop panel: it shows and hides the panel through the shared UIController
 * stack and the UIAnimator, labels each of the four character buttons, and treats a button press
 * as either a selection or a coin purchase. All persistent state lives in SaveGameController's
 * save data: the coin balance, three unlock flags and the selected player type. Every change
 * BuyItem makes to that data is followed by SetText to refresh the labels and by SaveGame to store
 * it.
 */
using UnityEngine;
using TMPro;

[DisallowMultipleComponent]
public class UIShop : MonoBehaviour
{
    private UIController _uiController;
    private UIInfo _uiInfo;
    private UIViewCoin _uiViewCoin;
    private UIAnimator _uiAnimator;
    /// <summary>
    /// One button label per character; Lewis has no unlock flag, so his button can always be
    /// selected.
    /// </summary>
    [SerializeField] private TextMeshProUGUI _lewisTextMeshProUgui;
    [SerializeField] private TextMeshProUGUI _ronnyTextMeshProUgui;
    [SerializeField] private TextMeshProUGUI _frankTextMeshProUgui;
    [SerializeField] private TextMeshProUGUI _zachTextMeshProUgui;

    private void Awake()
    {
        // These three are looked up anywhere in the scene, while the animator must sit on this
        // same GameObject.
        _uiController = FindObjectOfType<UIController>();
        _uiInfo = FindObjectOfType<UIInfo>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
        // Fills the labels once at start so they match the save data before the panel is first
        // shown.
        SetText();
    }

    /// <summary>
    /// Pushing Shop onto the controller's stack here must be matched by the PopUI in Hide. SetText
    /// runs again because coins or unlocks may have changed since Start.
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Shop);
        SetText();
        UnityAnalyticsController.Instance.TriggerEvent("UIShop");
    }

    /// <summary>
    /// When the background stays up, it is switched back to the background of the UI underneath
    /// instead of being animated away.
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

    /// <summary>
    /// Works in three passes: reset every label to its default, change unlocked characters to
    /// "Select", then mark the current player's character "Selected". The last pass must come last
    /// so it overrides the others; for example, an unlocked and chosen Frank ends as "Selected",
    /// not "Select".
    /// </summary>
    public void SetText()
    {
        _lewisTextMeshProUgui.SetText("Select");
        _ronnyTextMeshProUgui.SetText("Buy");
        _frankTextMeshProUgui.SetText("Buy");
        _zachTextMeshProUgui.SetText("Buy");
        
        if (SaveGameController.Instance.SaveGameData.RonnyUnlock)
        {
            _ronnyTextMeshProUgui.SetText("Select");
        }

        if (SaveGameController.Instance.SaveGameData.FrankUnlocked)
        {
            _frankTextMeshProUgui.SetText("Select");
        }

        if (SaveGameController.Instance.SaveGameData.ZachUnlocked)
        {
            _zachTextMeshProUgui.SetText("Select");
        }
        
        if (SaveGameController.Instance.SaveGameData.Player == PlayerData.PlayerType.Beginner)
        {
            _lewisTextMeshProUgui.SetText("Selected");
        }
        else if (SaveGameController.Instance.SaveGameData.Player == PlayerData.PlayerType.Intermediate)
        {
            _ronnyTextMeshProUgui.SetText("Selected");
        }
        else if (SaveGameController.Instance.SaveGameData.Player == PlayerData.PlayerType.Advanced)
        {
            _frankTextMeshProUgui.SetText("Selected");
        }
        else if (SaveGameController.Instance.SaveGameData.Player == PlayerData.PlayerType.Professional)
        {
            _zachTextMeshProUgui.SetText("Selected");
        }
    }

    /// <summary>
    /// itemBuy is one-based, the ShopBuy value plus one, so Lewis is 1 and Zach is 4; any other
    /// value does nothing. Lewis is free and is only selected. For the other three, an already
    /// unlocked character is just selected, and a locked one must first be bought.
    /// </summary>
    public void BuyItem(int itemBuy)
    {
        if (itemBuy == ((int) ShopBuy.Lewis) + 1)
        {
            SaveGameController.Instance.SaveGameData.Player = PlayerData.PlayerType.Beginner;
            SetText();
            SaveGameController.Instance.SaveGame();
        }
        else
        {
            // Same price for each paid character.
            var cost = 50;
        
            if (itemBuy == ((int) ShopBuy.Ronny) + 1)
            {
                if (SaveGameController.Instance.SaveGameData.RonnyUnlock)
                {
                    SaveGameController.Instance.SaveGameData.Player = PlayerData.PlayerType.Intermediate;
                    SetText();
                    SaveGameController.Instance.SaveGame();
                    
                    return;
                }
                
                // The test is strictly greater, so a balance of exactly 50 is enough and leaves 0.
                // On failure nothing in the save data changes.
                if (cost > SaveGameController.Instance.SaveGameData.Coin)
                {
                    _uiInfo.FailedCoinPurchase();
                    return;
                }
                
                // The deduction, the selection and the unlock flag are all set in this one call
                // before SaveGame, so they are stored together.
                SaveGameController.Instance.SaveGameData.Coin -= cost;
                _uiViewCoin.UpdateCoinText(0.25f);
                SaveGameController.Instance.SaveGameData.Player = PlayerData.PlayerType.Intermediate;
                SetText();
                UnityAnalyticsController.Instance.TriggerEvent("UIShopFirstItemBought");
                SaveGameController.Instance.SaveGameData.RonnyUnlock = true;
                SaveGameController.Instance.SaveGame();
            }
            else if (itemBuy == ((int) ShopBuy.Frank) + 1)
            {
                if (SaveGameController.Instance.SaveGameData.FrankUnlocked == true)
                {
                    SaveGameController.Instance.SaveGameData.Player = PlayerData.PlayerType.Advanced;
                    SetText();
                    SaveGameController.Instance.SaveGame();
                    
                    return;
                }
                
                if (cost > SaveGameController.Instance.SaveGameData.Coin)
                {
                    _uiInfo.FailedCoinPurchase();
                    return;
                }
                
                SaveGameController.Instance.SaveGameData.Coin -= cost;
                _uiViewCoin.UpdateCoinText(0.25f);
                SaveGameController.Instance.SaveGameData.Player = PlayerData.PlayerType.Advanced;
                SetText();
                SaveGameController.Instance.SaveGameData.FrankUnlocked = true;
                UnityAnalyticsController.Instance.TriggerEvent("UIShopSecondItemBought");
                SaveGameController.Instance.SaveGame();
            }
            else if (itemBuy == ((int) ShopBuy.Zach) + 1)
            {
                if (SaveGameController.Instance.SaveGameData.ZachUnlocked == true)
                {
                    SaveGameController.Instance.SaveGameData.Player = PlayerData.PlayerType.Professional;
                    SetText();
                    SaveGameController.Instance.SaveGame();
                    return;
                }
                
                if (cost > SaveGameController.Instance.SaveGameData.Coin)
                {
                    _uiInfo.FailedCoinPurchase();
                    return;
                }
                
                SaveGameController.Instance.SaveGameData.Coin -= cost;
                _uiViewCoin.UpdateCoinText(0.25f);
                SaveGameController.Instance.SaveGameData.Player = PlayerData.PlayerType.Professional;
                SetText();
                SaveGameController.Instance.SaveGameData.ZachUnlocked = true;
                UnityAnalyticsController.Instance.TriggerEvent("UIShopThirdItemBought");
                SaveGameController.Instance.SaveGame();
            }
        }
    }

    public enum ShopBuy
    {
        Lewis,
        Ronny,
        Frank,
        Zach
    }
}
