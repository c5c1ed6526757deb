/*
 * Loads the quiz bank once from the Questions XML resource. The root element's attributes build a
 * QuestionSetting, and each Question child becomes a Question keyed by its ID. RandomQuestions
 * later draws distinct questions per round from that dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class QuestionConfig
{
    /// <summary>
    /// 配置
    /// </summary>
    public QuestionSetting QSetting { get; private set; }
    /// <summary>
    /// 字典
    /// </summary>
    public IDictionary<int, Question> QuestionDic { get; private set; }

    public QuestionConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        //加载资源
        TextAsset _txtAsset = (TextAsset)Resources.Load("XML/Questions");
        //解析资源
        XmlDocument _xmlDoc = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities named in the file.
        _xmlDoc.XmlResolver = null;
        _xmlDoc.LoadXml(_txtAsset.text);
        XmlElement _root = (XmlElement)_xmlDoc.SelectSingleNode("Questions");
        //获取读取设置信息
        QSetting = new QuestionSetting(
            _root.GetAttributeValue("DailyTimes", "3"),
            _root.GetAttributeValue("CountsEachTime", "5"),
            _root.GetAttributeValue("GemsForEachReset", "1"),
            _root.GetAttributeValue("MaxResetCounts", "10"),
            _root.GetAttributeValue("Version", "1.0.0"));
        //字典
        QuestionDic = new Dictionary<int, Question>();

        XmlNodeList _qsNodes = _root.SelectNodes("Question");
        XmlElement _qElem = null;
        for (int i = 0; i < _qsNodes.Count; i++)
        {
            _qElem = (XmlElement)_qsNodes[i];
            IList<string> _opsTemp = new List<string>();
            // Four empty slots come first, so options can be placed by their Index attribute in
            // any order, and a missing option stays an empty string.
            for (int j = 0; j < 4; j++)
            {
                _opsTemp.Add(string.Empty);
            }
            XmlNodeList _opNodes = _qElem.SelectNodes("Option");
            XmlElement _opElem = null;
            for (int j = 0; j < _opNodes.Count; j++)
            {
                _opElem = (XmlElement)_opNodes[j];
                // An Index outside 0 to 3 makes the list indexer throw
                // ArgumentOutOfRangeException, and a non-numeric one fails in int.Parse.
                _opsTemp[int.Parse(_opElem.GetAttributeValue("Index", string.Empty))] = _opElem.GetAttributeValue("Content", string.Empty);
            }
            Question _qTemp = new Question(_qElem.GetAttributeValue("ID", string.Empty),
                _qElem.GetAttributeValue("Content", string.Empty),
                _qElem.GetAttributeValue("Answer", string.Empty), _opsTemp);
            // Dictionary.Add throws ArgumentException if two questions share an ID.
            QuestionDic.Add(_qTemp.QID, _qTemp);
        }
        Resources.UnloadAsset(_txtAsset);
    }

    public IList<IList<Question>> RandomQuestions(int _turn, int _count)
    {
        IList<IList<Question>> _turnMap = new List<IList<Question>>();
        for (int j = 0; j < _turn; j++)
        {
            IList<Question> _lstTemp = new List<Question>();
            IList<int> _keysTemp = new List<int>();
            // A repeated key is undone with i-- and retried, so each round holds _count distinct
            // questions; a _count above the bank size would loop forever. Rounds are drawn
            // independently, so one question can appear in several rounds.
            for (int i = 0; i < _count; i++)
            {
                int _keyTemp = QuestionDic.RandKey();
                if (_keysTemp.Contains(_keyTemp))
                {
                    i--;
                    continue;
                }
                _keysTemp.Add(_keyTemp);
                _lstTemp.Add(QuestionDic[_keyTemp]);
            }
            _turnMap.Add(_lstTemp);
        }
        return _turnMap;
    }
}
