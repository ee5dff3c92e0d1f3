/*
 * Fills the fixed UI labels and the topic labels with text in the chosen language. setTranslation
 * stores the arrays and applies them; translate can be called again later to apply them again.
 */
using UnityEngine;

public class Translator : MonoBehaviour
{
    public GameObject gameSettings;
    public GameObject questionAmount;
    public GameObject players;
    public GameObject nextQuestion;
    public GameObject topics;
    public GameObject begin;
    public GameObject info;
    public GameObject infoAboutGameTitle;
    public GameObject infoText;
    public GameObject gameSettingsHelpLabel;

    public GameObject[] topicLabels;

    string[] translation;
    string[] topicsTrans;

    void Start()
    {
        
    }

    void Update()
    {

    }

    /// <summary>
    /// elements needs at least ten entries, mapped in order to the ten labels; topicLabels needs at
    /// least as many entries as topics.
    /// </summary>
    public void setTranslation(string[] elements, string[] topics)
    {
        translation = elements;
        topicsTrans = topics;
        translate();
    }

    public void translate()
    {
        gameSettings.GetComponent<UILabel>().text = translation[0];
        questionAmount.GetComponent<UILabel>().text = translation[1];
        players.GetComponent<UILabel>().text = translation[2];
        nextQuestion.GetComponent<UILabel>().text = translation[3];
        topics.GetComponent<UILabel>().text = translation[4];
        begin.GetComponent<UILabel>().text = translation[5];
        info.GetComponent<UILabel>().text = translation[6];        
        infoAboutGameTitle.GetComponent<UILabel>().text = translation[7];
        infoText.GetComponent<UILabel>().text = translation[8];
		gameSettingsHelpLabel.GetComponent<UILabel>().text = translation[9];
		
        // The loop runs over topicsTrans, so any topic labels beyond its length keep their old
        // text.
        for (int i = topicsTrans.Length, ii = 0; ii < i; ii++)
        {
            topicLabels[ii].GetComponent<UILabel>().text = topicsTrans[ii];
        }
    }
}
