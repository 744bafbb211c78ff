/*
 * Non-consumable cosmetic that reports rare rarity and the wheels cosmetic type through its
 * interfaces, and is listed in the editor under Wheel/Rare.
 */
using System;

[Serializable]
public class RareWheelNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    #region Interfaces
    public Rarity Rarity
    {
        get { return Rarity.RARE; }
    }

    public CosmeticType CosmeticType
    {
        get { return CosmeticType.WHEELS; }
    }

    #endregion

    #region ECV
    public override string EditorItemTypeName
    {
        get { return "Wheel/Rare"; }
    }

    #endregion

}
