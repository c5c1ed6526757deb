/*
 * One answer button: SetOption gives it text and correctness, and Invoke_ChoiceOption reports its
 * slot and correctness to the question panel.
 */
using UnityEngine;

public class QuesOptionsLogic : MonoBehaviour
{
    public UILabel OptionTxt;
    public FourOptions ThisOption;
    public bool thisOptionIsRight;

    public void SetOption(string _txt, bool _isRight)
    {
        OptionTxt.SetText(_txt);
        thisOptionIsRight = _isRight;
    }

    public void Invoke_ChoiceOption()
    {
        QuestionPanelLogic.m_pIns.MakeChoice(this.ThisOption,this.thisOptionIsRight);
    }
}
