using UnityEngine;

/// <summary>
/// This part has no members of its own; the other part holds them.
/// </summary>
public partial class IPhoneTenUIAdjust : MonoBehaviour
{
}
