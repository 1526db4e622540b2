using UnityEngine;

/// <summary>
/// Has no members, so adding it changes nothing.
/// </summary>
[DisallowMultipleComponent]
public class IPhoneTenUIAdjust : MonoBehaviour
{
}
