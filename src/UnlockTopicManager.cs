/*
 * Unlock screen: greys out topics already unlocked and caps new picks at the key's unlock count.
 */
using UnityEngine;

public class UnlockTopicManager : TopicManager 
{
    public UILabel label;

    void Start()
    {
        SetUnlockedTopics(true);
    }

    void OnEnable()
    {
        // While unlocks is still -1 the limit check in TopicManager does not apply.
        selectionLimit = SerialKey.unlocks;
        label.text = "Valitse " + selectionLimit + " uutta aihealuetta.";
    }
}
