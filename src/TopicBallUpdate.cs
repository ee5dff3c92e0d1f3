/*
 * Each frame sets the sprite to the ball for the database's current topic index, topic 0 showing
 * "ball1" up to topic 8 showing "ball9".
 */
using UnityEngine;


public class TopicBallUpdate : MonoBehaviour {

    public GameObject questionDatabase;

	void Start ()
    {
	}
	
	void Update ()
    {
        // Queried every frame, so the sprite follows topic changes without any call from the
        // database.
        int currentTopic = questionDatabase.GetComponent<QuestionDatabase>().getCurrentTopicInt();

        // Indexes outside 0 to 8 match no case and leave the sprite from the previous frame.
        switch (currentTopic)
        {
            case 0:
                gameObject.GetComponent<UISprite>().spriteName = "ball1";
                break;

            case 1:
                gameObject.GetComponent<UISprite>().spriteName = "ball2";
                break;

            case 2:
                gameObject.GetComponent<UISprite>().spriteName = "ball3";
                break;

            case 3:
                gameObject.GetComponent<UISprite>().spriteName = "ball4";
                break;

            case 4:
                gameObject.GetComponent<UISprite>().spriteName = "ball5";
                break;

            case 5:
                gameObject.GetComponent<UISprite>().spriteName = "ball6";

                break;

            case 6:
                gameObject.GetComponent<UISprite>().spriteName = "ball7";
                break;

            case 7:
                gameObject.GetComponent<UISprite>().spriteName = "ball8";
                break;

            case 8:
                gameObject.GetComponent<UISprite>().spriteName = "ball9";
                break;
        }


	}

}
