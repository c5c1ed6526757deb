/*
 * Holds one quiz question: its ID, its text, the index of the right option and its options as a
 * QOption<string>. It can be built from numbers or from strings that get parsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Question
{
    /// <summary>
    /// 题ID
    /// </summary>
    public int QID { get; private set; }
    /// <summary>
    /// 题内容
    /// </summary>
    public string QContent { get; private set; }
    /// <summary>
    /// 答案索引
    /// </summary>
    public int QAnswerIndex { get; private set; }
    /// <summary>
    /// 选项信息
    /// </summary>
    public QOption<string> QOptionInfo { get; private set; }

    /// <summary>
    /// Each overload copies the options into a new QOption, so the caller's array or list stays
    /// separate.
    /// </summary>
    public Question(int _id, string _content, int _answerIndex, params string[] _options)
    {
        QID = _id;
        QContent = _content;
        QAnswerIndex = _answerIndex;
        QOptionInfo = new QOption<string>(_options);
    }

    public Question(int _id, string _content, int _answerIndex, IList<string> _options)
    {
        QID = _id;
        QContent = _content;
        QAnswerIndex = _answerIndex;
        QOptionInfo = new QOption<string>(_options);
    }

    /// <summary>
    /// int.Parse throws FormatException on an empty or non-numeric ID or answer string.
    /// </summary>
    public Question(string _id, string _content, string _answerIndex, params string[] _options)
    {
        QID = int.Parse(_id);
        QContent = _content;
        QAnswerIndex = int.Parse(_answerIndex);
        QOptionInfo = new QOption<string>(_options);
    }

    public Question(string _id, string _content, string _answerIndex, IList<string> _options)
    {
        QID = int.Parse(_id);
        QContent = _content;
        QAnswerIndex = int.Parse(_answerIndex);
        QOptionInfo = new QOption<string>(_options);
    }

    /// <summary>
    /// Joins the fields with two tabs after each, options last, and each option is also followed by
    /// two tabs.
    /// </summary>
    public string GetString()
    {
        return QID + "\t\t"
            + QContent + "\t\t"
            + QAnswerIndex + "\t\t"
            + QOptionInfo.GetString();
    }
}
