/*
 * Copies the player and computer scores from the save data into two text labels, once at start and
 * again on each UpdateScoreText call. It never changes the scores.
 */
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UIViewScore : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _playerScoreText;
    [SerializeField] private TextMeshProUGUI _computerScoreText;
    private int _scoreAmount;

    private void Awake()
    {
    }

    private void Start()
    {
        _playerScoreText.text = SaveGameController.Instance.SaveGameData.PlayerScore.ToString();
        _computerScoreText.text = SaveGameController.Instance.SaveGameData.ComputerScore.ToString();
    }

    /// <summary>
    /// Call this after a score changes in the save data; the labels do not refresh on their own.
    /// </summary>
    public void UpdateScoreText()
    {
        _playerScoreText.text = SaveGameController.Instance.SaveGameData.PlayerScore.ToString();
        _computerScoreText.text = SaveGameController.Instance.SaveGameData.ComputerScore.ToString();
    }
}
