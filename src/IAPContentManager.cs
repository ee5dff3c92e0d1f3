/*
 * Keeps an extra-topics unlock flag in PlayerPrefs: Start restores it and applies it to every
 * listed ExtraTopic, and SetUnlockExtraTopics changes the static flag, the topics and the saved
 * value together.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAPContentManager : MonoBehaviour
{
    private const string extraTopicsVariable = "ExtraTopicsUnlocked";

    public List<ExtraTopic> objectsManaged = new List<ExtraTopic>();
    
    public static bool extraTopicsUnlocked = false;
    
    void Start()
    {
        // Only a stored 1 unlocks; a missing key reads as 0 and leaves the static flag as it is.
        if (PlayerPrefs.GetInt(extraTopicsVariable, 0) == 1)
        {
            SetUnlockExtraTopics(true);
        }

        foreach (ExtraTopic et in objectsManaged)
        {
            et.SetUnlocked(extraTopicsUnlocked);
        }
    }

    public void SetUnlockExtraTopics(bool unlock)
    {
        extraTopicsUnlocked = unlock;
        foreach (ExtraTopic et in objectsManaged)
        {
            et.SetUnlocked(extraTopicsUnlocked);
        }
        // Saved as 1 or 0 so that the check in Start reads it back.
        PlayerPrefs.SetInt(extraTopicsVariable, unlock ? 1 : 0);
        PlayerPrefs.Save();
    }
}
