/*
 * Shows the saved game timer as whole numbers in the TextMeshPro label on the same GameObject.
 */
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UIViewTimer : MonoBehaviour
{
    private TextMeshProUGUI _text;
    
    private void Awake()
    {
        _text = GetComponent<TextMeshProUGUI>();
    }

    public void UpdateTimerText()
    {
        // The int cast truncates, so 12.9 shows as 12.
        _text.SetText(((int)SaveGameController.Instance.SaveGameData.GameTimer).ToString());
    }
}
