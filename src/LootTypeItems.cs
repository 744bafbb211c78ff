/*
 * Holds a catalogue item reference for each of the eleven LootBoxType members, one field per
 * member, serialized for setting in the inspector.
 */
using System;

/// <summary>
/// The catalogue item of each kind of loot box.
/// </summary>
[Serializable]
public class LootTypeItems
{
    public GCGameItemReference FreeBox;
    public GCGameItemReference LostBox;
    public GCGameItemReference SpecialDelivery;
    public GCGameItemReference MechanicsToolbox;
    public GCGameItemReference DecoratorsToolbox;
    /// <summary>
    /// These three fields match PILE_BOXES, STACK_BOXES and MOUNTAIN_BOXES, though their names
    /// differ.
    /// </summary>
    public GCGameItemReference PileOfBoxes;
    public GCGameItemReference StackOfBoxes;
    public GCGameItemReference MountainOfBoxes;
    public GCGameItemReference TutorialBox;
    public GCGameItemReference TutorialBox2;
    public GCGameItemReference GoldBox;
}
