/*
 * Checks each frame whether at least one topic toggle and one type toggle are on, dimming the
 * button and showing the help label until both are. On click it reads the type, the question
 * amount from QuestionController and the indexes of checked topics. It then asks QuestionDatabase
 * for a fixed or endless set and opens window 6 or 7. The topics list it builds is kept and reused
 * by AnimationTriggerInitialize, which NewQuestionButton also calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GeneratorButton : MonoBehaviour {

    public GameObject questionDatabase;
    public GameObject[] typeRadioButton;
    public GameObject questionController;
    public GameObject[] topicObject;
    public GameObject windowManager;
    public GameObject helpLabel;
    public GameObject animationTrigger;

    /// <summary>
    /// Indexes of checked topic toggles in ascending order, rebuilt on each accepted click.
    /// </summary>
    private List<int> topics = new List<int>();
    private Question.Type type;
    private int amount;
    private bool areWeReady;

	void Update () 
    {

        bool topicReady = false;
        bool typeReady = false;

        int topicLength = topicObject.Length;
        int typeLength = typeRadioButton.Length;

        for (int i = 0; i < topicLength; i++)
        {
            if (topicObject[i].GetComponent<UIToggle>().value == true)
            {
                topicReady = true;
            }
        }

        for (int i = 0; i < typeLength; i++)
        {
            GameObject tempObject = typeRadioButton[i];
            if (tempObject.GetComponent<UIToggle>().value == true)
            {
                typeReady = true;
                // The player kind is taken from the toggle object's name here, while OnClick picks
                // the question type from the toggle's position in the array.
                if (tempObject.name == "Adults")
                {
                    GlobalVars.players = Players.Adults;
                }
                else if (tempObject.name == "YoungNAdult")
                {
                    GlobalVars.players = Players.YoungNAdult;
                }
                else if (tempObject.name == "Youngs")
                {
                    GlobalVars.players = Players.Youngs;
                }
                else { Debug.LogError("Object name unknown"); }
            }
        }

        if (topicReady && typeReady) 
        {
            gameObject.GetComponent<UISprite>().alpha = 1.0f;
            helpLabel.SetActive(false);
            // areWeReady is only refreshed here, so a click is judged by the toggle state seen in
            // the last Update.
            areWeReady = true;

        }
       else 
        {
            gameObject.GetComponent<UISprite>().alpha = 0.5f;
            helpLabel.SetActive(true);
            areWeReady = false;
        }

	}

    void OnClick()
    {

        if (areWeReady)
        {

            Debug.Log("Generator Button Clicked");

            //Adds Question Type From Radio Button
            int typeLength = typeRadioButton.Length;
            int typeInt = 0;

            topics.Clear();
            Debug.Log("Topics array cleared");


            // If several type toggles are on, the last one in the array wins; with none on, index
            // 0 is used.
            for (int i = 0; i < typeLength; i++)
            {
                if (typeRadioButton[i].GetComponent<UIToggle>().value == true)
                {
                    typeInt = i;
                }
            }

            // Index 0 is Young, 1 Mixed and 2 Adult; any other index leaves the type from the
            // previous click.
            switch (typeInt)
            {
                case 0:
                    type = Question.Type.Young;
                    break;

                case 1:
                    type = Question.Type.Mixed;
                    break;
                case 2:
                    type = Question.Type.Adult;
                    break;
            }
            Debug.Log("Type read");

            //Adds question amount from Question Controller.

            amount = questionController.GetComponent<QuestionController>().getQuestionAmount();
            Debug.Log("Question amount picked");

            //Add Topics from Radio buttons
            int topicLength = topicObject.Length;

            for (int i = 0; i < topicLength; i++)
            {
                if (topicObject[i].GetComponent<UIToggle>().value == true)
                {
                    topics.Add(i);
                }
            }

            Debug.Log("Topics picked");

            // Amounts under 16 draw a fixed list and run the draw animation in window 6; 16 or
            // more go straight to window 7 with an endless set.
            if (amount < 16) 
            {
                questionDatabase.GetComponent<QuestionDatabase>().randomQuestions(type, amount, topics);

                windowManager.GetComponent<WindowManager>().changeWindow(6);

                AnimationTriggerInitialize();


            }
            else 
            {
                questionDatabase.GetComponent<QuestionDatabase>().infinityQuestion(type, amount, topics);
                windowManager.GetComponent<WindowManager>().changeWindow(7);
                
            }

        }
        else { }



    }

    public void AnimationTriggerInitialize()
    {

        // Passes the same list instance, so the animation sees whatever topics the last click
        // stored.
        animationTrigger.GetComponent<QuestionDrawAnimation>().Initialize(topics);
        
    }
}
