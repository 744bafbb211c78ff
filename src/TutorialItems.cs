using System;

/// <summary>
/// The tutorial item of each tutorial step. A step is complete once its item is owned.
/// </summary>
[Serializable]
public class TutorialItems
{
    public GCGameItemReference StoryRun;
    public GCGameItemReference OrderBoardTip;
    public GCGameItemReference OrderDelivery;
    public GCGameItemReference OrderSpecial;
    public GCGameItemReference SpecialCleared;
    public GCGameItemReference LevelUp;
    public GCGameItemReference SecondSpecial;
    public GCGameItemReference BoosterMachine;
}
