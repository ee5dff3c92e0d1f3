/*
 * Plays a frame-counted draw animation: it cycles the big-ball sprites, settles on the current
 * topic's ball and then opens window 7.
 */
using UnityEngine;

public class PickRandomQuestionButton : MonoBehaviour {


    public GameObject windowManager;
    public GameObject questionDatabase;

    public GameObject sparks1;
    public GameObject ballGlow;


    private int counter;
    private int bigBallNmb;
    private int totalLoops;

    private bool animationOn;
    private bool reActivate = true;

    void Update()
    {
        counter++;

        // The first Update after start, or after a finished run, restarts the animation and its
        // effects.
        if (reActivate)
        {
            Activate();
            reActivate = false;
        }
        

        if (animationOn)
        {
            
            // Every tenth frame the sprite steps through "bigball0" to "bigball5" and wraps.
            if (counter == 10)
            {
                bigBallNmb++;
                if (bigBallNmb == 6)
                {
                    bigBallNmb = 0;
                }
                counter = 0;

                gameObject.GetComponent<UISprite>().spriteName = "bigball" + bigBallNmb;
            
            }

            totalLoops++;
            // At frame 200 the sprite shows the current topic's ball, topic 2 giving "bigball3";
            // setting counter to 10 after this frame's check makes it 11 next frame, so the
            // cycling stops and that sprite stays.
            if (totalLoops == 200)
            {
                int lastBallNmb = questionDatabase.GetComponent<QuestionDatabase>().getCurrentTopicInt();
                lastBallNmb += 1;
                counter = 10;
                gameObject.GetComponent<UISprite>().spriteName = "bigball" + lastBallNmb;
            }

            if (totalLoops == 250)
            {
                animationOn = false;
                counter = 0;
                totalLoops = 0;
                sparks1.SetActive(false);
                ballGlow.SetActive(false);
                Debug.Log(questionDatabase.GetComponent<QuestionDatabase>().getCurrentQuestionID());
                reActivate = true;
                windowManager.GetComponent<WindowManager>().changeWindow(7);               
            }
        
        }
    }

    private void Activate()
    {
        animationOn = true;
        counter = 0;
        totalLoops = 0;
        sparks1.SetActive(true);
        ballGlow.SetActive(true);
    }
}
