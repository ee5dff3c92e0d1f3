/*
 * Greys out a locked topic's label and, when its toggle is switched on while locked, switches it
 * back off and starts the extra-topics purchase.
 */
using UnityEngine;

public class ExtraTopic : MonoBehaviour {
    public UILabel topicLabel;
    public UIToggle topicToggle;
    public IAPManager iapManager;
    bool unlocked;

    public void SetUnlocked(bool unlocked) {
        this.unlocked = unlocked;
        if (topicLabel != null && topicToggle != null) {
            topicToggle.onChange.Add(new EventDelegate(CheckUnlock));
            if(unlocked) {
                topicLabel.color = Color.white;
            } else {
                topicLabel.color = Color.gray;
            }
        }
    }

    public void CheckUnlock() {
        if (topicLabel != null && topicToggle != null && topicToggle.value && !unlocked) {
            // Clearing it raises onChange again, which then finds the value false and stops.
            topicToggle.value = false;
            if (iapManager != null) {
                iapManager.PurchaseExtraTopics();
            }
        }
    }
}
