using UnityEngine;

[DisallowMultipleComponent]
public class IPhoneTenUIAdjust : MonoBehaviour
{
    private RectTransform _rectTransform;
    [SerializeField]
    private bool _onTopOrRightSide = true;

    private void Awake()
    {
        // Null when the object has no RectTransform; looked up once in Awake.
        _rectTransform = gameObject.GetComponent<RectTransform>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }
}
