using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// A component that can be used to animate a Unity UI RectTransform anchored position object in a nice little pop-in then
/// pop-out animation.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class UIRectTransformAnchoredPositionAnimator : MonoBehaviour
{
    private RectTransform _rectTransform;

    /// <summary>
    /// You can adjust the type at runtime to have better control.
    /// </summary>
    public enum PositionType
    {
        /// <summary>
        /// Animate from the current position to a point relative to said 
        /// position (added to current position).
        /// </summary>
        FromCurrentPosition,
        /// <summary>
        /// Animate from current position to an exact position.
        /// </summary>
        ToAnimationPosition
    }

    /// <summary>
    /// Changing this during play is allowed, but the Inspector locks it.
    /// </summary>
    [DisableInPlayMode]
    [SerializeField]
    private PositionType _positionType;

    private Vector2 _sourcePosition;
    [SerializeField]
    private Vector2 _animationPosition;
    [SerializeField]
    private bool _animateOnStart = false;
    [DisableInEditorMode]
    [Button("Start Animation")]
    public void StartAnimation()
    {
        // Repeat calls while running are ignored, so only one loop runs at a time.
        if (_animating)
        {
            return;
        }

        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }

    [DisableInEditorMode]
    [Button("Stop Animation")]
    public void StopAnimation()
    {
        if (_animationCoroutine == null)
        {
            return;
        }

        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    [SerializeField]
    private Ease _ease = Ease.OutSine;
    [SerializeField]
    [Range(0.5f, 20.0f)]
    private float _startDelay = 0.5f;
    [SerializeField]
    private float _duration = 0.2f;
    [SerializeField]
    private float _nextAnimationDelay = 1.0f;
    [SerializeField]
    private bool _repeat = true;

    //Use this for initialization on Awake() so the local anchored positions are pre-set for the below routines.
    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        // Both modes return to this position captured on load.
        _sourcePosition = _rectTransform.anchoredPosition;
    }

    /// <summary>
    /// Start the animation on cue.
    /// </summary>
    private void Start()
    {
        if (_animateOnStart)
        {
            StartAnimation();
        }
    }

    private bool _animating; //Is the routine animating right now?
    private Coroutine _animationCoroutine; //The reference coroutine.

    /// <summary>
    /// This will perform an infinite loop, and so use the coroutine/IEnumerator pattern.
    /// </summary>
    private IEnumerator Animation()
    {
        //Wait for a bit at the start (pre-loop)
        yield return new WaitForSeconds(_startDelay);
        // With repeat off before the delay ends, one cycle plays and then the coroutine stops.
        if(!_repeat)
        {
            if (_positionType == PositionType.FromCurrentPosition)
            {
                // The offset is added to the source position: with source (10, 0) and offset (0,
                // 20) the target is (10, 20).
                Vector2 animationPositionRelative = _sourcePosition;
                animationPositionRelative.x += _animationPosition.x;
                animationPositionRelative.y += _animationPosition.y;

                // The false argument disables snapping to whole pixels.
                _rectTransform.DOAnchorPos(animationPositionRelative, _duration, false).SetEase(_ease);
                _rectTransform.DOAnchorPos(_sourcePosition, _duration, false).SetEase(_ease).SetDelay(_duration);
            }
            else if (_positionType == PositionType.ToAnimationPosition)
            {
                // Here _animationPosition is an absolute anchored position, not an offset.
                _rectTransform.DOAnchorPos(_animationPosition, _duration, false).SetEase(_ease);
                _rectTransform.DOAnchorPos(_sourcePosition, _duration, false).SetEase(_ease).SetDelay(_duration);
            }  
            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        //Act like an infinite "do-while", with a little action before the while for prep (colors, etc.)
        while (_repeat)
        {
            if (_positionType == PositionType.FromCurrentPosition)
            {
                Vector2 animationPositionRelative = _sourcePosition;
                animationPositionRelative.x += _animationPosition.x;
                animationPositionRelative.y += _animationPosition.y;
                _rectTransform.DOAnchorPos(animationPositionRelative, _duration, false).SetEase(_ease);
                _rectTransform.DOAnchorPos(_sourcePosition, _duration, false).SetEase(_ease).SetDelay(_duration);
            }
            else if (_positionType == PositionType.ToAnimationPosition)
            {
                _rectTransform.DOAnchorPos(_animationPosition, _duration, false).SetEase(_ease);
                _rectTransform.DOAnchorPos(_sourcePosition, _duration, false).SetEase(_ease).SetDelay(_duration);
            }
            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        // Clears _animating so StartAnimation can run again.
        StopAnimation();
    }
}
