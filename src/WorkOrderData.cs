using System;

/// <summary>
/// One work order: the stack to deliver, on which map and in which environment, for which
/// character, within which time, with which vehicle upgrade levels. Offered from MinLevel on.
/// </summary>
[Serializable]
public class WorkOrderData
{
    /// <summary>
    /// Unique ID of the order; the player's slots and use records refer to it.
    /// </summary>
    public string ID;

    /// <summary>
    /// The lowest player level the order is offered at.
    /// </summary>
    public int MinLevel;

    /// <summary>
    /// ID of the stack to deliver (StackData / StackManager.GetStackByID).
    /// </summary>
    public string StackID;

    /// <summary>
    /// Seconds the run may take.
    /// </summary>
    public int TimeLimit;

    /// <summary>
    /// ID of the map (MapDataRepository.GetMapDataByID).
    /// </summary>
    public string MapID;

    public EnvironmentType EnvironmentType;

    /// <summary>
    /// Name of the character who placed the order (CharacterData.GetCharacterByName).
    /// </summary>
    public string CharacterName;

    public int CarEngineLevel;
    public int CarGripLevel;
    public int CarHandlingLevel;
    public int CarSuspensionLevel;
}
