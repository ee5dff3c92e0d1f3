/*
 * On click, saves each checked topic toggle to PlayerPrefs as 1 under its object name, unchecks
 * it, saves the last key and opens window 4.
 */
using UnityEngine;

public class AcceptNewCategoriesButton : MonoBehaviour {
    public WindowManager windowManager;
    public UnlockTopicManager topicManager;
    public GameObject confirmationWindow;

    void OnClick()
    {
        foreach(GameObject go in topicManager.topics) {
            if(go.GetComponent<UIToggle>().value) {
                PlayerPrefs.SetInt(go.name, 1);
                go.GetComponent<UIToggle>().value = false;
            }
        }
        SerialKey.SaveLastKey();
        windowManager.changeWindow(4);
    }

    void OnDisable() {
        confirmationWindow.SetActive(false);
    }
}
