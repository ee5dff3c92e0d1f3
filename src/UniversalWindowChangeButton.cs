/*
 * On click, opens the window numbered targetPage through the WindowManager.
 */
using UnityEngine;

public class UniversalWindowChangeButton : MonoBehaviour {

    public int targetPage;
    public GameObject windowManager;

    void OnClick()
    {
        windowManager.GetComponent<WindowManager>().changeWindow(targetPage);
    }
}
