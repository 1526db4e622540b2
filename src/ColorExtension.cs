using UnityEngine;

/// <summary>
/// Colours that UnityEngine.Color does not name.
/// </summary>
public static class ColorExtension
{
    public static readonly Color Orange = new Color(1f, 0.5f, 0f);
    public static readonly Color Red = new Color(1f, 0f, 0f);
}
