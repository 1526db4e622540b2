/*
 * Loops forever: holds the current scale for 0.3 s, shrinks to zero over 2.2 s, then restarts, on
 * unscaled time so it runs during pause.
 */
using DG.Tweening;
using UnityEngine;

[DisallowMultipleComponent]
public class PowerUpTutorial : MonoBehaviour
{
    #region UNITY_FUNCTIONS

    private void Start()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(transform.localScale, 0.3f));
        sequence.Append(transform.DOScale(Vector3.zero, 2.2f));
        sequence.SetLoops(-1);
        sequence.SetUpdate(true);
    }

    #endregion // UNITY_FUNCTIONS
}
