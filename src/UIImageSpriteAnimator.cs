using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// A component that can be used to animate a Unity UI image sprite object in a nice little pop-in then
/// pop-out animation.
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class UIImageSpriteAnimator : MonoBehaviour
{
    private Image _image;
    private Sprite _sourceSprite;

    [SerializeField]
    private Sprite _animationSprite;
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

    //Use this for initialization on Awake() so the sprites are pre-set for the below routines.
    private void Awake()
    {
        _image = GetComponent<Image>();
        // Captured in Awake so each cycle swaps back to the sprite the image had on load.
        _sourceSprite = _image.sprite;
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
        if(!_repeat)
        {
            // The colour tweens to white only to time the swaps: at the end of the first leg the
            // animation sprite is shown.
            _image.DOColor(Color.white, _duration).SetEase(_ease).OnComplete(AnimationSprite);
            // Delayed by one duration, so the source sprite comes back after twice the duration,
            // 0.4 seconds by default.
            _image.DOColor(Color.white, _duration).SetEase(_ease).SetDelay(_duration).OnComplete(SourceSprite);

            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        //Act like an infinite "do-while", with a little action before the while for prep (colors, etc.)
        while (_repeat)
        {
            _image.DOColor(Color.white, _duration).SetEase(_ease).OnComplete(AnimationSprite);
            _image.DOColor(Color.white, _duration).SetEase(_ease).SetDelay(_duration).OnComplete(SourceSprite);
            //Wait for the animation to finish before returning true for the loop.
            yield return new WaitForSeconds(_duration * 2.0f + _nextAnimationDelay);
        }

        // Clears _animating so StartAnimation can run again.
        StopAnimation();
    }

    /// <summary>
    /// Set the sprite to our animated sprite.
    /// </summary>
    private void AnimationSprite()
    {
        // A null _animationSprite leaves the image with no sprite for that half of the cycle.
        _image.sprite = _animationSprite;
    }

    /// <summary>
    /// Set the sprite back to the starting sprite.
    /// </summary>
    private void SourceSprite()
    {
        _image.sprite = _sourceSprite;
    }
}
