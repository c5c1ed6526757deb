/*
 * One answer slot of the quiz: keeps its shown text and whether it is correct, and reports both to
 * the panel when clicked.
 */
using UnityEngine;

public class PreWarQuesOptionsLogic : MonoBehaviour
{
    public UILabel OptionTxt;
    public FourOptions ThisOption;

    public bool thisOptionIsRight;

    public void SetOption(string _txt, bool _isRight)
    {
        ExMethod.SetText(OptionTxt, _txt);
        thisOptionIsRight = _isRight;
    }

    public void Invoke_ChoiceOption()
    {
        PreWarAnswerPanelLogic.m_pInstance.MakeChoice(ThisOption, thisOptionIsRight);
    }
}
