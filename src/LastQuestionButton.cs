using UnityEngine;

public class LastQuestionButton : MonoBehaviour
{
    public GameObject QuestionDatabase;

    void OnClick()
    {
        // Steps back to the previous question in the database.
        QuestionDatabase dtb = (QuestionDatabase)this.QuestionDatabase.GetComponent(typeof(QuestionDatabase));
        dtb.lastQuestion();
    }
}
