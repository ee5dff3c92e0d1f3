/*
 * Shows one screen of the app at a time by toggling eleven scene objects, each tied to a window ID
 * from 0 to 10. Start shows the splash screen, and Update counts frames, switching once to
 * language selection after more than 500 have passed. Update also maps the Escape key to quitting
 * or to a parent window, chosen by currentWindowID, which changeWindow records on every call.
 * Since changeWindow is public, other scripts can call it to move between screens.
 */
using UnityEngine;

public class WindowManager : MonoBehaviour {

    /// <summary>
    /// Each must reference an object: changeWindow calls SetActive on all eleven for any ID from 0
    /// to 10, so a missing reference throws on the first call.
    /// </summary>
    public GameObject SplashScreen;
    public GameObject LanguageSelection;
    public GameObject MainMenu;
    public GameObject Info;
    public GameObject QuestionSettings;
    public GameObject Market;
    public GameObject QuestionDrawWindow;
    public GameObject QuestionViewer;
    public GameObject GameOver;
    public GameObject EnterSerialKeyWindow;
    public GameObject CategoryUnlockWindow;

    /// <summary>
    /// Last ID passed to changeWindow, stored even when nothing is shown; Update's Escape handling
    /// reads it.
    /// </summary>
    private int currentWindowID;
    /// <summary>
    /// Makes the automatic move from splash to language selection happen only once.
    /// </summary>
    private bool splashShown;
    /// <summary>
    /// Counts Update calls, so it measures frames, not seconds; at 60 frames per second, 500 frames
    /// is about 8.3 seconds.
    /// </summary>
    private int timer;

	void Start () {
        // Keeps the device screen from dimming or sleeping while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        timer = 0;
        splashShown = false;
        // Shows only the splash screen; timer is zeroed first, so the language-selection gate in
        // changeWindow starts closed.
        changeWindow(0);
	}
	
	/// <summary>
	/// Escape is handled before the timer advances, so a press on the frame the splash ends still
	/// sees window 0 and quits.
	/// </summary>
	void Update () 
    {
        //buttons for android
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Splash and language selection quit; info and question settings go back to the main
            // menu; market, draw window, viewer and game over go back to question settings; IDs 9
            // and 10 match no case and do nothing.
            switch(currentWindowID)
            {
                case 0:
                    // Application.Quit has no effect in the editor, so this only ends a built
                    // player.
                    Application.Quit();
                break;
                //language selection
                case 1:
                    Application.Quit();
                break;
                //mainmenu
                case 2:
                    // Goes back to language selection, which changeWindow shows only once timer is
                    // past 500.
                    changeWindow(1);
                break;
                //infoscreen
                case 3:
                    changeWindow(2);
                break;
                //question settings
                case 4:
                    changeWindow(2);
                break;
                //market
                case 5:
                    changeWindow(4);
                break;
                //draw window
                case 6:
                    changeWindow(4);
                break;
                //questionViewer
                case 7:
                    changeWindow(4);
                break;
                //gameOver
                case 8:
                    changeWindow(4);
                break;
            }
        }
        // Keeps counting after the splash, so the timer>500 gate in changeWindow stays open from
        // then on.
        timer++;
        //splashtimer when 500 ticks have passed the language selection should be shown
        if(timer>500 && !splashShown)
        {
            // On the frame timer reaches 501, the gate in changeWindow(1) is already open;
            // splashShown then prevents repeat calls.
            changeWindow(1);
            splashShown = true;
        }
	}

    /// <summary>
    /// Stores windowID, then for IDs 0 to 10 activates the matching object and deactivates the
    /// other ten; for example, changeWindow(5) leaves only Market active. Any other ID falls to
    /// default and changes nothing.
    /// </summary>
    public void changeWindow(int windowID)
    {
        currentWindowID = windowID;
        switch (windowID)
        {
            case 0:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(true);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 1:
                // While timer is 500 or less, nothing is shown, yet currentWindowID is already 1,
                // so Escape then quits as it does for language selection.
                if(timer>500)
                {
                    EnterSerialKeyWindow.SetActive(false);
                    SplashScreen.SetActive(false);
                    LanguageSelection.SetActive(true);
                    MainMenu.SetActive(false);
                    Info.SetActive(false);
                    QuestionSettings.SetActive(false);
                    Market.SetActive(false);
                    QuestionDrawWindow.SetActive(false);
                    QuestionViewer.SetActive(false);
                    GameOver.SetActive(false);
                    CategoryUnlockWindow.SetActive(false);
                }
                break;
            case 2:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(true);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 3:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(true);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 4:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(true);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 5:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(true);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 6:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(true);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 7:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(true);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 8:
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(true);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 9:
                // No Escape path leads to ID 9; only a direct call to changeWindow shows this
                // window.
                EnterSerialKeyWindow.SetActive(true);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                CategoryUnlockWindow.SetActive(false);
                break;
            case 10:
                // Unlike the other cases, the target is activated before the rest are deactivated,
                // so its OnEnable runs ahead of their OnDisable.
                CategoryUnlockWindow.SetActive(true);
                EnterSerialKeyWindow.SetActive(false);
                SplashScreen.SetActive(false);
                LanguageSelection.SetActive(false);
                MainMenu.SetActive(false);
                Info.SetActive(false);
                QuestionSettings.SetActive(false);
                Market.SetActive(false);
                QuestionDrawWindow.SetActive(false);
                QuestionViewer.SetActive(false);
                GameOver.SetActive(false);
                break;
            default:
                break;
        }
    }
}
