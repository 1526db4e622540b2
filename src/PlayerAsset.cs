/*
 * Holds the data for each player type in one asset: head sprite, AI behaviour, jump force and
 * speed, read by the player and computer views.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerAsset", menuName = "Asset/Player Asset", order = 1)]
public class PlayerAsset : SerializedScriptableObject
{
    /// <summary>
    /// Odin's SerializedScriptableObject is needed because Unity's serializer cannot store a
    /// Dictionary. A type with no entry makes the views' lookup throw.
    /// </summary>
    [SerializeField]
    public Dictionary<PlayerData.PlayerType, PlayerData> PlayerDictionary;
}

[Serializable]
public class PlayerData
{
    public enum PlayerType
    {
        Beginner,
        Intermediate,
        Advanced,
        Professional
    }

    public enum PlayerBehaviourType
    {
        Neutral,
        Aggressive,
        Conservative
    }

    public Sprite HeadSprite;
    public PlayerBehaviourType PlayerBehaviour;
    public float JumpForce;
    public float Speed;

    public PlayerData(Sprite headSprite, PlayerBehaviourType playerBehaviour, float jumpForce, float speed)
    {
        HeadSprite = headSprite;
        PlayerBehaviour = playerBehaviour;
        JumpForce = jumpForce;
        Speed = speed;
    }
}
