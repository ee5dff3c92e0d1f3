/*
 * On click, tells the QuestionDatabase to move to the next question.
 */
using UnityEngine;

public class NextQuestionButton : MonoBehaviour
{
    public GameObject QuestionDatabase;

    void OnClick()
    {
        QuestionDatabase dtb = this.QuestionDatabase.GetComponent<QuestionDatabase>();
        dtb.nextQuestion();
    }
}
