/*
 * Turns the slider value into the question count each frame and shows it, or shows the infinity
 * mark when the slider is at its end.
 */
using UnityEngine;

public class QuestionController : MonoBehaviour {

    public float maxQuestions;
    public GameObject label;
    public GameObject slider;
    public GameObject infinityMark;

    public int questionAmount;

    void Update()
    {
        //Updates question amount and question amount text box
        float sliderValue = slider.GetComponent<UISlider>().value;
        float numberRead = maxQuestions * sliderValue;

        // The count is maxQuestions times the slider value, truncated, and at least 1: with
        // maxQuestions 16, 0.5 gives 8 and 0.03 gives 1.
        if (numberRead < 1)
        {
            questionAmount = 1;
        }
        else { questionAmount = (int)numberRead; }

        if (sliderValue == 1f)
        {
            label.SetActive(false);
            infinityMark.SetActive(true);
        }
        else
        {
            label.SetActive(true);
            infinityMark.SetActive(false);

            label.GetComponent<UILabel>().text = questionAmount.ToString();
        }
    }

    public int getQuestionAmount()
    {
        return questionAmount;
    }

}
