/*
 * Holds static text and sprite-name tables for the parent-child race mode. They are looked up by
 * goal target, or by a bool for which side won or which side races first, and the strings carry
 * [rrggbb]…[-] color tags for the labels.
 */
using System.Collections;
using System.Collections.Generic;

public class QinZiConfig
{
    /// <summary>
    /// Pairs the goal sentence shown on other screens with the short name of the quantity being
    /// measured.
    /// </summary>
    public struct GoalDesc
    {
        public string GoalStr;
        public string FinishStr;

        public GoalDesc(string _goal, string _finish)
        {
            GoalStr = _goal;
            FinishStr = _finish;
        }

    }

    /// <summary>
    /// Holds the two text lines of the opening view.
    /// </summary>
    public struct GoalDescUp
    {
        public string Desc1;
        public string Desc2;

        public GoalDescUp(string _desc1, string _desc2)
        {
            Desc1 = _desc1;
            Desc2 = _desc2;
        }
    }

    //显示在其他界面
    public static IDictionary<QinZiGameTarget, GoalDesc> GoalDescMap = new Dictionary<QinZiGameTarget, GoalDesc>()
    {
        {	QinZiGameTarget.HIGHERSCORE,
			new GoalDesc(
				"[8147af]在一局乐跑中获得更多的[-][e43600]分数[-][8147af]！[-]",
                "分数")},
        {	QinZiGameTarget.MORECOINS,
			new GoalDesc(
				"[8147af]在一局乐跑中获得更多的[-][e43600]金币[-][8147af]！[-]",
                "金币数量")},
        {	QinZiGameTarget.MOREFRUIT,
			new GoalDesc(
				"[8147af]在一局乐跑中吃到更多的[-][e43600]水果[-][8147af]！[-]",
                "水果个数")},
        {	QinZiGameTarget.MOREMONSTER,
			new GoalDesc(
				"[8147af]在一局乐跑中击飞更多的[-][e43600]怪物[-][8147af]！[-]",
                "击飞怪物个数")},
        {	QinZiGameTarget.MORENUMBER,
			new GoalDesc(
				"[8147af]在一局乐跑中拾取更多的[-][e43600]数字[-][8147af]！[-]",
                "数字个数")},
    };

    //显示为ICON
    public static IDictionary<QinZiGameTarget, string> GoalIconMap = new Dictionary<QinZiGameTarget, string>()
    {
        {QinZiGameTarget.HIGHERSCORE,"ICON_Fraction"},
        {QinZiGameTarget.MORECOINS,"Icon_Gold"},
        {QinZiGameTarget.MOREFRUIT,"Icon_Fruit"},
        {QinZiGameTarget.MOREMONSTER,"Icon_Hen"},
        {QinZiGameTarget.MORENUMBER,"Icon_NO."},
    };

    /// <summary>
    /// Keyed by whether the child won: true holds the reminder to the parents, false the reminder
    /// to the child.
    /// </summary>
    public static IDictionary<bool, string> IsChildWinAbideMap = new Dictionary<bool, string>()
    {
        { true,"爸爸妈妈也要按照约定完成孩子抽中的奖励内容！"},
        { false,"小盆友们一定要完成爸爸妈妈抽中的奖励内容哦！"}
    
    };

    //开局视图
    public static IDictionary<bool, GoalDescUp> WitchPlayDesMap = new Dictionary<bool, GoalDescUp>()
    {
        { true,new GoalDescUp("宝贝进行乐跑！","爸爸妈妈帮宝贝选择一个角色")},
        { false,new GoalDescUp("爸爸或妈妈进行乐跑！","宝贝帮爸爸妈妈选择一个角色")}
    };


    /// <summary>
    /// Rule text whose line breaks are written as \r\n; the runs of spaces inside sentences are
    /// part of the displayed text.
    /// </summary>
    public static string RuleDesc = 
    "[5147af]1.在这里，爸爸妈妈和宝贝能一起     快乐地进行乐跑。\r\n2.根据提示，爸爸妈妈和宝贝各进    行一局乐跑。\r\n3.根据成绩决定胜负（若成绩相同    时，用时更短的获胜），获胜的    人能转一次[-][eb5d00]奖励转盘[-][5147af]。\r\n4.希望爸爸妈妈和宝贝能够[-][eb5d00]遵守约    定[-][5147af]，一起完成奖励的内容。要努    力赢过爸爸妈妈才行哦！[-]";

}
