/*
 * Drives the booster machine's crafting flow. The purchase button type decides whether gems or
 * tokens are spent through the transaction manager or an advert is requested over the message
 * service, and each successful path ends in AddBooster. AddBooster draws a random booster from the
 * pool handed in by SetBoosterUIItemsPool, announces it with an animation trigger, disables the
 * purchase buttons and shows its sprite. A shared slot index, m_currentBoosterIconIndex, selects
 * which icon, delivery trigger and stacking object is used, and it is compared against how many
 * boosters the player's level allows. A non-empty pool must be set before the first draw, and
 * SetBoosterIconStackingState is what advances the slot index.
 */
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.UI;

public class BoosterMachineManager : MonoBehaviour
{
    #region exposed variables public
	[SerializeField]
	private PopupConfiguration m_popupConfiguration;

    [SerializeField]
    private BoosterMachineButtonsUIItemBuilder m_boosterMachineButtonsUIItemBuilder;

    [SerializeField]
    private BoosterUILibrary m_boosterUILibrary;

    [SerializeField]
    private TransactionManager m_transactionManager;

    /// <summary>
    /// Awake points this at WatchedAdSuccessfully, and CraftPowerUp sends it along with the advert
    /// message so that whoever handles that message can call back with the same container.
    /// </summary>
    public WatchAdSuccess m_watchAdSuccess;

    #endregion

    #region pivate fields

    private List<BoosterUIDataItem> m_powerUpData = new List<BoosterUIDataItem>();

    /// <summary>
    /// Pool that random draws pick from. SetBoosterUIItemsPool replaces the reference with the
    /// caller's list, so each later Remove shrinks that same list object.
    /// </summary>
    private List<BoosterUIDataItem> m_poolOfBoosterUIItems = new List<BoosterUIDataItem>();

    /// <summary>
    /// Slot index of the next booster icon, starting at 0. It indexes icon lists, delivery triggers
    /// and stacking objects, and it only changes through SetBoosterIconStackingState or
    /// SetCurrentBoosterIconIndex.
    /// </summary>
    private int m_currentBoosterIconIndex;

    /// <summary>
    /// Number of slots the player can fill. It starts at 2 and is recomputed by
    /// IsPurchaseButtonsEnabled as the smaller of the available boosters and
    /// GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE.
    /// </summary>
    private int m_amountOfPowerupsPossibleToEquip = 2;

    private MessageService m_messageService;
    private GameBalanceService m_gameBalanceService;
    private GameConfigService m_gameConfigService;

    /// <summary>
    /// Last booster drawn. SetUnlockedIconSprite reads its Type, so a draw must happen before the
    /// sprite is set.
    /// </summary>
    private BoosterUIDataItem m_chosenPowerUpData;
    private LevelupRewardData m_levelupRewardData;
	#endregion

    #region unity events
    void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

        m_messageService = ServiceLocator.GetService<MessageService>();

        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();

        // Any value assigned before Awake is replaced here, so the advert path calls back into
        // WatchedAdSuccessfully unless the field is reassigned later.
        m_watchAdSuccess = WatchedAdSuccessfully;
    }
    #endregion

    #region public functions

    public List<BoosterButtonUIDataItem> GetBoosterPurchaseButtonUIItems(LevelupRewardData a_levelupRewardData,
        GamePlayerService a_gamePlayerService)
    {
        var isEnabled = IsPurchaseButtonsEnabled(a_levelupRewardData, a_gamePlayerService);

        return m_boosterMachineButtonsUIItemBuilder.GetBoosterPurchaseButtonUIItems(isEnabled);
    }

    public BoosterUIDataItem GetRandomBooster()
    {
        // The previous pick is removed before drawing, so a draw never returns the item it just
        // replaced, while the very first draw leaves the pool intact. Example: with pool {A,B,C},
        // a first draw of B keeps three items, and the second draw removes B and picks from {A,C}.
        if (m_chosenPowerUpData != null)
        {
            m_poolOfBoosterUIItems.Remove(m_chosenPowerUpData);
        }

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count-1. An empty pool leaves no valid index.
        m_chosenPowerUpData = m_poolOfBoosterUIItems[Random.Range(0, m_poolOfBoosterUIItems.Count)];

        return m_chosenPowerUpData;
    }

    public void SetBoosterUIItemsPool(List<BoosterUIDataItem> a_unequippedUiItems)
    {
        m_poolOfBoosterUIItems = a_unequippedUiItems;
    }

    /// <summary>
    /// Gem and token purchases spend their balance cost immediately. The advert path only sends a
    /// message and adds the booster later through the callback. Any other button type does nothing.
    /// </summary>
    public void CraftPowerUp(CraftableBoosterDataItem a_craftablePowerupContainer)
    {
        switch (a_craftablePowerupContainer.BoosterMachineButtonType)
        {
            case BoosterMachineButtonType.Gem:
                {
                    CraftPowerUp<GemConsumable>(a_craftablePowerupContainer,
                        m_gameBalanceService.Data.GemCostToPurchasePowerup);
                }
                break;

            case BoosterMachineButtonType.Token:
                {
                    CraftPowerUp<BoosterTokenConsumable>(a_craftablePowerupContainer,
                        m_gameBalanceService.Data.TokenCostToPurchasePowerup);
                }
                break;

            case BoosterMachineButtonType.Advert:
                {
                    m_messageService.Send("WATCH_ADVERT_TO_GET_POWERUP", m_watchAdSuccess, a_craftablePowerupContainer);
                }
                break;
        }
    }

    private void PurchasedWithToken(BoosterTokenManager a_boosterTokenManager)
    {
        // Starts token regeneration on the token manager attached to the pressed machine item.
        a_boosterTokenManager.SetBoosterTokenTimer();
    }

    private void WatchedAdSuccessfully(CraftableBoosterDataItem a_craftablePowerupContainer)
    {
        AddBooster(a_craftablePowerupContainer);
    }

    /// <summary>
    /// T selects the currency, and the typeof checks choose the side effects. A token spend
    /// restarts the token timer, and a gem spend plays the purchase sound; both then add a booster.
    /// A failed spend is reported only for gems, with the cost as the payload, while a failed token
    /// spend is silent.
    /// </summary>
    private void CraftPowerUp<T>(CraftableBoosterDataItem a_craftableBoosterDataItem, int a_costToPurchase)
        where T : GCConsumableGameItem
    {
        if (m_transactionManager.SpendAmountOfItem<T>(a_costToPurchase, Origin.PURCHASE_BOOSTER))
        {
            if (typeof(T) == typeof(BoosterTokenConsumable))
            {
                PurchasedWithToken(a_craftableBoosterDataItem.BoosterTokenManager);
            }

            if (typeof(T) == typeof(GemConsumable))
            {
                m_messageService.Send("SFX_PLAY_PURCHASE");
            }

            AddBooster(a_craftableBoosterDataItem);
        }
        else if (typeof(T) == typeof(GemConsumable))
        {
            m_messageService.Send("PLAYER_HAS_INSUFFICIENT_GEMS", a_costToPurchase);
        }
    }

    private void AddBooster(CraftableBoosterDataItem a_craftableBoosterDataItem)
    {
        // Draw first, because the message, the sprite update and the analytics below all use this
        // pick.
        var chosenPowerUpData = GetRandomBooster();

        m_messageService.Send("CRAFT_POWER_UP_PURCHASE_REQUEST", chosenPowerUpData,
            GetWhichBoosterAnimationToTrigger(a_craftableBoosterDataItem.BoosterMachineButtonType,
                a_craftableBoosterDataItem.AnimationTriggers));

        // All three purchase buttons are locked here and stay locked until SetButtonsInteractable
        // enables them again.
        SetBoosterButtonsInteractable(a_craftableBoosterDataItem.TokenButton, false);
        SetBoosterButtonsInteractable(a_craftableBoosterDataItem.AdButton, false);
        SetBoosterButtonsInteractable(a_craftableBoosterDataItem.GemButton, false);

        SetUnlockedIconSprite(a_craftableBoosterDataItem.UnlockedPowerUpIcon, a_craftableBoosterDataItem.BoosterIcons);

        AnalyticsHelper.Instance.LogBoosterPurchased(chosenPowerUpData.Type, a_craftableBoosterDataItem.BoosterMachineButtonType);
    }

    public void SetCurrentBoosterIconIndex(int a_amount)
    {
        m_currentBoosterIconIndex = a_amount;
    }

    /// <summary>
    /// Also stores the slot cap that SetButtonsInteractable later reads, so call this first.
    /// Example: with one available booster and a constant of at least 1, the cap is 1, so only slot
    /// index 0 returns true.
    /// </summary>
    public bool IsPurchaseButtonsEnabled(LevelupRewardData a_levelupRewardData, GamePlayerService a_gamePlayerService)
    {
        var boostersUnlockable = a_levelupRewardData.GetAvailableBoosters(a_gamePlayerService.GetPlayerLevel());

        m_amountOfPowerupsPossibleToEquip = boostersUnlockable.Count >= GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE
            ? GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE
            : boostersUnlockable.Count;

        if (m_currentBoosterIconIndex < m_amountOfPowerupsPossibleToEquip)
        {
            return true;
        }

        return false;
    }

    public int GetBoosterDeliveryTrigger(int[] a_deliveryTriggers)
    {
        // The array needs an entry for every slot index the machine can reach.
        return a_deliveryTriggers[m_currentBoosterIconIndex];
    }

    /// <summary>
    /// Toggles every stacking object from the current slot down to slot 0, then advances the index
    /// whatever a_state is. Example: at index 1 it toggles objects 1 and 0, then the index becomes
    /// 2.
    /// </summary>
    public void SetBoosterIconStackingState(bool a_state, List<GameObject> a_boosterGameObjects)
    {
        for (int i = m_currentBoosterIconIndex; i >= 0; i--)
        {
            a_boosterGameObjects[i].gameObject.SetActive(a_state);
        }

        m_currentBoosterIconIndex++;
    }

    public void SetButtonsInteractable(Button a_tokenButton, Button a_adButton, Button a_gemButton, bool a_state,
        Button a_goButton)
    {
        // While slots remain, the token button needs at least one owned token as well as a_state,
        // and the ad and gem buttons follow a_state alone. Once the slots are full, only the go
        // button changes and the purchase buttons keep their current state.
        if (m_currentBoosterIconIndex < m_amountOfPowerupsPossibleToEquip)
        {
            var tokenButtonIsInteractable = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BoosterTokenConsumable>() > 0;

            SetBoosterButtonsInteractable(a_tokenButton, a_state && tokenButtonIsInteractable);
            SetBoosterButtonsInteractable(a_adButton, a_state);
            SetBoosterButtonsInteractable(a_gemButton, a_state);
        }
        else
        {
            SetBoosterButtonsInteractable(a_goButton, a_state);
        }
    }

    /// <summary>
    /// Puts the drawn booster's sprite both on the unlocked popup image and on the icon at the
    /// current slot.
    /// </summary>
    public void SetUnlockedIconSprite(Image a_powerUpUnlockedImage, List<Image> a_boosterIcons)
    {
        var sprite = GetIconSprite(m_chosenPowerUpData.Type);

        a_powerUpUnlockedImage.sprite = sprite;
        var powerUpIcon = GetCurrentPowerUpIcon(a_boosterIcons);
        powerUpIcon.sprite = sprite;
    }

    private Image GetCurrentPowerUpIcon(List<Image> a_boosterIcons)
    {
        return a_boosterIcons[m_currentBoosterIconIndex];
    }

    private Sprite GetIconSprite(BoosterType a_boosterType)
    {
        return m_boosterUILibrary.GetSpriteByType(a_boosterType);
    }

    private void SetBoosterButtonsInteractable(List<Button> a_buttons, bool a_state)
    {
        a_buttons.ForEach(i => i.interactable = a_state);
    }

    private void SetBoosterButtonsInteractable(Button a_button, bool a_state)
    {
        a_button.interactable = a_state;
    }

    private int GetWhichBoosterAnimationToTrigger(BoosterMachineButtonType a_buttonType, int[] a_animationTriggers)
    {
        // The enum is cast to an int to index the array, so the trigger order must match the
        // declaration order of BoosterMachineButtonType.
        return a_animationTriggers[((int)a_buttonType)];
    }
    #endregion
}
