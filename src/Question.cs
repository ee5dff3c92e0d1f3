/*
 * Plain record for one question: topic number, text and audience type.
 */
using UnityEngine;

public class Question
{
    public int topic;
    public string question;
    public Question.Type type;

    public enum Type
    {
        Adult = 0,
        Young = 1,
        Mixed = 2,
    }
}
