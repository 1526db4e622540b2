/*
 * Loops forever: a half-second move to (0, 125), then a two-second glide to (-200, 90), on
 * unscaled time so it plays during pause.
 */
using DG.Tweening;
using UnityEngine;

[DisallowMultipleComponent]
public class MoveBallTutorial : MonoBehaviour
{
    #region UNITY_FUNCTIONS

    private void Start()
    {
        Sequence sequence = DOTween.Sequence();
        sequence.Append(transform.DOLocalMove(new Vector3(0, 125), 0.5f));
        sequence.Append(transform.DOLocalMove(new Vector3(-200, 90), 2));
        sequence.SetLoops(-1);
        sequence.SetUpdate(true);
    }

    #endregion // UNITY_FUNCTIONS
}
