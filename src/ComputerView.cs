/*
 * Gives a computer opponent the head sprite and stats of one player type from the shared player
 * asset, and hands its behaviour, jump force and speed to the sibling ComputerMove.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class ComputerView : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _playerSprite;

    private ComputerMove _player;

    #region UNITY_FUNCTIONS

    private void Awake()
    {
        _player = GetComponent<ComputerMove>();
    }

    #endregion // UNITY_FUNCTIONS

    public void Setup(PlayerData.PlayerType playerType)
    {
        PlayerData data = AssetController.Instance.PlayerAsset.PlayerDictionary[playerType];
        _playerSprite.sprite = data.HeadSprite;
        _player.SetStats(data.PlayerBehaviour, data.JumpForce, data.Speed);
    }
}
