/*
 * On start, wipes saved unlock data once the stored serial expiry has passed.
 */
using UnityEngine;

public class SplashScreenWindow : MonoBehaviour 
{
	void Start ()
	{
        SerialKey.ValidateAtStartup();
    }
	
	void Update () 
	{

	}
}
