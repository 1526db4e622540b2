using System;

/// <summary>
/// Everything the save file keeps: coins, unlocks, options, the rate prompt and the state of the
/// match in progress. Public fields so JsonUtility writes them.
/// </summary>
[Serializable]
public class SaveGameData
{
    /// <summary>
    /// Length of a match in seconds.
    /// </summary>
    public const float GameLength = 90f;

    // Coins and unlocked characters
    public int Coin;
    public bool RonnyUnlock;
    public bool FrankUnlocked;
    public bool ZachUnlocked;

    // Match
    public int PlayerScore;
    public int ComputerScore;
    public bool PlayerLastGoal;
    public bool Countdown;
    public bool GameOn;
    public bool SuddenDeath;
    public float GameTimer = GameLength;
    public PlayerData.PlayerType Player = PlayerData.PlayerType.Beginner;
    public PlayerData.PlayerType Computer = PlayerData.PlayerType.Beginner;

    // Options
    public bool VibrateOn = true;
    public bool TutorialOn = true;
    public float BackgroundMusicVolume = 1f;
    public float SoundEffectsVolume = 1f;

    // Rate prompt
    public bool UIRateGameOn = true;
    public int GamePlayUIRateGameCounter;

    /// <summary>
    /// Clears the scores and the clock for a new match and draws the computer's level at random.
    /// </summary>
    public void NewGameReset()
    {
        PlayerScore = 0;
        ComputerScore = 0;
        SuddenDeath = false;
        GameTimer = GameLength;

        PlayerData.PlayerType[] playerTypes = (PlayerData.PlayerType[])Enum.GetValues(typeof(PlayerData.PlayerType));
        Computer = playerTypes[UnityEngine.Random.Range(0, playerTypes.Length)];
    }
}
