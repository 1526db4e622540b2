/*
 * Drives one computer paddle each frame. It colours the sprite from its power-up state; then,
 * unless frozen or the ball is on the other floor, it sets a horizontal velocity from the ball's
 * position and may jump. _topFloor chooses the jump height threshold and which pair of distances
 * is compared. BallInfo supplies position, court side and distances, and it also writes
 * PowerUpState. _touchedField is set on landing and cleared by each jump, so the paddle jumps at
 * most once per landing. SetStats overwrites speed and jump force, and Start must find a BallInfo
 * before the movement logic runs.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class ComputerMove : MonoBehaviour {
    #region Serialize Field
    [SerializeField] private SpriteRenderer _playerSprite = default;
    [SerializeField, ReadOnly] private float _computerMoveSpeed = 5.0f;
    [SerializeField, ReadOnly] private PlayerData.PlayerBehaviourType _playerBehaviour = default;
    [SerializeField] private bool _topFloor = default;
    [SerializeField] private float _jumpPower = 250.0f;
    /// <summary>
    /// Written by BallInfo when power-ups are collected. Freeze stops all movement logic, while
    /// SpeedBoost and SpeedSlow scale the speed.
    /// </summary>
    [SerializeField, ReadOnly] private WorldController.PlayerPowerUpState _powerUpState = default;
    #endregion
    #region Exposed Field
    public WorldController.PlayerPowerUpState PowerUpState { get => _powerUpState; set => _powerUpState = value; }
    #endregion
    #region Component Initialization
    private BallInfo _ballInfo = default;
    private Rigidbody2D _rigidbody2D = default;
    #endregion
    #region Other Variables
    /// <summary>
    /// True once the paddle has hit the Field since its last jump. It starts false, so there is no
    /// jump before the first landing.
    /// </summary>
    private bool _touchedField;
    #endregion
    #region Unity Methods
    private void Start() {
        _ballInfo = FindObjectOfType<BallInfo>();
        _rigidbody2D = GetComponent<Rigidbody2D>();
    }

    private void Update() {
        ComputerAI();
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("Field")) {
            _touchedField = true;
        }
    }
    #endregion
    #region Active Methods
    private void ComputerAI() {
        // Colour is applied before the freeze check, so a frozen paddle still turns cyan.
        switch (_powerUpState) {
            case WorldController.PlayerPowerUpState.Normal:
                _playerSprite.color = Color.white;
                break;
            case WorldController.PlayerPowerUpState.SpeedBoost:
                _playerSprite.color = Color.yellow;
                break;
            case WorldController.PlayerPowerUpState.SpeedSlow:
                _playerSprite.color = Color.grey;
                break;
            case WorldController.PlayerPowerUpState.Freeze:
                _playerSprite.color = Color.cyan;
                break;
        }

        if (!_topFloor) {
            Mathf.Clamp(transform.position.x, -7.0f, 10.0f);
        }
        else {
            Mathf.Clamp(transform.position.x, -10.0f, 7.0f);
        }

        // A frozen paddle keeps whatever velocity it already had and does not jump.
        if (_powerUpState == WorldController.PlayerPowerUpState.Freeze) {
            return;
        }

        // Each paddle acts only while the ball is on its own floor, and stops where the ball left it.
        if (_topFloor && _ballInfo.PositionBall == BallInfo.BallPosition.Bottom) {
            // Only the x speed is zeroed, so gravity and any jump keep acting on y.
            _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
            return;
        }
        else if (!_topFloor && _ballInfo.PositionBall == BallInfo.BallPosition.Top) {
            _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
            return;
        }

        // Example with the default speed of 5: Normal gives 5, SpeedBoost gives 7.5 and SpeedSlow
        // gives 2.5.
        float rightVelocity = _computerMoveSpeed;
        switch (_powerUpState) {
            case WorldController.PlayerPowerUpState.Normal:
                rightVelocity = _computerMoveSpeed;
                break;
            case WorldController.PlayerPowerUpState.SpeedBoost:
                rightVelocity = _computerMoveSpeed * 1.5f;
                break;
            case WorldController.PlayerPowerUpState.SpeedSlow:
                rightVelocity = _computerMoveSpeed / 2.0f;
                break;
        }

        if (_topFloor) {
            // Steering runs only on frames where the weighted random call returns true; on other
            // frames the previous velocity is kept.
            if (RandomExtension.WeightedBool(0.65f)) {
                // When the ball is left of the paddle or less than 0.25 ahead of it, the paddle
                // retreats to the band between x = -9 and -8.25. Left of the band it moves right,
                // right of it it moves left, and inside it stops. Example: a paddle at -5 with the
                // ball at -6 moves left.
                if (CheckBallPosition().x - transform.position.x < 0.25f) {
                    if (transform.position.x < -9.0f) {
                        _rigidbody2D.velocity = new Vector2(rightVelocity, _rigidbody2D.velocity.y);
                    }
                    else if (transform.position.x > -8.25f) {
                        _rigidbody2D.velocity = new Vector2(-rightVelocity, _rigidbody2D.velocity.y);
                    }
                    else {
                        _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
                    }
                }
                else if (_ballInfo.ComputerTopDistance().x - _ballInfo.PlayerTopDistance().x < 0.00f) {
                    if (CheckBallPosition().x - transform.position.x < 0.5f) {
                        _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
                    }
                    else {
                        _rigidbody2D.velocity = new Vector2(rightVelocity, _rigidbody2D.velocity.y);
                    }
                }
                else if (CheckBallPosition().x > 5.0f) {
                    _rigidbody2D.velocity = new Vector2(rightVelocity, _rigidbody2D.velocity.y);
                }
                else {
                    _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
                }
            }

            // Jumps only when the ball is within 0.5 horizontally, the ball is above y = 2.90 and
            // the paddle has landed since its last jump, and the weighted random call must still
            // pass. The upward force is _jumpPower, which is 250 unless SetStats changes it.
            if (Mathf.Abs(CheckBallPosition().x - transform.position.x) < 0.5f) {
                if (CheckBallPosition().y > 2.90f && _touchedField) {
                    if (RandomExtension.WeightedBool(0.60f)) {
                        _rigidbody2D.AddForce(Vector2.up * _jumpPower);
                        _touchedField = false;
                    }
                }
            }
        }
        else {
            // Same steering as the top floor, but comparing the bottom-floor distance pair.
            if (RandomExtension.WeightedBool(0.65f)) {
                if (CheckBallPosition().x - transform.position.x < 0.25f) {
                    if (transform.position.x < -9.0f) {
                        _rigidbody2D.velocity = new Vector2(rightVelocity, _rigidbody2D.velocity.y);
                    }
                    else if (transform.position.x > -8.25f) {
                        _rigidbody2D.velocity = new Vector2(-rightVelocity, _rigidbody2D.velocity.y);
                    }
                    else {
                        _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
                    }
                }
                else if (_ballInfo.ComputerDistance().x - _ballInfo.PlayerDistance().x < 0.00f) {
                    if (CheckBallPosition().x - transform.position.x < 0.5f) {
                        _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
                    }
                    else {
                        _rigidbody2D.velocity = new Vector2(rightVelocity, _rigidbody2D.velocity.y);
                    }
                }
                else if (CheckBallPosition().x > 5.0f) {
                    _rigidbody2D.velocity = new Vector2(rightVelocity, _rigidbody2D.velocity.y);
                }
                else {
                    _rigidbody2D.velocity = new Vector2(0.0f, _rigidbody2D.velocity.y);
                }
            }

            if (Mathf.Abs(CheckBallPosition().x - transform.position.x) < 0.5f) {
                // The bottom floor uses a jump threshold of -1.5 instead of 2.90.
                if (CheckBallPosition().y > -1.5f && _touchedField) {
                    if (RandomExtension.WeightedBool(0.60f)) {
                        _rigidbody2D.AddForce(Vector2.up * _jumpPower);
                        _touchedField = false;
                    }
                }
            }
        }
    }

    private Vector3 CheckBallPosition() {
        return _ballInfo.BallTransform.position;
    }

    private Vector3 CheckBallVelocity() {
        return _ballInfo.GetVelocity();
    }

    /// <summary>
    /// Replaces the inspector values; the new speed and jump force apply from the next Update.
    /// </summary>
    public void SetStats(PlayerData.PlayerBehaviourType playerBehaviour, float jumpForce, float speed) {
        _playerBehaviour = playerBehaviour;
        _jumpPower = jumpForce;
        _computerMoveSpeed = speed;
    }
    #endregion
}
