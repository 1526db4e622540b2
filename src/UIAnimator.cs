using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slides a screen between its display and hide positions and fades the shared UI background in
/// behind it. Every tween runs on unscaled time, so screens still move while the game is paused.
/// </summary>
[DisallowMultipleComponent]
public class UIAnimator : MonoBehaviour
{
    [SerializeField]
    private Vector2 _displayPosition;
    [SerializeField]
    private Vector2 _hidePosition;
    [SerializeField]
    private float _duration = 0.25f;
    [SerializeField]
    [Range(0f, 1f)]
    private float _backgroundAlpha = 0.75f;

    private RectTransform _rectTransform;
    private UIController _uiController;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _uiController = FindObjectOfType<UIController>();
    }

    #endregion // UNITY_FUNCTIONS

    public void DisplayAnimation()
    {
        GetRectTransform().DOAnchorPos(_displayPosition, _duration).SetUpdate(true);
    }

    public void HideAnimation()
    {
        GetRectTransform().DOAnchorPos(_hidePosition, _duration).SetUpdate(true);
    }

    public void SetDisplayPosition()
    {
        GetRectTransform().anchoredPosition = _displayPosition;
    }

    public void SetHidePosition()
    {
        GetRectTransform().anchoredPosition = _hidePosition;
    }

    /// <summary>
    /// Moves the shared background under this screen, first sibling so it draws behind the
    /// screen's content, and fades it in.
    /// </summary>
    public void DisplayBackgroundAnimation()
    {
        Transform backgroundTransform = GetUIBackgroundGO().transform;
        // Keeps its place relative to the screen, so it slides in with it.
        backgroundTransform.SetParent(transform, false);
        backgroundTransform.SetAsFirstSibling();
        FadeBackground(_backgroundAlpha);
    }

    /// <summary>
    /// Fades the background out but leaves it where it is.
    /// </summary>
    public void HideBackgroundAnimation()
    {
        FadeBackground(0f);
    }

    private void FadeBackground(float alpha)
    {
        Image backgroundImage = GetUIBackgroundGO().GetComponent<Image>();
        Color color = backgroundImage.color;
        color.a = alpha;
        backgroundImage.DOColor(color, _duration).SetUpdate(true);
    }

    /// <summary>
    /// Looked up on first use, because UIController.Awake may place this screen before this
    /// component's own Awake has run.
    /// </summary>
    private RectTransform GetRectTransform()
    {
        if (_rectTransform == null)
            _rectTransform = GetComponent<RectTransform>();
        return _rectTransform;
    }

    private GameObject GetUIBackgroundGO()
    {
        if (_uiController == null)
            _uiController = FindObjectOfType<UIController>();
        return _uiController.UIBackgroundGO;
    }
}
