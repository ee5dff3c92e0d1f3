using UnityEngine;

public class NextQuestionButton : MonoBehaviour
{
    public GameObject QuestionDatabase;

    void OnClick()
    {
        QuestionDatabase dtb = (QuestionDatabase)this.QuestionDatabase.GetComponent(typeof(QuestionDatabase));
        // Advances to the next question in the database.
        dtb.nextQuestion();
    }
}
