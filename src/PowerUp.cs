/*
 * Each spawned pickup rolls a type on Start, shows that type's sprite from the power-up asset and
 * pulses its scale forever. Other code reads the rolled type through PowerUpType.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
public class PowerUp : MonoBehaviour
{
    #region UNITY_FUNCTIONS

    [SerializeField]
    private SpriteRenderer _powerUpSpriteRenderer;

    [SerializeField, ReadOnly]
    private PowerUpData.PowerUpType _powerUpType;
    public PowerUpData.PowerUpType PowerUpType
    {
        get => _powerUpType;
        private set => _powerUpType = value;
    }

    /// <summary>
    /// Every type a spawned pickup can roll.
    /// </summary>
    private PowerUpData.PowerUpType[] _powerUpList = { PowerUpData.PowerUpType.DeadBall, PowerUpData.PowerUpType.BouncyBall, PowerUpData.PowerUpType.SpeedUp, PowerUpData.PowerUpType.SlowDown, PowerUpData.PowerUpType.Freeze, PowerUpData.PowerUpType.Coin };

    private void Start()
    {
        // Picks from the list with the GetRandomItem extension. Setup must follow so that the
        // sprite matches the rolled type.
        _powerUpType = _powerUpList.GetRandomItem();
        Setup();

        Sequence sequence = DOTween.Sequence();
        // Half a second up to 0.35 and half a second down to 0.30, looping without end, replacing
        // the prefab's own scale.
        sequence.Append(transform.DOScale(Vector3.one * .35f, 0.5f));
        sequence.Append(transform.DOScale(Vector3.one * .30f, 0.5f));
        sequence.SetLoops(-1);
    }

    #endregion // UNITY_FUNCTIONS

    public void Setup()
    {
        PowerUpData powerUpData = AssetController.Instance.PowerUpAsset.PowerUpDictionary[_powerUpType];
        _powerUpSpriteRenderer.sprite = powerUpData.PowerUpSprite;

        // DeadBall is tinted orange; other types keep the renderer's existing color.
        if (_powerUpType == PowerUpData.PowerUpType.DeadBall)
            _powerUpSpriteRenderer.color = ColorExtension.Orange;
    }
}
