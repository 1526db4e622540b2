using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Single persistent instance that loads the save file on Awake and writes it on SaveGame and on
/// quit. The file keeps the save data as JSON next to a SHA-256 checksum of that JSON; a file whose
/// content does not match its checksum marks the save as hacked for the whole session.
/// </summary>
[DisallowMultipleComponent]
public class SaveGameController : MonoBehaviour
{
    /// <summary>
    /// What is written to disk: the save data JSON and its checksum.
    /// </summary>
    [Serializable]
    private class SaveGameFile
    {
        public string Data;
        public string Checksum;
    }

    private const string SaveGameFileName = "SaveGame.json";

    public static SaveGameController Instance;

    public SaveGameData SaveGameData
    {
        get { return _saveGameData; }
        set { _saveGameData = value; }
    }

    public bool Hacked
    {
        get { return _hacked; }
        private set { _hacked = value; }
    }

    [ReadOnly]
    [SerializeField]
    private SaveGameData _saveGameData;
    [ReadOnly]
    [SerializeField]
    private bool _hacked;

    private string _saveGamePath;

    #region UNITY_FUNCTIONS

    /// <summary>
    /// Loads before any other script's Start reads the save data.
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

        _saveGamePath = Path.Combine(Application.persistentDataPath, SaveGameFileName);
        LoadGame();
    }

    /// <summary>
    /// Keeps what changed since the last save, such as coins won in a match.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveGame();
    }

    #endregion // UNITY_FUNCTIONS

    /// <summary>
    /// Does nothing once the save is hacked, so a tampered file never gets a valid checksum.
    /// </summary>
    public void SaveGame()
    {
        if (_hacked)
            return;

        SaveGameFile saveGameFile = new SaveGameFile();
        saveGameFile.Data = JsonUtility.ToJson(_saveGameData);
        saveGameFile.Checksum = ComputeChecksum(saveGameFile.Data);

        Directory.CreateDirectory(Path.GetDirectoryName(_saveGamePath));
        File.WriteAllText(_saveGamePath, JsonUtility.ToJson(saveGameFile, true));
    }

    /// <summary>
    /// No file starts a new save. A hacked or unreadable file also gives a new save in memory, but
    /// the file itself is left as it is.
    /// </summary>
    private void LoadGame()
    {
        _hacked = false;
        _saveGameData = new SaveGameData();

        if (!File.Exists(_saveGamePath))
            return;

        try
        {
            SaveGameFile saveGameFile = JsonUtility.FromJson<SaveGameFile>(File.ReadAllText(_saveGamePath));
            if (saveGameFile == null || saveGameFile.Data == null
                || !string.Equals(ComputeChecksum(saveGameFile.Data), saveGameFile.Checksum, StringComparison.OrdinalIgnoreCase))
            {
                _hacked = true;
                return;
            }

            SaveGameData saveGameData = JsonUtility.FromJson<SaveGameData>(saveGameFile.Data);
            if (saveGameData == null)
            {
                _hacked = true;
                return;
            }
            _saveGameData = saveGameData;
        }
        catch (Exception exception)
        {
            Debug.LogError("Save game could not be read: " + exception.Message);
            _hacked = true;
        }
    }

    /// <summary>
    /// Lowercase hex SHA-256 of the UTF-8 text.
    /// </summary>
    private static string ComputeChecksum(string data)
    {
        using (SHA256 sha256 = SHA256.Create())
        {
            byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(data));
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }
    }
}
