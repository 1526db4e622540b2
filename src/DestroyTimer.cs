/*
 * Pops a text label in from zero scale over one second and destroys it once DestroyTime seconds of
 * scaled time have passed; SetText sets its content.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

[DisallowMultipleComponent]
public class DestroyTimer : MonoBehaviour {
    #region Exposed Field
    public float DestroyTime { get => _destroyTime; set => _destroyTime = value; }
    [SerializeField] private float _destroyTime = default;
    #endregion
    #region Components
    private TextMeshProUGUI _text = default;
    #endregion
    #region Unity Methods
    private void Awake() {
        transform.localScale = Vector3.zero;
        _text = GetComponent<TextMeshProUGUI>();
    }

    private void Start() {
        transform.DOScale(Vector3.one, 1.0f);
    }

    private void Update() {
        // Scaled time, so the countdown stops while Time.timeScale is 0. A DestroyTime of zero
        // removes the label on the first frame that time advances.
        _destroyTime -= Time.deltaTime;
        if (_destroyTime < 0.0f) {
            Destroy(gameObject);
        }
    }
    #endregion
    #region Active Method
    public void SetText(string text) {
        _text.SetText(text);
    }
    #endregion
}
