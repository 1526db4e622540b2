/*
 * Scales the object to a set size and back on a timer after a start delay, once or repeating,
 * using a coroutine that fires two DOTween scales each cycle. The rest scale is read in Awake, and
 * every cycle returns to it. _animating stops a second StartAnimation from launching another
 * coroutine.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformScaleAnimator : MonoBehaviour
{
    private new Transform transform;

    private Vector3 _sourceScale;
    [SerializeField]
    private bool _animateOnStart;

    private bool _animating;
    private Coroutine _animationCoroutine;

    /// <summary>
    /// Absolute x and y scale, not a multiplier; z keeps the rest value.
    /// </summary>
    [SerializeField]
    private Vector2 _animationScale = new Vector2(1f, 1f);
    [SerializeField]
    private Ease _ease = Ease.OutSine;
    [SerializeField, Range(0.5f, 20f)]
    private float _startDelay = 0.5f;
    [SerializeField]
    private float _duration = 0.2f;
    [SerializeField]
    private float _nextAnimationDelay = 1f;
    [SerializeField]
    private bool _repeat = true;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        transform = base.transform;
        _sourceScale = transform.localScale;
    }

    private void Start()
    {
        if (_animateOnStart)
            StartAnimation();
    }

    #endregion // UNITY_FUNCTIONS

    [DisableInEditorMode]
    [Button("Start Animation", ButtonSizes.Small)]
    public void StartAnimation()
    {
        if (_animating)
            return;

        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }

    [DisableInEditorMode]
    [Button("Stop Animation", ButtonSizes.Small)]
    public void StopAnimation()
    {
        if (_animationCoroutine == null)
            return;

        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    /// <summary>
    /// Waits the start delay, then runs one cycle if _repeat is off, or keeps looping while it
    /// stays on. StopAnimation then clears _animating so the animator can start again. With the
    /// defaults a cycle lasts 0.2 × 2 + 1 = 1.4 s.
    /// </summary>
    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);

        if (!_repeat)
        {
            ScaleAndReturn();
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }

        while (_repeat)
        {
            ScaleAndReturn();
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }

        StopAnimation();
    }

    private void ScaleAndReturn()
    {
        transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration).SetEase(_ease);
        // Starts after one duration, just as the tween to the animation scale finishes.
        transform.DOScale(_sourceScale, _duration).SetEase(_ease).SetDelay(_duration);
    }
}
