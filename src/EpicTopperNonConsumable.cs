/*
 * Non-consumable cosmetic that reports epic rarity and the toppers cosmetic type through its
 * interfaces, and is listed in the editor under Topper/Epic.
 */
using System;

[Serializable]
public class EpicTopperNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    #region Interfaces
    public Rarity Rarity
    {
        get { return Rarity.EPIC; }
    }

    public CosmeticType CosmeticType
    {
        get { return CosmeticType.TOPPERS; }
    }

    #endregion

    #region ECV
    public override string EditorItemTypeName
    {
        get { return "Topper/Epic"; }
    }

    #endregion

}
