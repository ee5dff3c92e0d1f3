/*
 * Shows which topics a player may toggle, and keeps that state only in the sprite color: gray is
 * disabled, white is enabled. A topic counts as unlocked when PlayerPrefs holds a positive int
 * under its GameObject name. SetUnlockedTopics, called from a subclass's Start, decides which
 * group is gray and attaches a toggle handler. The colors are applied again whenever the component
 * is enabled or disabled.
 */
using UnityEngine;

public class TopicManager : MonoBehaviour {

    public GameObject[] topics;

    /// <summary>
    /// Maximum number of toggles on at once; zero or less means no limit.
    /// </summary>
    protected int selectionLimit = -1;

	private bool isDisabled = false;

	protected void SetUnlockedTopics(bool disabled)
    {
		isDisabled = disabled;
        foreach(GameObject topic in topics)
        {
            if(PlayerPrefs.GetInt(topic.name) > 0)
            {
				// With disabled true the mapping flips: unlocked topics turn gray and locked ones
				// white, as on the unlock screen.
				if(disabled)
				{
					DisableTopic(topic);
				}
				else
				{
					EnableTopic(topic);
				}
            }
            else
            {
				if(disabled)
				{
					EnableTopic(topic);
				}
				else
				{
					DisableTopic(topic);
				}
            }

            // Each call adds one more handler to the toggle's onChange list.
            SetDelegate(topic);
        }
    }

    void OnEnable()
    {
        // isDisabled is still false the first time this runs, because Unity calls OnEnable before
        // Start.
        Debug.Log("OnEnable called");
        ResetUnlocks();
    }

    void OnDisable()
    {
        Debug.Log("OnDisable called");
        ResetUnlocks();
    }

    void ResetUnlocks()
    {
        foreach (GameObject topic in topics)
        {
            if (PlayerPrefs.GetInt(topic.name) > 0)
            {
				if(isDisabled)
				{
					DisableTopic(topic);
				}
				else
				{
					EnableTopic(topic);
				}
            }
            else
            {
				if(isDisabled)
				{
					EnableTopic(topic);
				}
				else
				{
					DisableTopic(topic);
				}
            }
        }
    }

    private void SetDelegate(GameObject topic)
    {
		topic.GetComponent<UIToggle>().onChange.Add(new EventDelegate(() =>
		{                          
            var boolToggle = UIToggle.current;

            if (IsDisabled(topic))
            {
                boolToggle.value = false;
            }
            if (selectionLimit > 0)
            {
                int selected = 0;
                foreach (GameObject t in topics)
                {
                    if (t.GetComponent<UIToggle>().value)
                    {
                        selected++;
                    }
                }
                // Counts every topic, including the one just toggled, so going past the limit
                // switches the new toggle back off.
                if (selected > selectionLimit)
                {
                    boolToggle.value = false;
                }
            }
		}));
    }

    public void DisableTopic(GameObject topic)
    {
        topic.GetComponent<UISprite>().color = Color.gray;
    }

    public void EnableTopic(GameObject topic)
    {
        topic.GetComponent<UISprite>().color = Color.white;
    }
    
    public static bool IsDisabled(GameObject topic)
    {
        if (topic.GetComponent<UISprite>().color == Color.gray)
        {
            return true;
        }
        return false;
    }
}
