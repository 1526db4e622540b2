using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// A component that can be used to animate a Unity UI image color object in a nice little pop-in then
/// pop-out animation.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class UIImageColorAnimator : MonoBehaviour
{
    private Image _image;
    private Color _sourceColor;

    [SerializeField]
    private bool _animateOnStart = false;
    /// <summary>
    /// Repeat calls while running are ignored, so only one loop runs at a time.
    /// </summary>
    [DisableInEditorMode]
    [Button("Start Animation")]
    public void StartAnimation()
    {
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
        // _animating is cleared only when a coroutine was stored.
        if (_animationCoroutine == null)
        {
            return;
        }

        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    [SerializeField]
    private Color _animationColor = ColorExtension.Red;
    [SerializeField]
    private Ease _ease = Ease.OutCubic;
    [SerializeField]
    [Range(0.5f, 20.0f)]
    private float _startDelay = 0.5f;
    [SerializeField]
    private float _duration = 0.2f;
    [SerializeField]
    private float _nextAnimationDelay = 1.0f;
    [SerializeField]
    private bool _repeat = true;

    public void StopRepeating()
    {
        _repeat = false;
    }

    //Use this for initialization on Awake() so the colors are pre-set for the below routines.
    private void Awake()
    {
        _image = GetComponent<Image>();
        // Captured in Awake so every cycle fades back to the colour on load.
        _sourceColor = _image.color;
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
        // With repeat off before the delay ends, the pulse plays once and then stops.
        if(!_repeat)
        {
            _image.DOColor(_animationColor, _duration).SetEase(_ease);
            // The second tween is delayed by one duration, so the two halves run one after the
            // other.
            _image.DOColor(_sourceColor, _duration).SetEase(_ease).SetDelay(_duration);

            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        //Act like an infinite "do-while", with a little action before the while for prep (colors, etc.)
        while (_repeat)
        {
            _image.DOColor(_animationColor, _duration).SetEase(_ease); 
            _image.DOColor(_sourceColor, _duration).SetEase(_ease).SetDelay(_duration);
            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        // Clears _animating so StartAnimation can run again.
        StopAnimation();
    }
}
