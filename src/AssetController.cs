/*
 * Gives other scripts one shared place to read the ball's physics materials, the prefabs spawned
 * in a match and the player and power-up data, all assigned in the Inspector. The first instance
 * to wake registers itself in Instance and survives scene loads, and any later copy destroys its
 * own GameObject. Each property reads its serialized field, and its private setter keeps other
 * classes from replacing it.
 */
using UnityEngine;

/// <summary>
/// Single persistent instance that hands out the shared assets: the ball's physics materials, the
/// prefabs spawned during a match and the player and power-up data.
/// </summary>
[DisallowMultipleComponent]
public class AssetController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and null until then, so a script that reads it before that Awake runs
    /// gets a null reference.
    /// </summary>
    public static AssetController Instance;

    public PhysicsMaterial2D NormalBallPhysicsMaterial2D
    {
        get { return _normalBallPhysicsMaterial2D; }
        private set { _normalBallPhysicsMaterial2D = value; }
    }

    public PhysicsMaterial2D BouncyBallPhysicsMaterial2D
    {
        get { return _bouncyBallPhysicsMaterial2D; }
        private set { _bouncyBallPhysicsMaterial2D = value; }
    }

    public PhysicsMaterial2D DeadBallPhysicsMaterial2D
    {
        get { return _deadBallPhysicsMaterial2D; }
        private set { _deadBallPhysicsMaterial2D = value; }
    }

    public GameObject GoalPrefab
    {
        get { return _goalPrefab; }
        private set { _goalPrefab = value; }
    }

    public GameObject PowerUpPrefab
    {
        get { return _powerUpPrefab; }
        private set { _powerUpPrefab = value; }
    }

    public GameObject CountdownPrefab
    {
        get { return _countdownPrefab; }
        private set { _countdownPrefab = value; }
    }

    public PlayerAsset PlayerAsset
    {
        get { return _playerAsset; }
        private set { _playerAsset = value; }
    }

    public PowerUpAsset PowerUpAsset
    {
        get { return _powerUpAsset; }
        private set { _powerUpAsset = value; }
    }

    /// <summary>
    /// Assigned in the Inspector and never checked here, so a getter can return null if a slot is
    /// left empty.
    /// </summary>
    [Header("Ball Physics Materials")]
    [SerializeField]
    private PhysicsMaterial2D _normalBallPhysicsMaterial2D;
    [SerializeField]
    private PhysicsMaterial2D _bouncyBallPhysicsMaterial2D;
    [SerializeField]
    private PhysicsMaterial2D _deadBallPhysicsMaterial2D;

    [Header("Prefabs")]
    [SerializeField]
    private GameObject _goalPrefab;
    [SerializeField]
    private GameObject _powerUpPrefab;
    [SerializeField]
    private GameObject _countdownPrefab;

    [Header("Data")]
    [SerializeField]
    private PlayerAsset _playerAsset;
    [SerializeField]
    private PowerUpAsset _powerUpAsset;

    #region UNITY_FUNCTIONS

    /// <summary>
    /// When a later scene brings its own copy, the one already alive is kept, so Instance keeps
    /// pointing at the first copy and its assets.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    #endregion // UNITY_FUNCTIONS
}
