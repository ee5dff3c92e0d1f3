/*
 * On click, sets the target active when action is true, inactive otherwise.
 */
using UnityEngine;

public class EnableDisableObjectButton : MonoBehaviour {

    public GameObject target;
    public bool action;

    void OnClick()
    {
        target.SetActive(action);
    }

}
