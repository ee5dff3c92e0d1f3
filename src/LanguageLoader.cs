/*
 * Loads a small language table from a published spreadsheet feed and caches it in PlayerPrefs
 * under the feed URL. Start parses the cached copy at once, if there is one, and begins a
 * download. Update polls the download, caches the new text and parses again. Each parse fills a 3
 * by 3 table, sets up the three flag buttons on the first parse only, and switches the window
 * manager to window 1.
 */
using UnityEngine;

public class LanguageLoader : MonoBehaviour
{
    public GameObject windowManager;

    public GameObject[] flags;

    string languageURL = "https://spreadsheets.google.com/feeds/cells/YOUR_SPREADSHEET_ID/1/public/values";

    WWW www = null;

    /// <summary>
    /// Indexed [column-1, row-1]; only the first three rows and columns are ever filled.
    /// </summary>
    string[,] languageInfo = new string[10, 3];

    bool loaded = false;
    bool flagLoaded = false;


    // Use this for initialization
    void Start()
    {
        loaded = false;
        flagLoaded = false;

        string xml = PlayerPrefs.GetString(languageURL);
        if(xml != string.Empty)
        {
            languageParser(xml);
            loaded = true;
        }

        www = new WWW(languageURL);
    }

    // Update is called once per frame
    void Update()
    {
        if (www != null && www.isDone)
        {
            saveToFile(www.text);
            languageParser(loadFromFile(languageURL));
            www = null;
        }
    }

    void languageParser(string xml)
    {
        for (int j = 1; j < 4; j++)
        {
            for (int i = 1; i < 4; i++)
            {
                int start = xml.IndexOf("<gs:cell row='" + i + "' col='" + j + "'>");
                string substring = "";

                if (start >= 0)
                {
                    int end = xml.IndexOf("</gs:cell>", start);

                    // Skips the opening tag, which is 25 characters long when row and column are
                    // single digits, e.g. <gs:cell row='1' col='2'>.
                    start += 25;

                    int size = end - start;

                    substring = xml.Substring(start, size);
                }
                languageInfo[j - 1, i - 1] = substring;
            }
        }
        // Flags are set up only once, so a later parse after the download refreshes languageInfo
        // but not the buttons.
        if (!flagLoaded)
        {
            for (int i = 0; i < 3; i++)
            {
                string country = languageInfo[i, 0];
                string address = languageInfo[i, 1];
                string inUse = languageInfo[i, 2];
                flags[i].GetComponent<FlagButton>().initialize(country, address, inUse);
            }

        flagLoaded = true;
        }
        windowManager.GetComponent<WindowManager>().changeWindow(1);
    }

    string loadFromFile(string fileAddress)
    {
        return PlayerPrefs.GetString(fileAddress);
    }

    void saveToFile(string xml)
    {
        if (xml != string.Empty)
        {
            PlayerPrefs.SetString(languageURL, xml);
            PlayerPrefs.Save();
        }
        Debug.Log("Saved!");
    }
}
