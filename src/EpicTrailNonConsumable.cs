/*
 * Non-consumable cosmetic that reports epic rarity and the trails cosmetic type through its
 * interfaces, and is listed in the editor under Trail/Epic.
 */
using System;

[Serializable]
public class EpicTrailNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    #region Interfaces
    public Rarity Rarity
    {
        get { return Rarity.EPIC; }
    }

    public CosmeticType CosmeticType
    {
        get { return CosmeticType.TRAILS; }
    }

    #endregion

    #region ECV
    public override string EditorItemTypeName
    {
        get { return "Trail/Epic"; }
    }

    #endregion

}
