/*
 * Drives the spinning wheel of topic balls: Initialize shows only the balls for the chosen topics,
 * spaces them evenly on a circle and starts spinning. Update turns the wheel by rotationSpeed each
 * frame and, once slowingStart seconds have passed, slows it to minRotationSpeed.
 * QuestionDrawTrigger balls read ReadyToPick, the animation status and the speed, and call
 * StopAnimation when the picked ball is hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestionDrawAnimation : MonoBehaviour {
   
    public GameObject[] balls;
    public float radius;

    private float degreeAdd;
    private float currentDegree;
    private bool animationOn = true;

    public Vector3 rotationSpeed = new Vector3(0, 0, 0);

    public float startTime;
    public float slowingStart = 1f;
    public float slowScale = 3f;
    public float maxRotationSpeed = 5f;
    public float minRotationSpeed = 4f;


    void Start()
    {
        
    }

    void Update() 
    {
        if (animationOn) 
        {
            gameObject.transform.Rotate(rotationSpeed);
        }

        if(startTime + slowingStart < Time.time && rotationSpeed.z > minRotationSpeed)
        {
            // With the defaults, the speed drops from 5 to 4 at 3 per second, taking about a third
            // of a second after the first second.
            rotationSpeed.z -= Time.deltaTime * slowScale;

        }

    }

    public void Initialize(List<int> topics) 
    {

        int topicsAmount = 0;
        foreach (var ball in balls) 
        {

            ball.SetActive(false);

            for (int i = 0; i < topics.Count; i++) 
            {
                int iBallID = ball.GetComponent<QuestionDrawTrigger>().GetBallID();

                // A ball with ID 0 is shown only when topic 0 is the first chosen topic, which is
                // where it sits in the ascending list GeneratorButton builds.
                if (iBallID == 0) 
                {
                    if (topics[0] == 0) 
                    {
                        ball.SetActive(true);
                    }
                }
                else if (iBallID == topics[i]) 
                {
                    ball.SetActive(true);
                    
                }
            }

            if (ball.activeSelf) 
            {

                topicsAmount++;
            
            }



        }

        // Three active balls are placed 120 degrees apart, at 0, 120 and 240.
        degreeAdd = 360f / topicsAmount;
        currentDegree = 0;
        rotationSpeed = new Vector3(0, 0, maxRotationSpeed);
        startTime = Time.time;

        foreach(var ball in balls)
        {

            if(ball.activeSelf){

            float xPos = 0f;
            float yPos = 0f;
            float inRad = 0f;
            inRad = currentDegree * Mathf.PI / 180;
            // Degrees become radians for Cos and Sin; the position is set in world space with z at
            // 0.
            xPos = Mathf.Cos(inRad) * radius;
            yPos = Mathf.Sin(inRad) * radius;

            Vector2 newPos = new Vector2(xPos, yPos);

            ball.transform.position = newPos;

            ball.GetComponent<QuestionDrawTrigger>().Initialize();

                currentDegree += degreeAdd;

            }

        }

        StartAnimation();

    }

    public bool ReadyToPick() 
    {
        if (rotationSpeed.z <= minRotationSpeed) 
        {
            return true;
        }
        else 
        {
            return false;
        }
    }

    public void StopAnimation() 
    {

        animationOn = false;
        rotationSpeed = new Vector3(0, 0, 0);


    }

    public bool GetAnimationStatus() 
    {
        return animationOn;
    }

    public Vector3 GetRotationSpeed() 
    {
        return rotationSpeed;
    }

    void StartAnimation() 
    {
        animationOn = true;
    }


}
