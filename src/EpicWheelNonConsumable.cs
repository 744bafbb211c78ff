/*
 * Non-consumable cosmetic that reports epic rarity and the wheels cosmetic type through its
 * interfaces, and is listed in the editor under Wheel/Epic.
 */
using System;

[Serializable]
public class EpicWheelNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    #region Interfaces
    public Rarity Rarity
    {
        get { return Rarity.EPIC; }
    }

    public CosmeticType CosmeticType
    {
        get { return CosmeticType.WHEELS; }
    }

    #endregion

    #region ECV
    public override string EditorItemTypeName
    {
        get { return "Wheel/Epic"; }
    }

    #endregion

}
