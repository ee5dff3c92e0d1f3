using UnityEngine;

public class BackToLanguageButton : MonoBehaviour {

    public GameObject windowManager;

    void OnClick()
    {
        // Always switches to window 0, whatever window is showing.
        windowManager.GetComponent<WindowManager>().changeWindow(0);
    }
}
