/*
 * Settings screen: greys out locked topics when it starts.
 */
using UnityEngine;

public class SettingsTopicManager : TopicManager 
{
    void Start()
    {
        SetUnlockedTopics(false);
    }
}
