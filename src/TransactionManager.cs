using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spends and gives the player's currencies and grants cosmetics, through the item catalogue.
/// m_currencyItems names the catalogue item that stands for one unit of each currency (Value 1).
/// </summary>
public class TransactionManager : MonoBehaviour
{
    [SerializeField]
    private List<GCGameItemReference> m_currencyItems = new List<GCGameItemReference>();

    private bool m_isSaveDue;

    private GameItemsConfig GameItemConfig
    {
        get { return ServiceLocator.GetService<GameConfigService>().GameItemConfig; }
    }

    /// <summary>
    /// Spends a_amount of currency T. False, and nothing spent, when less is owned. The spend is
    /// reported with its origin to the user-property analytics. a_saveImmediately writes the wallet
    /// at once; otherwise it is written at the end of the frame, with any other spend of the frame.
    /// </summary>
    public bool SpendAmountOfItem<T>(int a_amount, Origin a_origin, bool a_saveImmediately = false) where T : GCConsumableGameItem
    {
        if (!GameItemConfig.SpendConsumableItem(GetCurrencyItem<T>(), a_amount))
        {
            return false;
        }

        if (a_saveImmediately)
        {
            GameItemConfig.Save(false);
        }
        else
        {
            m_isSaveDue = true;
        }

        if (UserPropertyEventHelper.Instance != null)
        {
            UserPropertyEventHelper.Instance.OnConsumableGameItemSpent(typeof(T) + string.Empty, a_amount, a_origin);
        }

        return true;
    }

    /// <summary>
    /// Gives a_amount gold.
    /// </summary>
    public void GiveGold(int a_amount)
    {
        Give<GoldConsumable>(a_amount);
    }

    /// <summary>
    /// Gives a_amount gems.
    /// </summary>
    public void GiveGems(int a_amount)
    {
        Give<GemConsumable>(a_amount);
    }

    /// <summary>
    /// Gives a_amount engine upgrade tokens.
    /// </summary>
    public void GiveEngineUpgradeToken(int a_amount)
    {
        Give<TokenEngineConsumable>(a_amount);
    }

    /// <summary>
    /// Gives a_amount grip upgrade tokens.
    /// </summary>
    public void GiveGripUpgradeToken(int a_amount)
    {
        Give<TokenGripConsumable>(a_amount);
    }

    /// <summary>
    /// Gives a_amount suspension upgrade tokens.
    /// </summary>
    public void GiveSuspensionUpgradeToken(int a_amount)
    {
        Give<TokenSuspensionConsumable>(a_amount);
    }

    /// <summary>
    /// Gives a_amount handling upgrade tokens.
    /// </summary>
    public void GiveHandlingUpgradeToken(int a_amount)
    {
        Give<TokenHandlingConsumable>(a_amount);
    }

    /// <summary>
    /// Gives a_amount booster tokens.
    /// </summary>
    public void GiveBoosterToken(int a_amount)
    {
        Give<BoosterTokenConsumable>(a_amount);
    }

    /// <summary>
    /// Grants every cosmetic of type a_cosmeticType and rarity a_rarity in the catalogue; NONE
    /// matches any type or any rarity.
    /// </summary>
    public void PurchaseAllCosmetics(CosmeticType a_cosmeticType, Rarity a_rarity)
    {
        GameItemsConfig gameItemConfig = GameItemConfig;
        foreach (GCNonConsumableGameItem item in gameItemConfig.GetItems<GCNonConsumableGameItem>(GameItemsConfig.CurrencyTypeFilter.ALL))
        {
            ICosmeticItem cosmeticItem = item as ICosmeticItem;
            IRarityItem rarityItem = item as IRarityItem;
            if (cosmeticItem != null && rarityItem != null
                && (a_cosmeticType == CosmeticType.NONE || cosmeticItem.CosmeticType == a_cosmeticType)
                && (a_rarity == Rarity.NONE || rarityItem.Rarity == a_rarity))
            {
                gameItemConfig.PurchaseNonConsumableItem(item, null, true, false);
            }
        }
    }

    private void LateUpdate()
    {
        if (m_isSaveDue)
        {
            m_isSaveDue = false;
            GameItemConfig.Save(false);
        }
    }

    private void Give<T>(int a_amount) where T : GCConsumableGameItem
    {
        GameItemConfig.PurchaseConsumableItem(GetCurrencyItem<T>(), null, a_amount, true, false);
    }

    /// <summary>
    /// The catalogue item of m_currencyItems that is a T.
    /// </summary>
    private T GetCurrencyItem<T>() where T : GCConsumableGameItem
    {
        foreach (GCGameItemReference currencyItem in m_currencyItems)
        {
            T item = GameItemConfig.GetItem<T>(currencyItem.m_itemID);
            if (item != null)
            {
                return item;
            }
        }

        return null;
    }
}
