/*
 * Drives the whole app through SceneTest's scripted commands, with one test per user-facing job.
 * Each test starts a run and feeds Run a sequence of waits, clicks, slides, typing and back
 * presses. It then checks the text dump that "show" returns, along with PlayerPrefs, the
 * QuestionDatabase and the log. The dump opens with the window number and name, so StartsWith
 * tells which screen is open. Many tests reach the question settings through ToSettings and pass
 * JSON to Start; later PlayerPrefs reads show that JSON to be the saved values the run begins
 * with.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of shared/jobs.md, in its order.</summary>
public class JobTests : SceneTest
{
    /// <summary>
    /// Saved unlocks for topics 1 and 3, so a round can mix two topics whose balls are Ball1 and
    /// Ball3 and whose zero-based topic indexes are 0 and 2.
    /// </summary>
    const string TopicsOneAndThreeUnlocked = "{\"1 SelfImage\":1,\"3 Independence\":1}";

    [Fact]
    public void StartUp_ShowsTheSplashThenLanguageSelectionAfter500Frames()
    {
        Start();
        // After 500 waited frames the splash is still up, and the 501st frame is the first with
        // language selection; later tests rely on this by waiting 501 before clicking a flag.
        Assert.StartsWith("window 0 SplashScreen", Run("wait 500", "show"));
        Assert.StartsWith("window 1 LanguageSelection", Run("wait 1", "show"));
    }

    [Fact]
    public void LanguageList_CachesTheDownloadAndSetsUpTheFlags_TheCacheServesTheNextStart()
    {
        Start();
        // Two frames past the switch let the language list arrive and the flags be set up. The
        // cache, keyed by the sheet URL, holds flag_sv, yet only two flags are shown.
        string screen = Run("wait 502", "show");
        Assert.Contains("Flag1 [flag_fi]", screen);
        Assert.Contains("Flag2 [flag_en]", screen);
        Assert.DoesNotContain("Flag3", screen);
        Assert.Contains("flag_sv", PlayerPrefs.GetString(SheetsURL + "1/public/values"));

        // Web() is called with no sheets before restarting, so the flag expected afterwards has to
        // come from the cache written above.
        Web();
        Restart();
        Assert.Contains("Flag2 [flag_en]", Run("wait 502", "show"));
    }

    [Fact]
    public void ChooseLanguage_ParsesTheFirstDownload_ThenTheCache()
    {
        Start();
        // Flag1 picks the first language, whose sheet (page 2) fills the menu texts and the
        // questions and is also cached under its URL.
        string screen = Run("wait 501", "click Flag1", "show");
        Assert.StartsWith("window 2 MainMenu", screen);
        Assert.Contains("BeginButton \"Aloita\"", screen);
        Assert.Contains("Peliasetukset", PlayerPrefs.GetString(SheetsURL + "2/public/values"));
        var questions = Find<QuestionDatabase>("QuestionDatabase").questions;
        // The default sheet yields 36 questions, each with a Young or Adult type. Topics are
        // stored zero-based, so the topic labelled 9 Etiikka holds index 8.
        Assert.Equal(36, questions.Count);
        Question young = questions.Find(q => q.question == "Mikä on sinun paras puolesi?");
        Question adult = questions.Find(q => q.question == "Mitä oikeudenmukaisuus sinulle tarkoittaa?");
        Assert.Equal((0, Question.Type.Young), (young.topic, young.type));
        Assert.Equal((8, Question.Type.Adult), (adult.topic, adult.type));
        screen = Run("click BeginButton", "show");
        Assert.Contains("1 SelfImage label \"Minäkuva\"", screen);
        Assert.Contains("9 Etiikka label \"Etiikka\"", screen);

        // As above, a second start with no sheets must still build the menu, now from the cached
        // language sheet.
        Web();
        Restart();
        Assert.Contains("BeginButton \"Aloita\"", Run("wait 501", "click Flag1", "show"));
    }

    [Fact]
    public void MoveBetweenWindows_ByButtonsAndBackToLanguage()
    {
        Start();
        Run("wait 501", "click Flag1");
        // Each window's back button returns to MainMenu, and LanguageButton goes one step further,
        // back to the language choice.
        Assert.StartsWith("window 3 Info", Run("click InfoButton", "show"));
        Assert.StartsWith("window 2 MainMenu", Run("click InfoBackButton", "show"));
        Assert.StartsWith("window 5 Market", Run("click MarketButton", "show"));
        Assert.StartsWith("window 2 MainMenu", Run("click MarketBackButton", "show"));
        Assert.StartsWith("window 1 LanguageSelection", Run("click LanguageButton", "show"));
    }

    [Fact]
    public void RoundSettings_LockedTopicsAmountAudienceAndGenerator()
    {
        // Only topic 1 is saved as unlocked, so topic 2 is drawn grey. With nothing checked, the
        // generator is half-transparent and shows its help.
        Start("{\"1 SelfImage\":1}");
        string screen = ToSettings();
        Assert.Contains("1 SelfImage [topic1] unchecked", screen);
        Assert.Contains("2 Friendships [topic2] grey unchecked", screen);
        Assert.Contains("GeneratorButton [generator] half-transparent", screen);
        Assert.Contains("GeneratorHelp", screen);

        // Clicking the locked topic changes nothing. A slider value of 0.3 gives an amount of 4.
        screen = Run("click 2 Friendships", "click 1 SelfImage", "slide AmountSlider 0.3", "show");
        Assert.Contains("2 Friendships [topic2] grey unchecked", screen);
        Assert.Contains("1 SelfImage [topic1] checked", screen);
        Assert.Contains("AmountLabel \"4\"", screen);
        Assert.DoesNotContain("InfinityMark", screen);
        // The generator stays half-transparent while no audience is chosen, even with a topic
        // checked.
        Assert.Contains("half-transparent", screen);

        // Three frames let the Adults button's animation start. Choosing an audience sets
        // GlobalVars.players, and with a topic already checked it makes the generator usable.
        screen = Run("click Adults", "wait 3", "show");
        Assert.Equal(Players.Adults, GlobalVars.players);
        Assert.Contains("Adults [adults_anim", screen);
        Assert.DoesNotContain("half-transparent", screen);
        Assert.DoesNotContain("GeneratorHelp", screen);

        // At the slider's ends, 0.01 still gives one question, while 1 replaces the number with
        // the infinity mark.
        Assert.Contains("AmountLabel \"1\"", Run("slide AmountSlider 0.01", "show"));
        screen = Run("slide AmountSlider 1", "show");
        Assert.Contains("InfinityMark", screen);
        Assert.DoesNotContain("AmountLabel", screen);
    }

    [Fact]
    public void PlayRound_RollsTheAmountOfTheCheckedTopicsAndOpensTheDraw()
    {
        Start(TopicsOneAndThreeUnlocked);
        ToSettings();
        // Two topics, both audiences and a slider at 0.25 give four questions of Mixed type. The
        // round's current topic must be one of the two checked indexes.
        string screen = Run("click 1 SelfImage", "click 3 Independence", "click YoungNAdult", "slide AmountSlider 0.25", "click GeneratorButton", "show");
        Assert.StartsWith("window 6 QuestionDrawWindow", screen);
        QuestionDatabase database = Find<QuestionDatabase>("QuestionDatabase");
        Assert.Equal(4, database.getMaxQuestionNumber());
        Assert.Equal(Question.Type.Mixed, database.getQuestionType());
        Assert.Contains(database.getCurrentTopicInt(), new[] { 0, 2 });
        // Back from the draw returns to the settings window, not to the main menu.
        Assert.StartsWith("window 4", Run("back", "show"));
    }

    [Fact]
    public void Draw_TheDrawnBallStopsTheWheelAndGrowsInTheMiddle_TheBigBallOpensTheViewer()
    {
        Start(TopicsOneAndThreeUnlocked);
        ToSettings();
        // Only the checked topics' balls are put on the wheel.
        string screen = Run("click 1 SelfImage", "click 3 Independence", "click Youngs", "click GeneratorButton", "show");
        Assert.Contains("Ball1 [ball1]", screen);
        Assert.Contains("Ball3 [ball3]", screen);
        Assert.DoesNotContain("Ball2", screen);
        // The drawn ball's name is the current topic index plus one; for example, index 2 gives
        // Ball3.
        string drawn = "Ball" + (Find<QuestionDatabase>("QuestionDatabase").getCurrentTopicInt() + 1);
        string other = drawn == "Ball1" ? "Ball3" : "Ball1";
        // After 11 frames the big ball shows bigball1, whichever topic was drawn.
        Assert.Contains("BigBall [bigball1]", Run("wait 11", "show"));

        // By this point the wheel has stopped and the drawn ball sits centred in front at z -0.5,
        // scaled to at least 0.75. The other ball is gone, the sparkle has played and the big ball
        // now has the drawn ball's sprite. One more frame opens the viewer.
        screen = Run("wait 238", "show");
        Transform ball = GameObject.Find(drawn).transform;
        Assert.False(Find<QuestionDrawAnimation>("Wheel").GetAnimationStatus());
        Assert.True(ball.localScale.x >= 0.75f);
        Assert.Equal(new Vector3(0, 0, -0.5f), ball.position);
        Assert.Contains(drawn + " Sparkle", screen);
        Assert.DoesNotContain(other, screen);
        Assert.Contains("sound sparkle", log.ToString());
        Assert.Contains("BigBall [big" + drawn.ToLower() + "]", screen);
        Assert.StartsWith("window 7 QuestionViewer", Run("wait 1", "show"));
    }

    [Fact]
    public void EndlessRound_AFullSliderTakesEveryQuestionStraightToTheViewer()
    {
        Start(TopicsOneAndThreeUnlocked);
        ToSettings();
        // A full slider makes the round endless, so the generator goes to the viewer after one
        // frame with no draw; here the first question is numbered 1/4.
        string screen = Run("click 1 SelfImage", "click 3 Independence", "click Youngs", "slide AmountSlider 1", "click GeneratorButton", "wait 1", "show");
        Assert.StartsWith("window 7 QuestionViewer", screen);
        Assert.Contains("QuestionNumber \"1/4\"", screen);
        Assert.StartsWith("window 4", Run("back", "show"));
    }

    [Fact]
    public void Viewer_ShowsTheQuestion_ArrowsStep_TheBallRollsAndTheCrossEnds()
    {
        Start(TopicsOneAndThreeUnlocked);
        ToSettings();
        // One topic with both audiences and a slider at 0.2 gives three questions, and 251 frames
        // cover the draw and open the viewer.
        string screen = Run("click 1 SelfImage", "click YoungNAdult", "slide AmountSlider 0.2", "click GeneratorButton", "wait 251", "show");
        Assert.StartsWith("window 7 QuestionViewer", screen);
        Assert.Contains("Question \"" + Find<QuestionDatabase>("QuestionDatabase").currentQuestion() + "\"", screen);
        Assert.Contains("QuestionNumber \"1/3\"", screen);
        Assert.Contains("TopicTitle \"Minäkuva\"", screen);
        Assert.Contains("TopicBall [ball1]", screen);
        // In a mixed round the badge shows and the first question carries the adult picture. On
        // the first question there is no arrow, and before the last there is no cross.
        Assert.Contains("MixedBadge", screen);
        Assert.Contains("AdultPic", screen);
        Assert.DoesNotContain("YoungPic", screen);
        Assert.DoesNotContain("Arrow", screen);
        Assert.DoesNotContain("Cross", screen);

        // The new-question ball leads back through the draw window, and the second question shows
        // the young picture.
        Assert.StartsWith("window 6", Run("click NewQuestionBall", "show"));
        screen = Run("wait 251", "show");
        Assert.Contains("QuestionNumber \"2/3\"", screen);
        Assert.Contains("YoungPic", screen);
        Assert.Contains("LastArrow", screen);
        Assert.DoesNotContain("NextArrow", screen);
        // The arrows step between questions already asked, with no new draw. LastArrow goes back,
        // and NextArrow shows only when a later question exists.
        screen = Run("click LastArrow", "show");
        Assert.Contains("QuestionNumber \"1/3\"", screen);
        Assert.Contains("NextArrow", screen);
        Assert.Contains("QuestionNumber \"2/3\"", Run("click NextArrow", "show"));

        // On the last question the cross replaces the ball, and clicking it ends the round on
        // GameOver.
        screen = Run("click NewQuestionBall", "wait 251", "show");
        Assert.Contains("QuestionNumber \"3/3\"", screen);
        Assert.Contains("Cross", screen);
        Assert.DoesNotContain("NewQuestionBall", screen);
        Assert.StartsWith("window 8 GameOver", Run("click Cross", "show"));
    }

    [Fact]
    public void GameOver_ShowsTheChosenAudiencesFigureAnimating()
    {
        Start(TopicsOneAndThreeUnlocked);
        ToSettings();
        // Only the figure of the audience chosen in settings, Adults here, is shown and animating.
        string screen = Run("click 1 SelfImage", "click Adults", "click GeneratorButton", "wait 251", "click Cross", "wait 3", "show");
        Assert.StartsWith("window 8 GameOver", screen);
        Assert.Contains("AdultsFigure [adultsfigure_anim", screen);
        Assert.DoesNotContain("YoungsFigure", screen);
        Assert.DoesNotContain("YoungNAdultFigure", screen);
        Assert.StartsWith("window 4", Run("back", "show"));
    }

    [Fact]
    public void SerialKey_TypingIsGrouped_TheKeyServerRefuses()
    {
        Start();
        Run("wait 501", "click Flag1", "click SerialKeyButton");
        // Input is upper-cased and regrouped in fours with dashes, so abcd-efghijklmnop becomes
        // ABCD-EFGH-IJKL-MNOP.
        string screen = Run("type SerialInput abcd-efghijklmnop", "show");
        Assert.Contains("SerialInput \"ABCD-EFGH-IJKL-MNOP\"", screen);
        Assert.DoesNotContain("SerialError", screen);
        // The key server refuses in this run, so accepting shows the error, and leaving and
        // reopening the key window clears it.
        Assert.Contains("SerialError", Run("click AcceptSerialKeyButton", "show"));
        Assert.DoesNotContain("SerialError", Run("click SerialBackButton", "click SerialKeyButton", "show"));
    }

    [Fact]
    public void UnlockTopics_BehindAValidKey_ChecksAtMostItsUnlocksOfTheLockedTopicsAndSavesThem()
    {
        Start("{\"1 SelfImage\":1}");
        Run("wait 501", "click Flag1", "click SerialKeyButton");
        // What the key server's yes leaves, which its stand-in never gives: the unlocks, the key and its expiry date.
        SerialKey.unlocks = 2;
        // lastValidKey and lastValidKeyExpiryDate are private static fields, so reflection sets
        // them. The success handler then runs through Engine.Frame.
        typeof(SerialKey).GetField("lastValidKey", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "ABCD-EFGH-IJKL-MNOP");
        typeof(SerialKey).GetField("lastValidKeyExpiryDate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "31.12.2099");
        Engine.Frame(() => SerialKey.OnQuerySuccess());
        string screen = Run("wait 1", "show");
        Assert.StartsWith("window 10 CategoryUnlockWindow", screen);
        // The label repeats the unlock count of 2 set above.
        Assert.Contains("UnlockLabel \"Valitse 2 uutta aihealuetta.\"", screen);

        // Topic 1 is already unlocked and stays grey, topics 2 and 3 use up the two unlocks, and
        // topic 4 stays unchecked because none are left.
        screen = Run("click 1 SelfImage", "click 2 Friendships", "click 3 Independence", "click 4 Family", "show");
        Assert.Contains("1 SelfImage [topic1] grey unchecked", screen);
        Assert.Contains("2 Friendships [topic2] checked", screen);
        Assert.Contains("3 Independence [topic3] checked", screen);
        Assert.Contains("4 Family [topic4] unchecked", screen);
        Assert.DoesNotContain("ConfirmationWindow", screen);
        // ConfirmButton opens a confirmation holding AcceptNewCategoriesButton, and CancelButton
        // closes it without saving.
        Assert.Contains("AcceptNewCategoriesButton", Run("click ConfirmButton", "show"));
        Assert.DoesNotContain("AcceptNewCategoriesButton", Run("click CancelButton", "show"));

        screen = Run("click ConfirmButton", "click AcceptNewCategoriesButton", "show");
        Assert.StartsWith("window 4 QuestionSettings", screen);
        // After accepting, topics 2 and 3 are unlocked but start unchecked, topic 4 stays locked,
        // and the key and its expiry are saved.
        Assert.Contains("2 Friendships [topic2] unchecked", screen);
        Assert.Contains("4 Family [topic4] grey unchecked", screen);
        Assert.Equal("ABCD-EFGH-IJKL-MNOP", PlayerPrefs.GetString("serial0"));
        Assert.Equal("31.12.2099", PlayerPrefs.GetString("serial-expiry-date"));
    }

    [Fact]
    public void ResetData_ClearsUnlocksAndKeysAndUnchecksTheTopics()
    {
        Start("{\"1 SelfImage\":1,\"serial0\":\"ABCD-EFGH-IJKL-MNOP\",\"serial-expiry-date\":\"31.12.2099\"}");
        ToSettings();
        // A topic is checked first so the reset can be seen to uncheck it. The reset button is in
        // the Info window.
        Run("click 1 SelfImage", "back", "click InfoButton", "click ResetDataButton");
        Assert.Equal(0, PlayerPrefs.GetInt("1 SelfImage"));
        Assert.Equal("", PlayerPrefs.GetString("serial0"));
        Assert.Equal("", PlayerPrefs.GetString("serial-expiry-date"));
        Assert.Contains("1 SelfImage [topic1] grey unchecked", Run("click InfoBackButton", "click BeginButton", "show"));
    }

    [Fact]
    public void ExtraTopics_UnpaidStayLockedAndStartAPurchase_APaidPurchaseUnlocksThem()
    {
        Start();
        // With nothing bought, topic 7 is greyed. Clicking it starts a purchase, which fails here
        // and saves nothing.
        Assert.Contains("7 Kiusaaminen label \"Kiusaaminen\" grey", ToSettings());
        Assert.Contains("7 Kiusaaminen [topic7] grey unchecked", Run("click 7 Kiusaaminen", "show"));
        Assert.Contains("purchase failed", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("ExtraTopicsUnlocked"));

        // Once the product is marked owned, the same click completes the purchase and saves
        // ExtraTopicsUnlocked as 1.
        GoogleIAB.MarkOwnedByTest("extra_topics");
        Assert.DoesNotContain("\"Kiusaaminen\" grey", Run("click 7 Kiusaaminen", "show"));
        Assert.Equal(1, PlayerPrefs.GetInt("ExtraTopicsUnlocked"));
    }
}
