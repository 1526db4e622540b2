/*
 * Scores a goal when the ball enters this goal's trigger, unless the goal timer is still running.
 * A left goal credits the player and a right goal the computer. Either way the saved score is
 * raised, the score text refreshed and the goal and whistle sounds played. A goal banner is then
 * spawned under the first child of the game UI, and the last scorer is recorded.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class GoalInfo : MonoBehaviour
{
    [SerializeField]
    private bool _isLeft;

    private UIViewScore _uiViewScore;
    private Transform _uiGameTransform;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _uiGameTransform = FindObjectOfType<UIGame>().transform.GetChild(0);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (WorldController.Instance.GoalTimerOn)
            return;

        if (collider.CompareTag("Ball"))
        {
            // The left goal belongs to the computer, so a ball in it is a point for the player.
            if (_isLeft)
            {
                WorldController.Instance.GoalScored(WorldController.TeamType.Player);
                SaveGameController.Instance.SaveGameData.PlayerScore++;
                _uiViewScore.UpdateScoreText();
                AudioController.Instance.PlayGoalSoundEffect();
                AudioController.Instance.PlayWhistleSoundEffect();
                Instantiate(AssetController.Instance.GoalPrefab, _uiGameTransform);
                SaveGameController.Instance.SaveGameData.PlayerLastGoal = true;
            }
            else
            {
                WorldController.Instance.GoalScored(WorldController.TeamType.Computer);
                SaveGameController.Instance.SaveGameData.ComputerScore++;
                _uiViewScore.UpdateScoreText();
                AudioController.Instance.PlayGoalSoundEffect();
                AudioController.Instance.PlayWhistleSoundEffect();
                Instantiate(AssetController.Instance.GoalPrefab, _uiGameTransform);
                SaveGameController.Instance.SaveGameData.PlayerLastGoal = false;
            }
        }
    }

    #endregion // UNITY_FUNCTIONS
}
