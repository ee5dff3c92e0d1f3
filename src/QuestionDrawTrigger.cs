/*
 * Controls one topic ball on the wheel. Initialize, run by QuestionDrawAnimation for each shown
 * ball, finds the database and window manager by name, resets size and effects, and marks the ball
 * picked when its ballID equals the current topic index. A trigger hit flashes the glow for 25
 * frames and, if this is the picked ball and the wheel has slowed enough, stops the wheel. Once
 * the wheel is stopped, the balls move toward a target; the picked one grows, sparkles and opens
 * window 7 after questionDelay seconds.
 */
using UnityEngine;

public class QuestionDrawTrigger : MonoBehaviour {

    public GameObject glowEffect;
    public GameObject sparkleEffect;
    public QuestionDrawAnimation center;
    public int ballID;
    [Range (0.0f, 1.0f)]
    public float volume = 1.0f;
    [Range (0.0f, 2.0f)]
    public float pitch = 1.0f;
    public AudioClip soundEffect;
    public AudioClip sparkleSound;

    private GameObject questionDatabase;
    private GameObject windowManager;

    private float speed = 1.0f;
    private int flashTimer;
    private bool picked;
    private bool grow;
    private Vector3 growSpeed = new Vector3(0.1f, 0.1f, 0.1f);
    private Vector3 originalSize = new Vector3(0.25f, 0.25f, 0.25f);

    private float showQuestionTime;
    private float questionDelay = 3f;
    private bool playedSound = false;

	// Use this for initialization
	void Start () 
    {
        glowEffect.SetActive(false);
        sparkleEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {

        if (flashTimer == 25)
        {
            glowEffect.SetActive(false);
        }

        flashTimer++;

        if (!center.GetAnimationStatus())
        {
            // grow is set only by GrowBig, so this branch runs for the picked ball once it has
            // been hit.
            if (grow)
            {
                GetComponent<Rigidbody>().Sleep();
                // Growing by 0.1 per frame from 0.25 reaches 0.75 after five frames.
                if (gameObject.transform.localScale.x < 0.75f)
                {
                    gameObject.transform.localScale += growSpeed;
                }
                
                MoveTowardCenter();

                // MoveTowards lands exactly on the target, so x becomes 0 when the ball arrives in
                // the middle.
                if (transform.position.x == 0)
                {
                    sparkleEffect.SetActive(true);
                    if (!playedSound)
                    {
                        NGUITools.PlaySound(sparkleSound, volume, pitch);
                        playedSound = true;
                    }

                }

                // This repeats every frame after the delay while the ball stays active.
                if (Time.time > showQuestionTime)
                {

                    windowManager.GetComponent<WindowManager>().changeWindow(7);
                }


            }
            else
            {
                GetComponent<Rigidbody>().Sleep();
                
                MoveTowardCenter();
            }
            
        }

        // Unpicked balls are hidden once they reach the origin.
        if (gameObject.transform.position.x == 0 && gameObject.transform.position.y == 0 && !picked)
        {
            gameObject.SetActive(false);
        }

        //Makes sure when circle rotates, balls do not turn with them
        Vector3 rotSpeed = center.GetRotationSpeed();
        rotSpeed *= -1;
        gameObject.transform.Rotate(rotSpeed);

    }

    void OnTriggerEnter(Collider collision) 
    {
        
        GetHit();

    }

    public void Initialize() 
    {

        questionDatabase = GameObject.Find("QuestionDatabase");
        windowManager = GameObject.Find("WindowManager");

        grow = false;
        playedSound = false;
        glowEffect.SetActive(false);
        sparkleEffect.SetActive(false);
        gameObject.transform.localScale = originalSize;

        int currentTopic = questionDatabase.GetComponent<QuestionDatabase>().getCurrentTopicInt();

        if (ballID == currentTopic) 
        {

            picked = true;
        }

        else 
        {
            Debug.Log("ball id: " + ballID + " current topic: " + currentTopic);
            picked = false;
        }

    }

    public int GetBallID() 
    {
        return ballID;
    }

    void GetHit() 
    {

        NGUITools.PlaySound(soundEffect, volume, pitch);

        glowEffect.SetActive(true);
        flashTimer = 0;

        // ReadyToPick is true only once the wheel speed has fallen to minRotationSpeed, so earlier
        // hits only flash.
        if (picked && center.ReadyToPick())
        {
            GrowBig();


            
            
        }

    }

    void GrowBig() 
    {
        grow = true;
        center.StopAnimation();
        showQuestionTime = Time.time + questionDelay;
    }

    void MoveTowardCenter() 
    {

        // Moves at speed units per second: the picked ball heads in front of the wheel at z -0.5,
        // the others to the wheel's centre.
        float step = speed * Time.deltaTime;
        if (picked) 
        {
            Vector3 questionPos = new Vector3(0, 0, -0.5f);
            transform.position = Vector3.MoveTowards(transform.position, questionPos, step);
        }
        else 
        {
            transform.position = Vector3.MoveTowards(transform.position, center.transform.position, step);
        }

    }
}
