/*
 * Drives the human player each frame from CnControls input. The power-up state sets the sprite
 * tint and the move speed, and Freeze stops all input handling. While BallInfo reports the ball in
 * the other half, horizontal motion is zeroed. Otherwise the Horizontal axis sets velocity, Jump
 * pushes up once per landing on the field, and Submit swings the shoe child in a kick.
 */
using CnControls;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
public class PlayerMove : MonoBehaviour
{
    #region FIELDS

    [SerializeField]
    private SpriteRenderer _playerSprite;

    /// <summary>
    /// Marks which half this player owns. The top player is held still while the ball is at the
    /// bottom, and the bottom player while it is at the top.
    /// </summary>
    [SerializeField]
    private bool _topFloor;

    /// <summary>
    /// Read-only in the inspector because SetStats overwrites it from the player asset.
    /// </summary>
    [SerializeField, ReadOnly]
    private float _playerMoveSpeed = 5;
    [SerializeField]
    private float _jumpPower = 250f;

    [SerializeField, ReadOnly]
    private WorldController.PlayerPowerUpState _powerUpState;
    public WorldController.PlayerPowerUpState PowerUpState
    {
        get { return _powerUpState; }
        set { _powerUpState = value; }
    }

    private Rigidbody2D _rigidbody2D;
    /// <summary>
    /// The second child, rotated by Kick, so the prefab's child order must keep the shoe at that
    /// index.
    /// </summary>
    private Transform _shoeTransform;
    /// <summary>
    /// Set when the player lands on a Field collider and cleared by a jump, which allows one jump
    /// per landing.
    /// </summary>
    private bool _touchedField;
    private BallInfo _ball;

    #endregion // FIELDS

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _shoeTransform = transform.GetChild(1);
        _ball = FindObjectOfType<BallInfo>();
    }

    /// <summary>
    /// Steps run in order: tint, freeze check, ball-side check, horizontal speed, jump, kick. Each
    /// early return skips everything after it, so a frozen player can neither jump nor kick.
    /// </summary>
    private void Update()
    {
        //Reset player color
        if (_powerUpState == WorldController.PlayerPowerUpState.Normal)
            _playerSprite.color = Color.white;
        else if (_powerUpState == WorldController.PlayerPowerUpState.SpeedBoost)
            _playerSprite.color = Color.yellow;
        else if (_powerUpState == WorldController.PlayerPowerUpState.SpeedSlow)
            _playerSprite.color = Color.grey;
        else if (_powerUpState == WorldController.PlayerPowerUpState.Freeze)
            _playerSprite.color = Color.cyan;

        //Split screen
        if (_topFloor)
            Mathf.Clamp(transform.position.x, -10, 7);
        else
            Mathf.Clamp(transform.position.x, -7, 10);

        //Player can't move when frozen
        if (_powerUpState == WorldController.PlayerPowerUpState.Freeze)
            return;

        //Player can't move out of their field, and stops where the ball left it
        if ((_topFloor && _ball.PositionBall == BallInfo.BallPosition.Bottom)
            || (!_topFloor && _ball.PositionBall == BallInfo.BallPosition.Top))
        {
            // Keeps the current vertical velocity, so a player in the air still falls.
            _rigidbody2D.velocity = new Vector2(0, _rigidbody2D.velocity.y);
            return;
        }

        //Moving left and right
        float speed = _playerMoveSpeed;
        // With a base speed of 5, SpeedBoost gives 7.5, SpeedSlow gives 2.5, and any other state
        // gives 5.
        if (_powerUpState == WorldController.PlayerPowerUpState.Normal)
            speed = _playerMoveSpeed;
        else if (_powerUpState == WorldController.PlayerPowerUpState.SpeedBoost)
            speed = _playerMoveSpeed * 1.5f;
        else if (_powerUpState == WorldController.PlayerPowerUpState.SpeedSlow)
            speed = _playerMoveSpeed / 2;

        // A 0.2 dead zone on either side keeps small stick drift from moving the player; inside it
        // the horizontal velocity is zeroed.
        if (CnInputManager.GetAxis("Horizontal") < -0.2f)
            _rigidbody2D.velocity = new Vector2(-speed, _rigidbody2D.velocity.y);
        else if (CnInputManager.GetAxis("Horizontal") > 0.2f)
            _rigidbody2D.velocity = new Vector2(speed, _rigidbody2D.velocity.y);
        else
            _rigidbody2D.velocity = new Vector2(0, _rigidbody2D.velocity.y);

        //Jump can only base from field
        if (CnInputManager.GetButtonDown("Jump") && _touchedField)
        {
            AudioController.Instance.PlayJumpSoundEffect();
            // A one-off force, so the jump height depends on the body's mass and gravity scale as
            // well as on the jump power.
            _rigidbody2D.AddForce(Vector2.up * _jumpPower);
            _touchedField = false;
        }

        //Kick animation
        if (CnInputManager.GetButtonDown("Submit"))
            Kick();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Field"))
            _touchedField = true;
    }

    /// <summary>
    /// Tilts the shoe 75 degrees about the negative z axis in 0.1 s and back in 0.1 s; the sound
    /// plays at once.
    /// </summary>
    private void Kick()
    {
        AudioController.Instance.PlayKickSoundEffect();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(_shoeTransform.DORotate(Vector3.back * 75f, 0.1f));
        sequence.Append(_shoeTransform.DORotate(Vector3.zero, 0.1f));
    }

    /// <summary>
    /// Called by PlayerView.Setup with values from the player asset, which replace the serialized
    /// defaults.
    /// </summary>
    public void SetStats(float jumpForce, float speed)
    {
        _jumpPower = jumpForce;
        _playerMoveSpeed = speed;
    }

    #endregion // UNITY_FUNCTIONS
}
