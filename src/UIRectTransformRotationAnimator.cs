using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// A component that can be used to animate a Unity UI RectTransform rotation object in a nice little pop-in then
/// pop-out animation.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
public class UIRectTransformRotationAnimator : MonoBehaviour
{
    private RectTransform _rectTransform;

    /// <summary>
    /// World-space Euler angles, read once in Awake, that each cycle rotates back to.
    /// </summary>
    private Vector3 _sourceRotation;
    [SerializeField]
    private Vector3 _animationRotation;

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

    public void StopRepeating()
    {
        _repeat = false;
    }

    //Use this for initialization on Awake() so the rotations are pre-set for the below routines.
    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        // Uses rotation, not localRotation, so a rotated parent is included in the angles.
        _sourceRotation = _rectTransform.rotation.eulerAngles;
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
        if (!_repeat)
        {
            // DORotate takes the shortest path by default, so targets over 180 degrees from the
            // source may turn the other way.
            _rectTransform.DORotate(_animationRotation, _duration).SetEase(_ease);
            // Delayed by one duration so the return starts after the first leg finishes.
            _rectTransform.DORotate(_sourceRotation, _duration).SetEase(_ease).SetDelay(_duration);
            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        //Act like an infinite "do-while", with a little action before the while for prep (colors, etc.)
        while (_repeat)
        {
            _rectTransform.DORotate(_animationRotation, _duration).SetEase(_ease);
            _rectTransform.DORotate(_sourceRotation, _duration).SetEase(_ease).SetDelay(_duration);
            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        // Clears _animating so StartAnimation can run again.
        StopAnimation();
    }
}
