/*
 * Non-consumable cosmetic that reports common rarity and the skins cosmetic type through its
 * interfaces, and is listed in the editor under Skin/Common.
 */
using System;

[Serializable]
public class CommonSkinNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    #region Interfaces
    public Rarity Rarity
    {
        get { return Rarity.COMMON; }
    }

    public CosmeticType CosmeticType
    {
        get { return CosmeticType.SKINS; }
    }

    #endregion

    #region ECV
    public override string EditorItemTypeName
    {
        get { return "Skin/Common"; }
    }

    #endregion

}
