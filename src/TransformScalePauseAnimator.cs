using DG.Tweening;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// A component that can be used to animate a Unity transform scale object in a nice little pop-in then
/// pop-out animation.
/// </summary>
[DisallowMultipleComponent]
public class TransformScalePauseAnimator : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited transform property so later lines read a field set once in Awake.
    /// </summary>
    private Transform transform; //Cache the reference to the transform component

    [DisableInPlayMode]
    [SerializeField]
    private Vector2 _animationScale = new Vector2(1.2f, 1.2f);
    [DisableInPlayMode]
    [SerializeField]
    private Ease _ease = Ease.Linear;
    [DisableInPlayMode]
    [SerializeField]
    private float _duration = 0.5f;
    private Vector3 _sourceScale;
    //Awake is called when the script instance is being loaded
    private void Awake()
    {
        this.transform = base.transform;

        // Captured before Start builds the loop, so the return leg goes back to the scale the
        // object had on load.
        _sourceScale = this.transform.localScale;
    }

    // Start is called before the first frame update
    private void Start()
    {
        Sequence newSequence = DOTween.Sequence();
        // SetUpdate(true) runs on unscaled time, so the pulse keeps going while the game is paused
        // with timeScale at zero.
        newSequence.Append(this.transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration)).SetEase(_ease).SetUpdate(true);
        newSequence.Append(this.transform.DOScale(_sourceScale, _duration)).SetEase(_ease).SetUpdate(true);
        // -1 loops forever; the link kills the sequence when the object is destroyed.
        newSequence.SetLoops(-1).SetLink(gameObject);
    }
}
