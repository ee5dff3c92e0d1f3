/*
 * Plays a one-shot sprite sequence, started by a click or by playAnimation: every modulus frames
 * it shows animationName plus the next cell number, plays the sound on soundCell, and returns to
 * idleName after the last cell.
 */
using UnityEngine;

public class PlayerButtonAnimation : MonoBehaviour {

    public string animationName;
    public string idleName;
    public int cellAmount;
    public int modulus;
    public int soundCell;
    [Range (0.0f, 1.0f)]
    public float volume = 1.0f;
    [Range (0.0f, 2.0f)]
    public float pitch = 1.0f;
    public AudioClip soundEffect;

    private bool animationOn;
    private int currentCell;
    private int frameCount;
    private bool queueAnimationStart;
	// Use this for initialization
	void Start () 
    {
        currentCell = 0;
        // Copying queueAnimationStart keeps a playAnimation call made before Start, such as right
        // after activation, from being reset.
        animationOn = queueAnimationStart;
        frameCount = 0;
	}
	
	// Update is called once per frame
	void Update () 
    {
        frameCount++;

        if (!animationOn)
        {
            gameObject.GetComponent<UISprite>().spriteName = idleName;
        }

        // modulus must be above zero as it divides frameCount; with cellAmount 4 and modulus 3,
        // cells 0 to 3 show on every third frame.
        if (animationOn && frameCount % modulus == 0)
        {
            if (currentCell < cellAmount)
            {
                gameObject.GetComponent<UISprite>().spriteName = animationName + currentCell.ToString();
                if (currentCell == soundCell)
                {
                    NGUITools.PlaySound(soundEffect, volume, pitch);
                }
                currentCell++;
            }
            if (currentCell == cellAmount)
            {
                currentCell = 0;
                animationOn = false;
            }
        }
	
	}

    void OnDisable()
    {
        currentCell = 0;
        animationOn = false;
    }

    void OnClick()
    {
        animationOn = true;
    }

    public void playAnimation()
    {
        animationOn = true;
        queueAnimationStart = true;
        currentCell = 0;
    }
}
