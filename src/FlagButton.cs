/*
 * Shows the sprite named by its id and, on click, hands its address to the GameLoader found on the
 * "WebLoader" object.
 */
using UnityEngine;

public class FlagButton : MonoBehaviour{

    private GameObject gameLoader;
    private string myId;
    private string address;
    private bool inUse;

	void Start () 
    {
        gameLoader = GameObject.Find("WebLoader");
	}
	
	void Update () 
    {
        gameObject.GetComponent<UISprite>().spriteName = myId;

        gameObject.SetActive(inUse);
	}

    void OnClick()
    {
        gameLoader.GetComponent<GameLoader>().setURL(address);
    }

    public void initialize(string iMyID, string iAddress, string iInUse)
    {
        myId = iMyID;
        address = iAddress;
        // "yes" shows the flag, "no" destroys it, and any other value leaves inUse as it was,
        // false at first, so Update then hides the object.
        switch (iInUse)
        {
            case "yes":
                inUse = true;
                break;
            case "no":
                inUse = false;
                Destroy(gameObject);
                break;
        }
    }

}
