/*
 * Checks the rules beneath the user jobs, partly through the same SceneTest commands and partly by
 * calling QuestionDatabase directly. It covers expiry of saved keys at start, the back key's
 * window map, parsing of hand-built sheet cells, the order and uniqueness of picked questions, and
 * extra topics owned at start. Loaded starts a run and picks the first language so the database is
 * filled, and Roll then reads a round one question at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// A saved expiry already past clears the topic unlock and the key after one frame, while one
    /// far ahead keeps both.
    /// </summary>
    [Theory]
    [InlineData("1.1.2020", false)]
    [InlineData("31.12.2099", true)]
    public void StartUp_ASavedExpiryDateInThePastWipesUnlocksAndKeys(string expiryDate, bool kept)
    {
        Start("{\"serial-expiry-date\":\"" + expiryDate + "\",\"1 SelfImage\":1,\"serial0\":\"ABCD-EFGH-IJKL-MNOP\"}");
        Run("wait 1");
        Assert.Equal(kept ? 1 : 0, PlayerPrefs.GetInt("1 SelfImage"));
        Assert.Equal(kept ? "ABCD-EFGH-IJKL-MNOP" : "", PlayerPrefs.GetString("serial0"));
    }

    [Fact]
    public void BackKey_FollowsTheWindowMap_AndQuitsFromSplashAndLanguageSelection()
    {
        Start();
        // Back on the splash requests quit.
        Run("back");
        Assert.True(Engine.quitRequested);

        Start();
        Run("wait 501", "click Flag1");
        // Back from Market goes to settings window 4, Info returns to the main menu, and the key
        // window 9 stays open. From the main menu, back returns to language selection, where one
        // more back quits.
        Assert.StartsWith("window 4", Run("click MarketButton", "back", "show"));
        Assert.StartsWith("window 2", Run("back", "show"));
        Assert.StartsWith("window 2", Run("click InfoButton", "back", "show"));
        Assert.StartsWith("window 9", Run("click SerialKeyButton", "back", "show"));
        Assert.StartsWith("window 1", Run("click SerialBackButton", "back", "show"));
        Assert.False(Engine.quitRequested);
        Run("back");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void SheetParsers_FlagsYesNoAndOther_MissingCellsAreSkipped()
    {
        // In the first sheet, row 1 holds each column's flag sprite, row 2 its language sheet URL
        // and row 3 a yes/no: column 1 is yes, column 2 neither and column 3 no. In the language
        // sheet, the sixth item of row 1 column 2 becomes the Begin label, and questions sit in
        // row 3 column 2.
        Web((1, "<gs:cell row='1' col='1'>flag_a</gs:cell><gs:cell row='2' col='1'>" + SheetsURL + "2/public/values</gs:cell>"
                + "<gs:cell row='3' col='1'>yes</gs:cell><gs:cell row='1' col='2'>flag_b</gs:cell><gs:cell row='3' col='2'>maybe</gs:cell>"
                + "<gs:cell row='3' col='3'>no</gs:cell>"),
            (2, "<gs:cell row='1' col='1'>A;B</gs:cell><gs:cell row='1' col='2'>t0;t1;t2;t3;t4;t5;t6;t7;t8;t9</gs:cell>"
                + "<gs:cell row='3' col='2'>Q1;Q2;</gs:cell>"));
        Start();
        Run("wait 502");
        GameObject[] flags = Find<LanguageLoader>("LanguageLoader").flags;
        Assert.True(flags[0].activeInHierarchy);
        Assert.Equal("flag_a", flags[0].GetComponent<UISprite>().spriteName);
        // Column 2's flag stays in the scene but hidden, while column 3's is removed.
        Assert.False(flags[1].activeSelf);
        Assert.NotNull(flags[1].transform.parent);
        // Destroyed: taken out of the scene.
        Assert.Null(flags[2].transform.parent);

        Assert.Contains("BeginButton \"t5\"", Run("click Flag1", "show"));
        var questions = Find<QuestionDatabase>("QuestionDatabase").questions;
        // The trailing separator adds no blank question, and row 3 column 2 gives topic 1 and type
        // Adult.
        Assert.Equal(new[] { "Q1", "Q2" }, questions.Select(q => q.question));
        Assert.All(questions, q => Assert.Equal((1, Question.Type.Adult), (q.topic, q.type)));
    }

    [Fact]
    public void Picking_AMixedRoundAlternatesAdultAndYoungWithoutRepeats()
    {
        QuestionDatabase database = Loaded();
        // With two topics, Mixed type and four picks, the types alternate starting with Adult, and
        // no text repeats.
        database.randomQuestions(Question.Type.Mixed, 4, new List<int> { 0, 2 });
        var picked = Roll(database, 4);
        Assert.Equal(new[] { Question.Type.Adult, Question.Type.Young, Question.Type.Adult, Question.Type.Young }, picked.Select(p => p.type));
        Assert.Equal(4, picked.Select(p => p.text).Distinct().Count());
        Assert.All(picked, p => Assert.Contains(p.topic, new[] { 0, 2 }));
    }

    [Fact]
    public void Picking_ATopicOutOfQuestionsGivesNoMore_OneWithNoneGivesNoBlank()
    {
        Web((1, "<gs:cell row='1' col='1'>flag_fi</gs:cell><gs:cell row='2' col='1'>" + SheetsURL + "2/public/values</gs:cell>"
                + "<gs:cell row='3' col='1'>yes</gs:cell>"),
            (2, "<gs:cell row='1' col='1'>A;B;C</gs:cell><gs:cell row='1' col='2'>t0;t1;t2;t3;t4;t5;t6;t7;t8;t9</gs:cell>"
                + "<gs:cell row='2' col='3'>Q1;Q2</gs:cell>"));
        QuestionDatabase database = Loaded();
        // Young questions exist only in topic 2 here (row 2, column 3), so every pick comes from
        // it. After its two questions run out, the third pick repeats the second and logs instead
        // of giving a blank.
        database.randomQuestions(Question.Type.Young, 3, new List<int> { 0, 2 });
        var picked = Roll(database, 3);
        Assert.All(picked, p => Assert.Equal(2, p.topic));
        Assert.NotEqual(picked[0].text, picked[1].text);
        Assert.Equal(picked[1].text, picked[2].text);
        Assert.Contains("current question id bigger", log.ToString());
    }

    [Fact]
    public void Picking_AnEndlessRoundTakesEveryQuestion_YoungFirst()
    {
        QuestionDatabase database = Loaded();
        // The endless round has four questions although 16 are asked, and stepping with
        // nextQuestion gives the young ones first.
        database.infinityQuestion(Question.Type.Mixed, 16, new List<int> { 0 });
        Assert.Equal(4, database.getMaxQuestionNumber());
        var types = new List<Question.Type>();
        for (int i = 0; i < 4; i++)
        {
            types.Add(database.getCurrentPlayer());
            database.nextQuestion();
        }
        Assert.Equal(new[] { Question.Type.Young, Question.Type.Young, Question.Type.Adult, Question.Type.Adult }, types);
    }

    [Fact]
    public void ExtraTopics_AnOwnedPurchaseInTheInventoryUnlocksThemAtStart()
    {
        // A purchase owned at start unlocks the extra topics before the settings are opened.
        Start(extraTopicsOwned: true);
        Assert.DoesNotContain("\"Kiusaaminen\" grey", ToSettings());
        Assert.Equal(1, PlayerPrefs.GetInt("ExtraTopicsUnlocked"));
    }

    QuestionDatabase Loaded()
    {
        Start();
        Run("wait 501", "click Flag1");
        return Find<QuestionDatabase>("QuestionDatabase");
    }

    /// <summary>Reads each question of the round as the viewer's ball rolls to the next one.</summary>
    static List<(string text, Question.Type type, int topic)> Roll(QuestionDatabase database, int count)
    {
        var picked = new List<(string, Question.Type, int)>();
        for (int i = 0; i < count; i++)
        {
            // Each step records text, type and topic before rolling, so entry 0 is the round's
            // first question.
            picked.Add((database.currentQuestion(), database.getCurrentPlayer(), database.getCurrentTopicInt()));
            database.rollNextQuestion();
        }
        return picked;
    }
}
