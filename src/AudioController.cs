using UnityEngine;

/// <summary>
/// Single persistent instance that plays the looping background music on one source and every
/// sound effect as a one-shot on another, so the two volumes are set apart.
/// </summary>
[DisallowMultipleComponent]
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    [SerializeField]
    private AudioSource _backgroundMusicAudioSource;
    [SerializeField]
    private AudioSource _soundEffectsAudioSource;

    [SerializeField]
    private AudioClip _backgroundMusicAudioClip;
    [SerializeField]
    private AudioClip _buttonClickAudioClip;
    [SerializeField]
    private AudioClip _ballContactAudioClip;
    [SerializeField]
    private AudioClip _teleportAudioClip;
    [SerializeField]
    private AudioClip _jumpAudioClip;
    [SerializeField]
    private AudioClip _kickAudioClip;
    [SerializeField]
    private AudioClip _goalAudioClip;
    [SerializeField]
    private AudioClip _whistleAudioClip;

    #region UNITY_FUNCTIONS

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

    /// <summary>
    /// The saved volumes are applied by UIOptions.Start.
    /// </summary>
    private void Start()
    {
        _backgroundMusicAudioSource.clip = _backgroundMusicAudioClip;
        _backgroundMusicAudioSource.loop = true;
        _backgroundMusicAudioSource.Play();
    }

    #endregion // UNITY_FUNCTIONS

    public void SetBackgroundMusicVolume(float volume)
    {
        _backgroundMusicAudioSource.volume = volume;
    }

    public void SetSoundEffectsVolume(float volume)
    {
        _soundEffectsAudioSource.volume = volume;
    }

    public void PlayButtonClickSoundEffect()
    {
        PlaySoundEffect(_buttonClickAudioClip);
    }

    public void PlayBallContactSoundEffect()
    {
        PlaySoundEffect(_ballContactAudioClip);
    }

    public void PlayTeleportSoundEffect()
    {
        PlaySoundEffect(_teleportAudioClip);
    }

    public void PlayJumpSoundEffect()
    {
        PlaySoundEffect(_jumpAudioClip);
    }

    public void PlayKickSoundEffect()
    {
        PlaySoundEffect(_kickAudioClip);
    }

    public void PlayGoalSoundEffect()
    {
        PlaySoundEffect(_goalAudioClip);
    }

    public void PlayWhistleSoundEffect()
    {
        PlaySoundEffect(_whistleAudioClip);
    }

    /// <summary>
    /// One-shots overlap, so a sound never cuts off the one before it.
    /// </summary>
    private void PlaySoundEffect(AudioClip audioClip)
    {
        _soundEffectsAudioSource.PlayOneShot(audioClip);
    }
}
