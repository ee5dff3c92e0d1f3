/*
 * On click, rolls the next question, opens window 6 and restarts the draw animation with the
 * topics from the generator's last click.
 */
using UnityEngine;

public class NewQuestionButton : MonoBehaviour
{
    public GameObject QuestionDatabase;
    public GameObject windowManager;
    public GameObject generatorButton;

    void OnClick()
    {
        QuestionDatabase dtb = this.QuestionDatabase.GetComponent<QuestionDatabase>();
        dtb.rollNextQuestion();
        windowManager.GetComponent<WindowManager>().changeWindow(6);
        generatorButton.GetComponent<GeneratorButton>().AnimationTriggerInitialize();
    }
}
