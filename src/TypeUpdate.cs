/*
 * Each frame shows exactly one of the youngs, mixed or adults objects to match the database's
 * current question type.
 */
using UnityEngine;

public class TypeUpdate : MonoBehaviour {

    public GameObject questionDatabase;
    public GameObject youngs;
    public GameObject mixed;
    public GameObject adults;

    private Question.Type type;

    void Start() 
    {
    }

    void Update()
    {
        type = questionDatabase.GetComponent<QuestionDatabase>().getQuestionType();

        // Any other type value matches no case, so the three objects keep the states set in an
        // earlier frame.
        switch (type) 
        {

            case Question.Type.Young:
                youngs.SetActive(true);
                mixed.SetActive(false);
                adults.SetActive(false);
                break;

            case Question.Type.Mixed:
                youngs.SetActive(false);
                mixed.SetActive(true);
                adults.SetActive(false);
                break;

            case Question.Type.Adult:
                youngs.SetActive(false);
                mixed.SetActive(false);
                adults.SetActive(true);
                break;

            

        }

    }

}
