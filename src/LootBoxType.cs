/// <summary>
/// The kinds of loot box. The names are data: the lower-cased name is the origin of a box's reward
/// bundle (GOLD_BOX gives "gold_box"). The numbers are data too: LootBoxConsumable items store
/// them, so members keep their values and new ones go at the end.
/// </summary>
public enum LootBoxType
{
    FREE_BOX = 0,
    LOST_BOX = 1,
    SPECIAL_DELIVERY = 2,
    MECHANICS_TOOLBOX = 3,
    DECORATORS_TOOLBOX = 4,
    PILE_BOXES = 5,
    STACK_BOXES = 6,
    MOUNTAIN_BOXES = 7,
    TUTORIAL_BOX = 8,
    TUTORIAL_BOX_2 = 9,
    GOLD_BOX = 10
}
