/*
 * Submits the label text to SerialKey.Validate; handlers registered in Start open window 10 on
 * success or show the error text on failure.
 */
using UnityEngine;

public class AcceptSerialKeyButton : MonoBehaviour {

    public WindowManager windowManager;
    public UILabel label;
    public GameObject errorText;

    void Start() {
        SerialKey.OnQuerySuccess += () => {
            windowManager.changeWindow(10);
        };
        SerialKey.OnQueryFailed += () => {
            errorText.SetActive(true);
        };
    }

    void OnClick()
    {
        SerialKey.Validate(label.text);
    }

    void OnDisable() {
        errorText.SetActive(false);
    }
}
