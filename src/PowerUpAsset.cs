/*
 * Maps each power-up type to its sprite in one Odin-serialized asset. PowerUp looks its sprite up
 * here, and the lookup throws if the rolled type has no entry.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PowerUpAsset", menuName = "Asset/Power Up Asset", order = 1)]
public class PowerUpAsset : SerializedScriptableObject
{
    [SerializeField]
    public Dictionary<PowerUpData.PowerUpType, PowerUpData> PowerUpDictionary;
}

[Serializable]
public class PowerUpData
{
    public enum PowerUpType
    {
        DeadBall,
        BouncyBall,
        SpeedUp,
        SlowDown,
        Freeze,
        Coin
    }

    public Sprite PowerUpSprite;

    public PowerUpData(Sprite powerUpSprite)
    {
        PowerUpSprite = powerUpSprite;
    }
}
