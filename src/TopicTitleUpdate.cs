using UnityEngine;

public class TopicTitleUpdate : MonoBehaviour {

    public GameObject questionDatabase;
	
	// Update is called once per frame
	void Update () 
    {

        // Refreshed every frame so the title follows the current topic.
        gameObject.GetComponent<UILabel>().text = questionDatabase.GetComponent<QuestionDatabase>().currentTopic();
		
	}
}
