/*
 * Applies the saved player choice to the human player: head sprite from the player asset, with
 * jump force and speed passed to the sibling PlayerMove.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class PlayerView : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _playerSprite;

    private PlayerMove _player;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        _player = GetComponent<PlayerMove>();
    }

    #endregion // UNITY_FUNCTIONS

    public void Setup()
    {
        PlayerData data = AssetController.Instance.PlayerAsset.PlayerDictionary[SaveGameController.Instance.SaveGameData.Player];
        _playerSprite.sprite = data.HeadSprite;
        _player.SetStats(data.JumpForce, data.Speed);
    }
}
