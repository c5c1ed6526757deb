/// <summary>
/// 新手引导节点: dialog indexes of TutorialDialogManager where the tutorial reaches a stage.
/// INIT is the first dialog; ENTER_HERO the first dialog on the hero upgrade panel, where a
/// skipped tutorial also lands.
/// </summary>
public enum TUTORIAL_NODE
{
    INIT = 0,
    ENTER_HERO = 16,
}
