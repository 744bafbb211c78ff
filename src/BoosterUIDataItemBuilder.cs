using System.Collections.Generic;

/// <summary>
/// Builds the booster machine's UI items from the item catalogue and the player's items.
/// </summary>
public class BoosterUIDataItemBuilder
{
    private GameConfigService m_gameConfigService;

    public BoosterUIDataItemBuilder(GameConfigService a_gameConfigService)
    {
        m_gameConfigService = a_gameConfigService;
    }

    /// <summary>
    /// The UI item of a_type: its consumable is the catalogue's first item of the booster's
    /// consumable class, valued at a_durationSeconds, and it is equipped when the player owns at
    /// least one of that class. The icon is not part of the item: the machine reads it from
    /// a_library by type when it shows the booster.
    /// </summary>
    public BoosterUIDataItem GetBoosterUiItem(BoosterType a_type, BoosterUILibrary a_library, float a_durationSeconds)
    {
        switch (a_type)
        {
            case BoosterType.BALLOON_STACK:
                return GetBoosterUiItem<BalloonStackConsumable>(a_type, a_durationSeconds);
            case BoosterType.JUMP_GLIDE:
                return GetBoosterUiItem<JumpGlideConsumable>(a_type, a_durationSeconds);
            case BoosterType.MONSTER_MINI:
                return GetBoosterUiItem<MonsterMiniConsumable>(a_type, a_durationSeconds);
            case BoosterType.STACK_FREEZE:
                return GetBoosterUiItem<StackFreezeConsumable>(a_type, a_durationSeconds);
            case BoosterType.TURBO_BOOST:
            default:
                return GetBoosterUiItem<TurboBoostConsumable>(a_type, a_durationSeconds);
        }
    }

    private BoosterUIDataItem GetBoosterUiItem<T>(BoosterType a_type, float a_durationSeconds) where T : GCConsumableGameItem
    {
        GameItemsConfig gameItemsConfig = m_gameConfigService.GameItemConfig;
        List<T> items = gameItemsConfig.GetItems<T>(GameItemsConfig.CurrencyTypeFilter.ALL);

        BoosterUIDataItem boosterUIDataItem = new BoosterUIDataItem();
        boosterUIDataItem.Type = a_type;
        boosterUIDataItem.IsEquipped = gameItemsConfig.GetNumConsumableOwned<T>() > 0;
        boosterUIDataItem.Consumable = new BoosterUIDataItem.BoosterConsumable();
        boosterUIDataItem.Consumable.Value = a_durationSeconds;
        boosterUIDataItem.Consumable.Item = items[0];

        return boosterUIDataItem;
    }
}
