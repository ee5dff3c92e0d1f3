/*
 * On click, clears SerialKey data and unchecks every topic toggle in both the settings and unlock
 * topic managers.
 */
using UnityEngine;

public class ResetDataButton : MonoBehaviour {
    public SettingsTopicManager settingsTopicManager;
    public UnlockTopicManager unlockTopicManager;

    void OnClick()
    {
        SerialKey.ResetAllData();
        ResetTopics(settingsTopicManager.topics);
        ResetTopics(unlockTopicManager.topics);
    }

    private void ResetTopics(GameObject[] topics) 
    {
        foreach(GameObject go in topics) {
            go.GetComponent<UIToggle>().value = false;
        }
    }
}
