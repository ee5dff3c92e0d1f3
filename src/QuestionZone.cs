/*
 * Refreshes the question screen each frame from QuestionDatabase: the question text, which
 * pictures to show for its type, the "n/max" counter, the back and forward arrows, and the ball or
 * cross marker.
 */
using UnityEngine;

public class QuestionZone : MonoBehaviour {

    public GameObject database;       //Link Database
    public GameObject youngPic;       //Images where the question is attached 
    public GameObject adultPic;
    public GameObject youngGame;
    public GameObject adultGame;
    public GameObject lastArrow;
    public GameObject nextArrow;
    public GameObject currentQuestionNumber;
    public GameObject ball;
    public GameObject cross;
    private int questionID;


    void Update() 
    {
        //Updating question text, and question ID.

        gameObject.GetComponent<UILabel>().text = database.GetComponent<QuestionDatabase>().currentQuestion();
        Question.Type type = database.GetComponent<QuestionDatabase>().getCurrentPlayer();
        Question.Type qType = database.GetComponent<QuestionDatabase>().getQuestionType();

        if (qType == Question.Type.Young)
        {
            youngGame.SetActive(true);
            adultGame.SetActive(false);
            youngPic.SetActive(false);
            adultPic.SetActive(false);
        }
        else if (qType == Question.Type.Adult)
        {
            youngGame.SetActive(false);
            adultGame.SetActive(true);
            youngPic.SetActive(false);
            adultPic.SetActive(false);
        }
        else if (qType == Question.Type.Mixed)
        {
            // Mixed questions show a picture chosen by the current player; any other player value
            // leaves the pictures as they were.
            if(type == Question.Type.Young)
            {
                youngGame.SetActive(false);
                adultGame.SetActive(false);
                youngPic.SetActive(true);
                adultPic.SetActive(false);
            }
            else if(type == Question.Type.Adult)
            {
                youngGame.SetActive(false);
                adultGame.SetActive(false);
                youngPic.SetActive(false);
                adultPic.SetActive(true);
            }
        }

        questionID = database.GetComponent<QuestionDatabase>().getCurrentQuestionID();
        // questionID is zero-based, so the first question reads "1/max".
        int questionNumber = questionID + 1;
        int maxQuestions = database.GetComponent<QuestionDatabase>().getMaxQuestionNumber();
        currentQuestionNumber.GetComponent<UILabel>().text = "" + questionNumber + "/" + maxQuestions ;

        if (questionID == 0)
        {
            // There is nothing before the first question, so the back arrow is hidden there.
            lastArrow.SetActive(false);
        }
        else {lastArrow.SetActive(true);}
        
        int howMany = database.GetComponent<QuestionDatabase>().getHowManyTimeRolled();

        // The forward arrow hides when howMany is 0 or equals questionID and shows when howMany is
        // above questionID; below it, the arrow keeps its last state.
        if (howMany == 0 || howMany == questionID)
        {
            nextArrow.SetActive(false);
        }
        if (howMany > 0 && howMany > questionID)
        {
            nextArrow.SetActive(true);
        }

        if (howMany == 0) 
        {
            ball.SetActive(true);
            cross.SetActive(false);
        }

        // With maxQuestions 5 the cross replaces the ball once howMany reaches 4; from 1 to 3 both
        // keep their last state.
        if (maxQuestions == (howMany + 1))
        {
            ball.SetActive(false);
            cross.SetActive(true);
        }
        
    }
}
