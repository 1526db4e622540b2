/*
 * Shows the saved coin total in a TextMeshPro label with thousands separators and animates it
 * toward the saved value. Start fills the label and the cached displayed amount from
 * SaveGameController's save data. UpdateCoinText stops any running count coroutine and starts a
 * new one. That coroutine interpolates from the amount currently on screen, which may be partway
 * through an earlier animation, to the saved total over the given duration. It then snaps to the
 * exact value.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// <code>UIViewCoin</code> クラスは、プレイヤーのコインの表示を制御し、
/// 現在のコイン数を画面に表示し、その数値を徐々に更新して、ゲーム内のコイン収入や支出を反映させます。
/// コインの表示を滑らかにし、プレイヤーの所持コインがリアルタイムで更新される様子を提供することで、
/// ゲームのUIがよりダイナミックに見えるようにし、プレイヤーにとって直感的な情報表示を実現しています。
/// </summary>
[DisallowMultipleComponent]
public class UIViewCoin : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Must be assigned in the inspector; Start and the coroutine write to it with no null check.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI _coinText;

    /// <summary>
    /// Labelの表示しているコイン所持数
    /// </summary>
    private int _coinAmount;

    /// <summary>
    /// 実行中のコイン増加処理
    /// </summary>
    private Coroutine _coinCountCoroutine;

    #endregion Fields

    #region Methods

    private void Awake()
    {
    }

    private void Start()
    {
        // 画面表示更新
        _coinText.text = $"{SaveGameController.Instance.SaveGameData.Coin:n0}";

        // ラベルが表示しているコインの所持数
        _coinAmount = SaveGameController.Instance.SaveGameData.Coin;
    }

    /// <summary>
    /// プレイヤーのコイン数の表示を更新
    /// </summary>
    /// <param name="duration">プレイヤーのコイン数を増加する時間</param>
    public void UpdateCoinText(float duration)
    {
        // 現在実行中の増加を停止（ラベルのコインを増加中のときは処分）
        if (_coinCountCoroutine != null) StopCoroutine(_coinCountCoroutine);
        // プレイヤーのコイン数の表示を更新（ラベルのコインを増加）
        _coinCountCoroutine = StartCoroutine(CoinCountToTarget(SaveGameController.Instance.SaveGameData.Coin, duration));
    }

    /// <summary>
    /// Labelのコインを増加
    /// </summary>
    /// <param name="targetAmount">Labelを増やしたい値</param>
    /// <param name="duration">増やしたい間隔 [s]</param>
    private IEnumerator CoinCountToTarget(int targetAmount, float duration)
    {
        // ラベルが開始時に表示してあるコインの数
        int startAmount = _coinAmount;

        // ラベルのコインを目標値まで増加
        {
            float timer = 0f;
            // A zero or negative duration skips the loop, so the label jumps straight to the
            // target.
            while (timer < duration)
            {
                // 目標値までのラベルが増加する進捗度
                float progress = timer / duration;

                // The cast truncates. For example, going from 100 to 200 at progress 0.25 shows
                // 125. Progress stays below 1 here, which is why the exact target is set after the
                // loop.
                _coinAmount = (int)Mathf.Lerp(startAmount, targetAmount, progress);

                // ラベルの画面を更新
                _coinText.text = $"{_coinAmount:n0}";

                // 1フレーム待機
                yield return null;

                // 増やす時間の計測　進捗度を更新
                timer += Time.deltaTime;
            }
        }

        // ラベルのコインの所持数を更新
        _coinAmount = targetAmount;

        // 画面を更新
        _coinText.text = $"{_coinAmount:n0}";
    }

    #endregion Methods
}
