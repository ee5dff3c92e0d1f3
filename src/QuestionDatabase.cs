/*
 * Builds the question deck for one game from the list given to receiveQuestionData and moves a
 * cursor through it. randomQuestions draws a set number of random questions with no repeats from
 * the chosen topics. infinityQuestion takes every matching question in list order. Both reset the
 * deck and the cursor first. rollNextQuestion moves on to a new question, lastQuestion and
 * nextQuestion step through questions already reached, and the getters read the entry at the
 * cursor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class QuestionDatabase : MonoBehaviour
{
    public List<Question> questions;
    public GameObject[] topicLabel;

    /// <summary>
    /// Topic and audience pairs with no unpicked questions left; RandomQuestion leaves these out
    /// when it chooses a topic.
    /// </summary>
    List<(int, Question.Type)> topicsOutOfQuestions = new List<(int, Question.Type)>();

    int currentQuestionID = 0;
    /// <summary>
    /// Highest index reached by rolling; nextQuestion never moves the cursor past it.
    /// </summary>
    int howManyTimeRolled = 0;
    /// <summary>
    /// Deck size reported to the UI; in random mode it stays at the requested amount even if fewer
    /// questions could be drawn.
    /// </summary>
    int maxQuestion = 0;

    public Question.Type questionType;
    private List<Question> pickedQuestions = new List<Question>();

    public void receiveQuestionData(List<Question> questions)
    {
        this.questions = questions;
    }

    public void randomQuestions(Question.Type type, int amount, List<int> topics)
    {
        Debug.Log("Entering Random questions");

        questionType = type;
        ResetPickedQuestions();        

        maxQuestion = amount;

        Debug.Log("Initialized questions");

        switch (type)
        {
            case Question.Type.Young:
                for (int i = 0; i < amount; i++)
                {
                    RandomQuestion(topics, type);
                }
                break;
            case Question.Type.Mixed:
                // Alternates, with Adult on odd i: an amount of 5 gives Adult, Young, Adult,
                // Young, Adult.
                for (int i = 1; i <= amount; i++)
                {
                    if (i % 2 == 0)
                    {
                        RandomQuestion(topics, Question.Type.Young);
                    }
                    else
                    {
                        RandomQuestion(topics, Question.Type.Adult);
                    }
                }
                break;
            case Question.Type.Adult:
                for (int i = 0; i < amount; i++)
                {
                    RandomQuestion(topics, type);
                }
                break;
            default:
                break;
        }
    }

    public void infinityQuestion(Question.Type type, int amount, List<int> topics)
    {
        Debug.Log("Entering infinity questions");

        questionType = type;
        ResetPickedQuestions();

        switch (type)
        {
            case Question.Type.Young:
                InfinityQuestionWorker(topics, type);
                break;
            case Question.Type.Mixed:
                // Every Young question comes before every Adult one, because both worker calls
                // append to the same deck.
                InfinityQuestionWorker(topics, Question.Type.Young);
                InfinityQuestionWorker(topics, Question.Type.Adult);
                break;
            case Question.Type.Adult:
                InfinityQuestionWorker(topics, type);
                break;
            default:
                break;
        }
    }


    public string currentQuestion()
    {
        return CurrentQuestion().question;
    }

    public void nextQuestion()
    {
        // Moves forward only over questions already rolled: after stepping back from 4 to 2, the
        // cursor can return to 4 but not beyond it.
        if (currentQuestionID < howManyTimeRolled)
        {
            currentQuestionID++;
        }
    }

    public void lastQuestion()
    {
        if (currentQuestionID > 0)
        {
            currentQuestionID--;
        }
    }

    public void rollNextQuestion()
    {
        // Raises the cursor and the counter together by one, whatever the gap between them: cursor
        // 2 with 4 rolled becomes cursor 3 with 5 rolled.
        currentQuestionID++;
        howManyTimeRolled++;
    }

    Question CurrentQuestion()
    {
        // Past the end of the deck the last question is returned; on an empty deck Last throws
        // InvalidOperationException.
        if (currentQuestionID < pickedQuestions.Count)
        {
            return pickedQuestions[currentQuestionID];
        }
        else
        {
            Debug.LogWarning("current question id bigger than pickedquestions list, returning last");
            return pickedQuestions.Last();
        }
    }

    public string currentTopic()
    {
        int topicInt = CurrentQuestion().topic;

        // topicLabel is indexed directly by topic number, so it needs an entry for every topic
        // value in the data.
        return topicLabel[topicInt].GetComponent<UILabel>().text;
    }

    public int getCurrentTopicInt()
    {
        return CurrentQuestion().topic;
    }

    /// <summary>
    /// In Mixed games this tells which audience the current question is for, since each deck entry
    /// is Adult or Young.
    /// </summary>
    public Question.Type getCurrentPlayer()
    {
        return CurrentQuestion().type;
    }

    public Question.Type getQuestionType()
    {
        return questionType;
    }

    public int getCurrentQuestionID()
    {
        return currentQuestionID;
    }

    public int getHowManyTimeRolled()
    {
        return howManyTimeRolled;
    }

    public int getMaxQuestionNumber()
    {
        return maxQuestion;
    }

    private void ResetPickedQuestions()
    {
        pickedQuestions = new List<Question>();
        topicsOutOfQuestions = new List<(int, Question.Type)>();
        currentQuestionID = 0;
        howManyTimeRolled = 0;
    }

    /// <summary>
    /// Adds at most one question for the given audience. It chooses a random topic not yet
    /// exhausted for that audience and gathers that topic's questions of the same type. It drops
    /// any whose text is already in the deck and picks one of the rest at random. A topic found
    /// empty is marked exhausted and the method retries. Each retry marks one more topic, so the
    /// method ends when a question is found or every topic is exhausted, and in that case it adds
    /// nothing.
    /// </summary>
    private void RandomQuestion(List<int> topics, Question.Type type)
    {
        Debug.Log("Getting new question");
        Question.Type player = type;

        List<int> freeTopics = new List<int>();
        foreach (int i in topics)
        {
            if (!topicsOutOfQuestions.Contains((i, player)))
            {
                freeTopics.Add(i);                
            }
        }

        Debug.Log("Topics with questions left: " + freeTopics.Count);

        if (freeTopics.Count == 0)
        {
            Debug.Log("No questions left!");
            return;
        }

        int topicOfPick = freeTopics[UnityEngine.Random.Range(0, freeTopics.Count)];

        Debug.Log("Picked the topic");

        List<Question> freeQuestions = new List<Question>();
        List<Question> questionsInTopic = new List<Question>();

        Debug.Log("Questions total count: " + questions.Count());
        foreach (Question q in questions)
        {
            // Only exact Adult or Young matches pass, so questions typed Mixed in the data are
            // never drawn here.
            if ((q.type == Question.Type.Adult && player == Question.Type.Adult) || (q.type == Question.Type.Young && player == Question.Type.Young))
            {
                if (q.topic == topicOfPick)
                {
                    questionsInTopic.Add(q);
                }
            }
        }

        Debug.Log("Got all questions in picked topic. count: " + questionsInTopic.Count);

        foreach(Question q in questionsInTopic)
        {
            bool used = false;
            foreach(Question qq in pickedQuestions)
            {
                // Compared by text against the whole deck, of either audience, so two entries with
                // the same wording count as one.
                if(q.question == qq.question)
                {
                    used = true;
                }
            }
            if (!used)
            {
                freeQuestions.Add(q);
            }
        }

        Debug.Log("Listed all unpicked questions. count: " + freeQuestions.Count);

        string q_string = string.Empty;

        if (freeQuestions.Count == 0)
        {
            topicsOutOfQuestions.Add((topicOfPick, player));
            Debug.Log("Added topic to topicsOutOfQuestions list");
            RandomQuestion(topics, type);
            return;
        }
        else if (freeQuestions.Count == 1)
        {
            q_string = freeQuestions.First().question;
            // Taking the last free question also marks the topic, so later calls leave it out
            // without scanning it again.
            topicsOutOfQuestions.Add((topicOfPick, player));
            Debug.Log("Took last question and added topic to topicsOutOfQuestions list");
        }
        else
        {
            q_string = freeQuestions[UnityEngine.Random.Range(0, freeQuestions.Count)].question;
        }

        Debug.Log("Free Question Amount: " + freeQuestions.Count);

        Debug.Log("Question: " + q_string);

        Debug.Log("Picked random questions");

        Question nextQuestion = new Question();
        nextQuestion.question = q_string;
        nextQuestion.topic = topicOfPick;
        nextQuestion.type = player;

        pickedQuestions.Add(nextQuestion);
        Debug.Log("added question with topic " + topicOfPick);

    }

    private void InfinityQuestionWorker(List<int> topics, Question.Type type)
    {
        foreach (Question q in questions)
        {
            if (topics.Contains(q.topic) && type == q.type)
            {
                pickedQuestions.Add(q);
                Debug.Log("Added question: " + q.question);
            }
        }

        // Sets the deck size and marks every entry as rolled, so nextQuestion can walk to the last
        // index: 12 matches give maxQuestion 12 and howManyTimeRolled 11.
        maxQuestion = pickedQuestions.Count;
        howManyTimeRolled = maxQuestion - 1;
    }
}
