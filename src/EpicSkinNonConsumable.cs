/*
 * Non-consumable cosmetic that reports epic rarity and the skins cosmetic type through its
 * interfaces, and is listed in the editor under Skin/Epic.
 */
using System;

[Serializable]
public class EpicSkinNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    #region Interfaces
    public Rarity Rarity
    {
        get { return Rarity.EPIC; }
    }

    public CosmeticType CosmeticType
    {
        get { return CosmeticType.SKINS; }
    }

    #endregion

    #region ECV
    public override string EditorItemTypeName
    {
        get { return "Skin/Epic"; }
    }

    #endregion

}
