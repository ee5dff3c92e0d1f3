/*
 * On enable, hides all three player images, then shows and animates only the one matching
 * GlobalVars.players, which GeneratorButton sets from the checked type toggle.
 */
using UnityEngine;

public class GameOverScreen : MonoBehaviour {

    public GameObject youngs;
    public GameObject youngNAdult;
    public GameObject adults;

	
    void OnEnable()
    {
        // Calling OnDisable first keeps an image from an earlier round from staying visible.
        OnDisable();
        if (GlobalVars.players == Players.Adults)
        {
            adults.SetActive(true);
            adults.GetComponent<PlayerButtonAnimation>().playAnimation();
        }
        else if (GlobalVars.players == Players.YoungNAdult)
        {
            youngNAdult.SetActive(true);
            youngNAdult.GetComponent<PlayerButtonAnimation>().playAnimation();
        }
        else if (GlobalVars.players == Players.Youngs)
        {
            youngs.SetActive(true);
            youngs.GetComponent<PlayerButtonAnimation>().playAnimation();
        }

    }

    void OnDisable()
    {
        youngs.SetActive(false);
        youngNAdult.SetActive(false);
        adults.SetActive(false);
    }

}
