using UnityEngine;

public class BackToLanguageButton : MonoBehaviour {

    public GameObject windowManager;

    void OnClick()
    {
        // Always switches to window 1, language selection, whatever window is showing.
        windowManager.GetComponent<WindowManager>().changeWindow(1);
    }
}
