/*
 * Moves the object to a target and back on a timer after a start delay, once or repeating. A
 * coroutine fires two DOTween moves each cycle. The rest position is taken in Awake, and every
 * cycle returns there. Start and Stop can be called from code or from Odin buttons in play mode,
 * and _animating stops a second StartAnimation from launching another coroutine.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformPositionAnimator : MonoBehaviour
{
    public enum PositionType
    {
        FromCurrentPosition,
        ToAnimationPosition
    }

    /// <summary>
    /// Caches this component's transform under the same name, hiding the inherited property.
    /// </summary>
    private new Transform transform;

    [SerializeField]
    private PositionType _positionType;
    private Vector2 _sourcePosition;
    [SerializeField]
    private Vector2 _animationPosition;
    [SerializeField]
    private bool _animateOnStart;

    private bool _animating;
    private Coroutine _animationCoroutine;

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
        // World position at Awake; any later move of the object is undone by the next return
        // tween.
        _sourcePosition = transform.position;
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

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);

        // A one-shot run does a single cycle and then skips the loop. The loop checks _repeat
        // before each cycle, so clearing it ends the run after the current one.
        if (!_repeat)
        {
            MoveAndReturn();
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }

        while (_repeat)
        {
            MoveAndReturn();
            // Each cycle covers the move out, the move back and the pause: 0.2 × 2 + 1 = 1.4 s
            // with the defaults.
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }

        // Clears _animating after a one-shot run so that StartAnimation works again; a repeating
        // run ends only through an outside StopAnimation.
        StopAnimation();
    }

    private void MoveAndReturn()
    {
        Vector2 targetPosition = _animationPosition;
        // FromCurrentPosition treats the setting as an offset, so source (2, 3) with offset (0, 1)
        // gives (2, 4). Otherwise the setting is an absolute world point.
        if (_positionType == PositionType.FromCurrentPosition)
            targetPosition = _sourcePosition + _animationPosition;

        transform.DOMove(targetPosition, _duration).SetEase(_ease);
        // Delayed by one duration, so the return starts just as the outward move ends.
        transform.DOMove(_sourcePosition, _duration).SetEase(_ease).SetDelay(_duration);
    }
}
