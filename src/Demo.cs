/*
 * Serves as an inspector test harness: three Odin buttons, clickable only in play mode, run sample
 * calls to a string extension, to weighted random selection and to the camera shake.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using TMPro;

[DisallowMultipleComponent]
public class Demo : MonoBehaviour {
    [SerializeField] private bool _testBool = default;
    [SerializeField] private int _testInt = default;
    [SerializeField] private float _testFloat = default;
    [SerializeField] private string _testString = default;
    [SerializeField] private Vector2 _testVector2 = default;
    [SerializeField] private Vector3 _testVector3 = default;
    [SerializeField] private GameObject _testGameObject = default;
    [SerializeField] private GameObject _testPrefab = default;
    [SerializeField] private Transform _testTransform = default;
    [SerializeField] private RectTransform _testRectTransform = default;
    [SerializeField] private Image _testImage = default;
    [SerializeField] private Button _testButton = default;
    [SerializeField] private ScrollRect _testScrollRect = default;
    [SerializeField] private Scrollbar _testScrollbar = default;
    [SerializeField] private Slider _testSlider = default;
    [SerializeField] private TextMeshProUGUI _testTextMeshProUGUI = default;

    #region Unity Methods
    private void Awake() {

    }

    private void Start() {

    }

    private void Update() {

    }
    #endregion

    #region Demo Methods
    [DisableInEditorMode]
    [Button("First Demo Method")]
    public void FirstDemoMethod() {
        string str = "demoooo";
        // Logs whatever the extension returns for this sample string.
        str = str.RemoveEverythingAfterFirst("o");
        Debug.Log(str);
    }

    [DisableInEditorMode]
    [Button("Second Demo Method")]
    public void SecondDemoMethod() {
        // Weights for indices 0, 1 and 2; they sum to 1.0.
        float[] selectionValues = new float[3] {
            0.58f, 0.36f, 0.06f
        };
        // Makes 100 draws, each logging the label for the returned index; an index outside 0 to 2
        // logs nothing.
        for (int i = 0; i < 100; ++i) {
            int rand = RandomExtension.FitnessProportionateSelection(selectionValues);
            switch (rand) {
                case 0:
                    Debug.Log("Weak Enemy");
                    break;
                case 1:
                    Debug.Log("Medium Enemy");
                    break;
                case 2:
                    Debug.Log("Hard Enemy");
                    break;
            }
        }
    }

    [DisableInEditorMode]
    [Button("Third Demo Method")]
    public void ThirdDemoMethod() {
        float duration = 0.30f;
        float strength = 0.25f;
        int vibrato = 15;
        float randomness = 90.0f;
        // Passes a shake of 0.30 s, strength 0.25, vibrato 15 and randomness 90 straight through
        // to GameController.
        GameController.Instance.ShakeCamera(duration, strength, vibrato, randomness);
    }
    #endregion
}
