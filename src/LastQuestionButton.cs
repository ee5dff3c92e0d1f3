/*
 * On click, tells the QuestionDatabase to go back to the previous question.
 */
using UnityEngine;

public class LastQuestionButton : MonoBehaviour
{
    public GameObject QuestionDatabase;

    void OnClick()
    {
        QuestionDatabase dtb = this.QuestionDatabase.GetComponent<QuestionDatabase>();
        dtb.lastQuestion();
    }
}
