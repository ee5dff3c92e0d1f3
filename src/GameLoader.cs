/*
 * Loads a question set from a URL. setURL parses any copy cached in PlayerPrefs under that URL at
 * once, and always starts a WWW download. Update waits for the download, caches its non-empty
 * text, and parses the cached text only if setURL found nothing to parse. wordParser cuts
 * semicolon-separated lists out of the cell elements, hands topics and translations to the
 * Translator, and passes the built Question list to the QuestionDatabase. The loaded flag, shared
 * by setURL and Update, keeps one setURL call from parsing twice.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour {

    public GameObject questionDatabase;
    public GameObject translator;
    public GameObject windowManager;

    private WWW www;
    private string url;
    private bool loaded;

    void Start() 
    {
        loaded = false;
    }

	void Update () 
    {
        if (www != null)
        {
            // The finished download is cached, and the saved copy is parsed when setURL found no
            // cached copy to parse.
            if (www.isDone)
            {
                saveToFile(www.text);
                www = null;
                if (!loaded)
                {
                    loaded = true;
                    wordParser(loadFromFile(url));
                }
            }
        }
	}

    public void setURL(string gameURL) 
    {
        url = gameURL;
        loaded = false;
        string file = PlayerPrefs.GetString(url);

        // An empty string means nothing is cached yet for this URL, so the download result is
        // parsed later in Update.
        if (file != string.Empty) 
        {
            wordParser(file);
            loaded = true;
        }

        // Started even when a cached copy was parsed, so the cache is refreshed for the next call.
        www = new WWW(url);
    }

    void wordParser(string xml) 
    {

        Debug.Log("Got xml: " + xml);

        windowManager.GetComponent<WindowManager>().changeWindow(2);

        var startIndex = xml.IndexOf("<gs:cell row='1' col='1'>");
        var endIndex = xml.IndexOf("</gs:cell>");
        // 25 is the length of the row 1, column 1 opening tag, so startIndex moves past it to the
        // cell text.
        startIndex += 25;
        var count  = endIndex - startIndex;

        char[] charSpilt = {';'};

        string text = xml.Substring(startIndex, count);
        Debug.Log("topics: " + text);

        // Row 1, column 1 holds the topic names; empty entries are dropped, so "A;;B;" gives two
        // topics.
        string[] topics = text.Split(charSpilt, System.StringSplitOptions.RemoveEmptyEntries);

        Debug.Log("topics count: " + topics.Length);

        var tempQuestionList = new System.Collections.Generic.List<Question>();

        var length = topics.Length;

        Debug.Log("Amount of topics: " + length);

        startIndex = xml.IndexOf("<gs:cell row='1' col='2'>");
        endIndex = xml.IndexOf("</gs:cell>", startIndex);
        startIndex += 25;
        count = endIndex - startIndex;
        text = xml.Substring(startIndex, count);
        // Column 2's list keeps empty entries, unlike the topic split.
        string[] translations = text.Split(charSpilt);

        translator.GetComponent<Translator>().setTranslation(translations, topics);
        // Rows 2 and 3 hold questions, one cell per topic column: row 2 becomes Young and row 3
        // Adult, and column j gives topic index j - 1.
        for (int i = 2; i <= 3; i++) {
            for (int j = 1; j <= length; j++)
            {
                string openingTag = "<gs:cell row='" + i + "' col='" + j + "'>";
                startIndex = xml.IndexOf(openingTag);
                // A missing cell is only logged, so that topic gets no questions of that row's
                // type.
                if(startIndex >= 0) {
                    endIndex = xml.IndexOf("</gs:cell>", startIndex);
                    startIndex += openingTag.Length;
                    count = endIndex - startIndex;
                    text = xml.Substring(startIndex, count);
                    string[] array = text.Split(charSpilt, System.StringSplitOptions.RemoveEmptyEntries);
                    int questionCount = array.Length;

                    Debug.Log("adding " + questionCount + " questions");
                    for (int k = 0; k < questionCount; k++)
                    {
                        var newQuestion = new Question();            //Cretaes a new temporary Question which can be added as list
                        newQuestion.topic = j - 1;
                        newQuestion.question = array[k];
                        if(i == 2) {
                            newQuestion.type = Question.Type.Young;
                        }
                        else if(i == 3) {
                            newQuestion.type = Question.Type.Adult;
                        }
                        tempQuestionList.Add(newQuestion);
                    }
                }
                else {
                    Debug.Log(" row " + i + ",col" + j + " not in " + xml);
                }


            }
        }

        questionDatabase.GetComponent<QuestionDatabase>().receiveQuestionData(tempQuestionList);

        Debug.Log("questions sent to db. count: " + tempQuestionList.Count);

        windowManager.GetComponent<WindowManager>().changeWindow(2);
    }

    string loadFromFile(string fileAddress) 
    {
        return PlayerPrefs.GetString(fileAddress);
    }

    void saveToFile(string xml) 
    {
        if (xml != string.Empty) 
        {
            PlayerPrefs.SetString(url, xml);
            PlayerPrefs.Save();
        }
    }
}
