/*
 * Runs the match loop for two player pieces, two computer pieces and a ball, with the match state
 * kept in SaveGameController's save data. Awake sets up a single static instance and finds the
 * timer view, the game UI parent, the UI controller and the power-up container. Start hides
 * everything until NewGame starts a round. Each frame, Update does one of two things: it counts
 * down the pause that GoalScored starts and then calls ResetPositions, or, while the game is on,
 * it counts down the match timer, calls GameOver and may spawn power-ups.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class WorldController : MonoBehaviour
{
    public static WorldController Instance;

    [SerializeField]
    private GameObject _playerGameObject = null;
    [SerializeField]
    private GameObject _computerGameObject = null;
    [SerializeField]
    private GameObject _playerTopGameObject = null;
    [SerializeField]
    private GameObject _computerTopGameObject = null;
    [SerializeField]
    private GameObject _ball = null;

    /// <summary>
    /// True during the pause after a goal. While it is set, the match timer and power-up spawns
    /// stop.
    /// </summary>
    private bool _goalTimerOn = false;
    /// <summary>
    /// Seconds left in the goal pause. GoalScored sets it to 2 and Update lowers it each frame.
    /// </summary>
    private float _goalTimer;

    private UIViewTimer _uiViewTimer;
    private Transform _uiGameTransform;
    private UIController _uiController;
    private PowerUpContainer _powerUpContainer;

    public bool GoalTimerOn { get => _goalTimerOn; private set => _goalTimerOn = value; }

    /// <summary>
    /// Which side a player belongs to.
    /// </summary>
    public enum TeamType { Player, Computer }

    /// <summary>
    /// Adjust what world movement/states the players have.
    /// </summary>
    public enum PlayerPowerUpState { Normal, SpeedBoost, SpeedSlow, Freeze}

    private void Awake()
    {
        // The first instance becomes the shared one and is kept across scene loads. Any other
        // destroys its game object and returns, so it never looks up the scene objects below.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        _goalTimerOn = false;

        _uiViewTimer = FindObjectOfType<UIViewTimer>();
        // The first child of the UIGame object is the parent for the countdown and goal message
        // prefabs made later.
        _uiGameTransform = FindObjectOfType<UIGame>().transform.GetChild(0);
        _uiController = FindObjectOfType<UIController>();
        _powerUpContainer = FindObjectOfType<PowerUpContainer>();
    }

    // Start is called before the first frame update
    void Start() {
        // All pieces stay hidden and GameOn stays false until NewGame is called.
        SetGameActive(false);
    }

    /// <summary>
    /// Player timer runs here, for when the ball goes out/another goal is scored.
    /// </summary>
    private void Update()
    {
        if (_goalTimerOn)
        {
            // For example, with 2.0 seconds set and frames of 0.5 seconds, the pause ends on the
            // fifth frame, when the value reaches -0.5.
            _goalTimer -= Time.deltaTime;
            if (_goalTimer < 0.0f)
            {
                _goalTimerOn = false;
                ResetPositions();
            }
        }
        else
        {
            // During sudden death the match timer is frozen and no power-ups spawn.
            if (SaveGameController.Instance.SaveGameData.GameOn && !SaveGameController.Instance.SaveGameData.SuddenDeath)
            {
                SaveGameController.Instance.SaveGameData.GameTimer -= Time.deltaTime;
                _uiViewTimer.UpdateTimerText();
                if (SaveGameController.Instance.SaveGameData.GameTimer < 0.0f)
                {
                    // With equal scores, GameOver turns on sudden death instead of ending the
                    // game, which stops this branch until a goal is scored.
                    GameOver();
                }

                // Note - this is a weighed 1% chance of a powerup spawning every frame.
                if (RandomExtension.WeightedBool(0.01f))
                {
                    _powerUpContainer.SpawnPowerUp();
                }
            }
        }
    }

    /// <summary>
    /// Prepare a new game.
    /// </summary>
    public void NewGame()
    {
        // Power-ups from a previous game are removed before the saved data is reset.
        _powerUpContainer.RemovePowerUps();
        SaveGameController.Instance.SaveGameData.NewGameReset();

        // Create a new countdown when starting the game.
        Instantiate(AssetController.Instance.CountdownPrefab, _uiGameTransform);

        //Turn the game on.
        SetGameActive(true);

        //Reset and start playing.
        ResetPositions();

        // Shows the reset time at once, before Update starts redrawing it.
        _uiViewTimer.UpdateTimerText();

        _playerGameObject.GetComponent<PlayerView>().Setup();
        _playerTopGameObject.GetComponent<PlayerView>().Setup();
        // Both computer views get the Computer entry from the save data.
        _computerGameObject.GetComponent<ComputerView>().Setup(SaveGameController.Instance.SaveGameData.Computer);
        _computerTopGameObject.GetComponent<ComputerView>().Setup(SaveGameController.Instance.SaveGameData.Computer);
    }

    /// <summary>
    /// Reset player/ball positions for a new round.
    /// </summary>
    private void ResetPositions()
    {
        // Each piece returns to a fixed start point with zero velocity and Normal power-up state.
        // Player pieces start at x 6 and computer pieces at x -6; bottom pieces at y -2 and top
        // pieces at y 2.4.
        _playerGameObject.transform.position = new Vector3(6.0f, -2.0f);
        _playerGameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        _playerGameObject.GetComponent<PlayerMove>().PowerUpState = PlayerPowerUpState.Normal;

        _playerTopGameObject.transform.position = new Vector3(6.0f, 2.4f);
        _playerTopGameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        _playerTopGameObject.GetComponent<PlayerMove>().PowerUpState = PlayerPowerUpState.Normal;

        _computerGameObject.transform.position = new Vector3(-6.0f, -2.0f);
        _computerGameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        _computerGameObject.GetComponent<ComputerMove>().PowerUpState = PlayerPowerUpState.Normal;

        _computerTopGameObject.transform.position = new Vector3(-6.0f, 2.4f);
        _computerTopGameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        _computerTopGameObject.GetComponent<ComputerMove>().PowerUpState = PlayerPowerUpState.Normal;

        // If PlayerLastGoal is set, the ball starts at the centre marked Bottom and the top player
        // piece moves back to x 8. Otherwise the ball starts at y 4.4 marked Top and the bottom
        // computer piece moves back to x -8.
        if (SaveGameController.Instance.SaveGameData.PlayerLastGoal)
        {
            _ball.transform.position = new Vector3(0.0f, 0.0f);
            _ball.GetComponent<BallInfo>().PositionBall = BallInfo.BallPosition.Bottom;
            _playerTopGameObject.transform.position = new Vector3(8.0f, 2.4f);
        }
        else
        {
            _ball.transform.position = new Vector3(0.0f, 4.4f);
            _ball.GetComponent<BallInfo>().PositionBall = BallInfo.BallPosition.Top;
            _computerGameObject.transform.position = new Vector3(-8.0f, -2.0f);
        }

        // The ball gets a random push with x from -1 to 1 and y from 0 to 1, so it never starts
        // moving downward.
        _ball.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(0.0f, 1.0f));
        _ball.GetComponent<Rigidbody2D>().angularVelocity = 0.0f;
        _ball.GetComponent<BallInfo>().SetBallState(BallInfo.BallState.Normal);
        _ball.GetComponent<BallInfo>().BallLastTouch = BallInfo.LastTouch.Neutral;
    }

    /// <summary>
    /// Handle the game over procedures.
    /// </summary>
    private void GameOver()
    {
        // A tie when time runs out does not end the game: a goal prefab shows a sudden death
        // message and the flag freezes the match timer.
        if (SaveGameController.Instance.SaveGameData.PlayerScore == SaveGameController.Instance.SaveGameData.ComputerScore)
        {
            GameObject suddenDeath = Instantiate(AssetController.Instance.GoalPrefab, _uiGameTransform);
            suddenDeath.GetComponent<DestroyTimer>().SetText("Sudden Death!");
            SaveGameController.Instance.SaveGameData.SuddenDeath = true;
        }
        else
        {
            // The game ends: power-ups are cleared, pieces are hidden and the game-over UI is
            // shown.
            _powerUpContainer.RemovePowerUps();
            SetGameActive(false);
            _uiController.UIGameOver();
        }
    }

    /// <summary>
    /// Start the pause after a goal was scored.
    /// </summary>
    /// <param name="team">Who scored, either the player or the computer.</param>
    public void GoalScored(TeamType team)
    {
        _goalTimerOn = true;
        _goalTimer = 2.0f;

        // A goal ends sudden death. After the pause, Update finds the match timer still below zero
        // and calls GameOver again.
        if(SaveGameController.Instance.SaveGameData.SuddenDeath)
        {
            SaveGameController.Instance.SaveGameData.SuddenDeath = false;
        }
    }

    /// <summary>
    /// Set the game state.
    /// </summary>
    /// <param name="isActive">Is the gameplay active or inactive?</param>
    public void SetGameActive(bool isActive)
    {
        // GameOn gates the match timer and power-up code in Update. The four pieces and the ball
        // are shown or hidden along with it.
        SaveGameController.Instance.SaveGameData.GameOn = isActive;
        _playerGameObject.SetActive(isActive);
        _playerTopGameObject.SetActive(isActive);
        _computerGameObject.SetActive(isActive);
        _computerTopGameObject.SetActive(isActive);
        _ball.SetActive(isActive);
    }
}
