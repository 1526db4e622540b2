/*
 * Shows a pre-match countdown on a TextMeshPro label and holds the game paused until it ends.
 * Awake flags the saved data as counting down, Start pauses the game and picks the two display
 * names, and Update steps the text from the names line through 3, 2 and 1 to Go!. At zero it flips
 * the flags back, resumes the game and plays the whistle once. A second later the object destroys
 * itself.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

[DisallowMultipleComponent]
public class Countdown : MonoBehaviour {
    #region Component Initialization
    private TextMeshProUGUI _text = default;
    private bool _hasPlayed; // NOTE: Prevents sound effect from repeated playing
    #endregion
    #region Components
    private UIController _uiController = default;
    #endregion
    #region Other Variables
    /// <summary>
    /// Seconds left. Starting at 4 gives one second to the names line and one to each number.
    /// </summary>
    private float _timer = 4.0f;
    private Sequence _timerSequence = default;
    private string _playerText = default;
    private string _computerText = default;
    #endregion
    #region Unity Methods
    private void Awake() {
        _text = GetComponent<TextMeshProUGUI>();
        // The zero-duration tween hides the label at once, and SetUpdate(true) makes it run on
        // unscaled time.
        transform.DOScale(Vector3.zero, 0.0f).SetUpdate(true);
        SaveGameController.Instance.SaveGameData.Countdown = true;
        SaveGameController.Instance.SaveGameData.GameOn = false;
        _uiController = FindObjectOfType<UIController>();
    }

    private void Start() {

        _timerSequence = DOTween.Sequence();
        _timerSequence.Append(transform.DOScale(Vector3.one, 0.5f));
        _timerSequence.Append(transform.DOScale(Vector3.one, 0.5f));
        // A loop count of -1 makes the sequence repeat indefinitely.
        _timerSequence.SetLoops(-1);

        GameController.Instance.PauseGame();

        // Any type not listed falls through to the default name.
        switch (SaveGameController.Instance.SaveGameData.Computer) {
            case PlayerData.PlayerType.Beginner:
                _playerText = "Alden";
                break;
            case PlayerData.PlayerType.Advanced:
                _playerText = "Bexley";
                break;
            case PlayerData.PlayerType.Intermediate:
                _playerText = "Corin";
                break;
            default:
                _playerText = "Dario";
                break;
        }

        switch (SaveGameController.Instance.SaveGameData.Player) {
            case PlayerData.PlayerType.Beginner:
                _computerText = "Alden";
                break;
            case PlayerData.PlayerType.Advanced:
                _computerText = "Bexley";
                break;
            case PlayerData.PlayerType.Intermediate:
                _computerText = "Corin";
                break;
            default:
                _computerText = "Dario";
                break;
        }
    }

    private void Update() {
        // Nothing counts while another UI is active, so the countdown waits instead of running out
        // behind a menu.
        if (_uiController.ActiveUI != UIController.UIType.Game) {
            return;
        }

        _timerSequence.SetUpdate(true);
        // Unscaled time keeps counting while the game is paused. Example: 2.5 s after starting,
        // _timer is 1.5 and the label shows 2.
        _timer -= Time.unscaledDeltaTime;
        // Between 0 and -1 this branch runs every frame, so ResumeGame is called repeatedly;
        // _hasPlayed limits the whistle to one play.
        if (_timer < 0.0f) {
            _text.SetText("<color=#00B64CFF>Go!</color>");
            SaveGameController.Instance.SaveGameData.Countdown = false;
            SaveGameController.Instance.SaveGameData.GameOn = true;
            GameController.Instance.ResumeGame();
            if (!_hasPlayed) {
                AudioController.Instance.PlayWhistleSoundEffect();
                _hasPlayed = true;
            }
        }
        else if (_timer < 1.0f) {
            _text.SetText("1");
        }
        else if (_timer < 2.0f) {
            _text.SetText("2");
        }
        else if (_timer < 3.0f) {
            _text.SetText("3");
        }
        else if (_timer < 4.0f) {
            _text.SetText("<color=#1278B7FF>" + _computerText + " vs. " + _playerText);
        }

        // The extra second keeps Go! on screen before the object is removed.
        if (_timer < -1.0f) {
            Destroy(gameObject);
        }
    }
    #endregion
}
