/*
 * Runs an endless pulse on this object's scale starting at Start: a punch of _punchStrength over
 * 0.5 s, a 0.1 s settle to unit scale, then a 1 s hold.
 */
using UnityEngine;
using DG.Tweening;

[DisallowMultipleComponent]
public class UIPunch: MonoBehaviour
{
    // Editor references
    [SerializeField] [Range(0.05f, 0.15f)] float _punchStrength = 0.05f;

    private void Start()
    {
        Sequence punchSequence = DOTween.Sequence();
        punchSequence.Append(transform.DOPunchScale(new Vector3(_punchStrength, _punchStrength, _punchStrength), 0.5f, 10, 1f));
        punchSequence.Append(transform.DOScale(Vector3.one, 0.1f));
        punchSequence.Append(transform.DOScale(Vector3.one, 1f));
        // SetLink kills the sequence when this GameObject is destroyed, and SetUpdate(true) runs
        // it on unscaled time so it keeps pulsing while paused.
        punchSequence.SetLoops(-1).SetLink(gameObject);
        punchSequence.SetUpdate(true);
    }
}
