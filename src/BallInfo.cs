/*
 * Tracks one ball's rally state and reacts to what it hits. Collisions record which side touched
 * it last, power-up triggers change the ball's physics material or the paddles' power-up states,
 * and teleport triggers move it between the lower and upper courts. Paddle AI reads the ball
 * through BallTransform, PositionBall, GetVelocity and the four distance methods. _lastTouch
 * decides who gains or loses from each power-up. _ballState, set in SetBallState, drives both the
 * collider material and the colour painted in Update. Awake must run before any collision so the
 * cached components are set.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class BallInfo : MonoBehaviour {
    #region Enum
    // NOTE: Determine if the player 1 or player 2 touched the ball last
    public enum LastTouch {
        Neutral,
        Player,
        Computer
    }

    // NOTE: Determine the ball state
    public enum BallState {
        Normal,
        Dead,
        Bouncy
    }

    // NOTE: Determine the ball is in a certain side of the court
    public enum BallPosition {
        Top,
        Bottom
    }
    #endregion
    #region Exposed Field
    /// <summary>
    /// Filled in Awake and null until then.
    /// </summary>
    public Transform BallTransform { get => _transform; private set => _transform = value; }
    private Transform _transform;
    /// <summary>
    /// Starts as Neutral, the first enum member, so speed, slow, freeze and coin pickups reached
    /// before any paddle contact benefit nobody.
    /// </summary>
    [SerializeField, ReadOnly] private LastTouch _lastTouch = default;
    public LastTouch BallLastTouch { get => _lastTouch; set => _lastTouch = value; }
    [SerializeField, ReadOnly] private BallState _ballState = default;
    /// <summary>
    /// Starts on the bottom court and, within this class, only the teleport trigger changes it.
    /// ComputerMove reads it to decide which paddle may move.
    /// </summary>
    [SerializeField, ReadOnly] private BallPosition _ballPosition = BallPosition.Bottom;
    public BallPosition PositionBall { get => _ballPosition; set => _ballPosition = value; }
    #endregion
    #region Components Initialization
    private Rigidbody2D _rigidbody2D = default;
    private CircleCollider2D _circleCollider2D = default;
    private SpriteRenderer _spriteRenderer = default;
    #endregion
    #region Other Components
    /// <summary>
    /// Holds the bottom and top paddles for each side. Power-ups always update a side's two
    /// references together, and each distance method reads one of them, so all four must be
    /// assigned in the inspector.
    /// </summary>
    [SerializeField] private PlayerMove _player = default;
    [SerializeField] private ComputerMove _computer = default;
    [SerializeField] private PlayerMove _playerTop = default;
    [SerializeField] private ComputerMove _computerTop = default;
    #endregion
    #region Unity Methods
    private void Awake() {
        _transform = transform;
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _circleCollider2D = GetComponent<CircleCollider2D>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Recolours every frame from _ballState, so a change made in SetBallState shows on the next
    /// frame.
    /// </summary>
    private void Update() {
        switch (_ballState) {
            case BallState.Normal:
                _spriteRenderer.color = Color.white;
                break;
            case BallState.Bouncy:
                _spriteRenderer.color = Color.magenta;
                break;
            case BallState.Dead:
                _spriteRenderer.color = Color.grey;
                break;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        // Every contact plays the sound, whatever was hit.
        AudioController.Instance.PlayBallContactSoundEffect();
        // Only the Player and Computer tags change the last toucher; anything else leaves it as it
        // was.
        if (collision.gameObject.CompareTag("Player")) {
            _lastTouch = LastTouch.Player;
        }
        else if (collision.gameObject.CompareTag("Computer")) {
            _lastTouch = LastTouch.Computer;
        }

        // A Shoe tag adds an upward push of 200 in the default ForceMode2D.Force, on top of the
        // normal bounce.
        if (collision.gameObject.CompareTag("Shoe")) {
            // NOTE: Swatter up!
            _rigidbody2D.AddForce(Vector2.up * 200.0f);
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collider) {
        if (collider.CompareTag("PowerUp")) {
            // The PowerUp component on the touched object supplies the effect; the speed, slow and
            // freeze effects each set both floors of a side at once.
            PowerUpData.PowerUpType powerUpType = collider.GetComponent<PowerUp>().PowerUpType;
            switch (powerUpType) {
                case PowerUpData.PowerUpType.DeadBall:
                    SetBallState(BallState.Dead);
                    break;
                case PowerUpData.PowerUpType.BouncyBall:
                    SetBallState(BallState.Bouncy);
                    break;
                case PowerUpData.PowerUpType.SpeedUp:
                    // Speed boost goes to the side that touched last. With Neutral nobody changes,
                    // but the pickup is still destroyed below.
                    if (_lastTouch == LastTouch.Player) {
                        _player.PowerUpState = WorldController.PlayerPowerUpState.SpeedBoost;
                        _playerTop.PowerUpState = WorldController.PlayerPowerUpState.SpeedBoost;
                    }
                    else if (_lastTouch == LastTouch.Computer) {
                        _computer.PowerUpState = WorldController.PlayerPowerUpState.SpeedBoost;
                        _computerTop.PowerUpState = WorldController.PlayerPowerUpState.SpeedBoost;
                    }
                    break;
                case PowerUpData.PowerUpType.SlowDown:
                    // Slow down works the other way round: it hits the opponent of the last
                    // toucher.
                    if (_lastTouch == LastTouch.Computer) {
                        _player.PowerUpState = WorldController.PlayerPowerUpState.SpeedSlow;
                        _playerTop.PowerUpState = WorldController.PlayerPowerUpState.SpeedSlow;
                    }
                    else if (_lastTouch == LastTouch.Player) {
                        _computer.PowerUpState = WorldController.PlayerPowerUpState.SpeedSlow;
                        _computerTop.PowerUpState = WorldController.PlayerPowerUpState.SpeedSlow;
                    }
                    break;
                case PowerUpData.PowerUpType.Freeze:
                    // Freeze hits the opponent and thaws the toucher if its bottom paddle was
                    // frozen. Example: the player pair is frozen and the player sends the ball
                    // into Freeze, so the computer pair becomes Freeze and the player pair goes
                    // back to Normal.
                    if (_lastTouch == LastTouch.Computer) {
                        _player.PowerUpState = WorldController.PlayerPowerUpState.Freeze;
                        _playerTop.PowerUpState = WorldController.PlayerPowerUpState.Freeze;
                        if (_computer.PowerUpState == WorldController.PlayerPowerUpState.Freeze) {
                            _computer.PowerUpState = WorldController.PlayerPowerUpState.Normal;
                            _computerTop.PowerUpState = WorldController.PlayerPowerUpState.Normal;
                        }
                    }
                    else if (_lastTouch == LastTouch.Player) {
                        _computer.PowerUpState = WorldController.PlayerPowerUpState.Freeze;
                        _computerTop.PowerUpState = WorldController.PlayerPowerUpState.Freeze;
                        if (_player.PowerUpState == WorldController.PlayerPowerUpState.Freeze) {
                            _player.PowerUpState = WorldController.PlayerPowerUpState.Normal;
                            _playerTop.PowerUpState = WorldController.PlayerPowerUpState.Normal;
                        }
                    }
                    break;
                case PowerUpData.PowerUpType.Coin:
                    // Only the player earns coins. On Computer or Neutral the method returns
                    // before Destroy, so the coin stays in the court.
                    if (_lastTouch == LastTouch.Computer || _lastTouch == LastTouch.Neutral) {
                        return;
                    }
                    // Adds 10 to the saved coin total and asks the coin view to refresh, passing
                    // 0.25.
                    SaveGameController.Instance.SaveGameData.Coin += 10;
                    FindObjectOfType<UIViewCoin>().UpdateCoinText(0.25f);
                    break;
            }
            // Every other power-up is removed once applied.
            Destroy(collider.gameObject);
        }

        if (collider.CompareTag("Teleport")) {
            // A height below 1.3 counts as the lower court. Example: a ball at y = -2 moves to
            // (7.05, 2.4) and becomes Top; a ball at y = 5 moves to (-7.05, 0.6) and becomes
            // Bottom. The two-argument Vector3 sets z to 0.
            if (transform.position.y < 1.3) {
                AudioController.Instance.PlayTeleportSoundEffect();
                transform.position = new Vector3(7.05f, transform.position.y + 4.4f);
                _ballPosition = BallPosition.Top;
            }
            else if (transform.position.y > 1.3) {
                AudioController.Instance.PlayTeleportSoundEffect();
                transform.position = new Vector3(-7.05f, transform.position.y - 4.4f);
                _ballPosition = BallPosition.Bottom;
            }
        }
    }
    #endregion
    #region Active Methods
    public Vector2 GetVelocity() {
        return _rigidbody2D.velocity;
    }

    /// <summary>
    /// Returns the absolute gap on each axis, not a straight-line distance. Example: ball at (2, 1)
    /// and paddle at (-1, 3) give (3, 2). The three methods below work the same way for the other
    /// paddles.
    /// </summary>
    public Vector2 PlayerDistance() {
        Vector2 distance = default;
        distance.x = Mathf.Abs(transform.position.x - _player.transform.position.x);
        distance.y = Mathf.Abs(transform.position.y - _player.transform.position.y);
        return distance;
    }

    public Vector2 ComputerDistance() {
        Vector2 distance = default;
        distance.x = Mathf.Abs(transform.position.x - _computer.transform.position.x);
        distance.y = Mathf.Abs(transform.position.y - _computer.transform.position.y);
        return distance;
    }

    public Vector2 PlayerTopDistance() {
        Vector2 distance = default;
        distance.x = Mathf.Abs(transform.position.x - _playerTop.transform.position.x);
        distance.y = Mathf.Abs(transform.position.y - _playerTop.transform.position.y);
        return distance;
    }

    public Vector2 ComputerTopDistance() {
        Vector2 distance = default;
        distance.x = Mathf.Abs(transform.position.x - _computerTop.transform.position.x);
        distance.y = Mathf.Abs(transform.position.y - _computerTop.transform.position.y);
        return distance;
    }

    /// <summary>
    /// Stores the state for Update's colouring and swaps the collider's shared physics material for
    /// the matching one from AssetController.
    /// </summary>
    public void SetBallState(BallState ballState) {
        _ballState = ballState;
        switch (ballState) {
            case BallState.Normal:
                _circleCollider2D.sharedMaterial = AssetController.Instance.NormalBallPhysicsMaterial2D;
                break;
            case BallState.Bouncy:
                _circleCollider2D.sharedMaterial = AssetController.Instance.BouncyBallPhysicsMaterial2D;
                break;
            case BallState.Dead:
                _circleCollider2D.sharedMaterial = AssetController.Instance.DeadBallPhysicsMaterial2D;
                break;
        }
    }
    #endregion

}
