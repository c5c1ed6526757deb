/*
 * Plain holder of two public boolean flags, both false initially, with no behaviour.
 */
using UnityEngine;
using P31RestKit;

public class QuestionLogic
{
    public bool BoxAnimPlaying = false;
    public bool BuyQuesChance = false;

}
