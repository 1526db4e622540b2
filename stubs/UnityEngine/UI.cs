// Stand-in for UnityEngine.UI: the UI components keep their values and raise their events; nothing
// is drawn and no pointer input reaches them (the host invokes the events).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private float _fillAmount = 1f;

        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        private float _value;

        public float minValue { get; set; } = 0f;
        public float maxValue { get; set; } = 1f;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        // Clamped to [minValue, maxValue]; onValueChanged runs only when the value changes.
        public float value
        {
            get
            {
                return _value;
            }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == _value)
                {
                    return;
                }
                _value = clamped;
                onValueChanged.Invoke(_value);
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        private bool _isOn;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        // onValueChanged runs only when the state changes.
        public bool isOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                if (value == _isOn)
                {
                    return;
                }
                _isOn = value;
                onValueChanged.Invoke(_isOn);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
    }

    public class Scrollbar : MonoBehaviour
    {
    }

    public class RectMask2D : MonoBehaviour
    {
    }
}
