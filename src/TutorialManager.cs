/*
 * Tracks onboarding tutorial progress by mapping each TutorialStep to a game item id from the game
 * config. A step counts as complete when the player owns that item, and completing a step
 * purchases it. Awake looks up the services and builds the map, so the public methods need Awake
 * to have run. The show methods check completion to decide whether to open a popup or send a
 * SHOW_TUTORIAL_TIP message. Popup buttons mark steps complete or raise events, and run results
 * advance the delivery steps and choose the loot box for special packages.
 */
using System;
using System.Collections.Generic;
using IxvoVia.PopupManager;
using I2.Loc;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    [SerializeField]
    private LocalisationData m_localisationData;

    private PopUpConfig m_largePopUp;
    private PopUpConfig m_largeOverlay;
    
    private GameConfigService m_gameConfigService;
    private MessageService m_messageService;
    
    /// <summary>
    /// Filled once in InitialiseItems. Indexing with a step that was not added there throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<TutorialStep, string> m_tutorials;

    /// <summary>
    /// Raised from the private popup handlers, each null-checked first, so having no subscribers is
    /// allowed.
    /// </summary>
    public event Action TutorialStoryRunOkayPressed;
    public event Action TutorialRequestPressed;
    public event Action TutorialLostPackagePressed;
    public event Action TutorialShopPressed;
    public event Action TutorialUpgradesPressed;

    public bool IsRetryFromTutorial { get; set; }

    #region UnityLifecycle

    void Awake()
    {
        // The services must be fetched before InitialiseItems, because it reads TutorialItems from
        // GameConfig.
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_messageService = ServiceLocator.GetService<MessageService>();

        InitialiseItems();
        InitialisePopups();
    }

    #endregion

    #region Public

    /// <summary>
    /// Only four steps also log an onboarding analytics step. Every step, including those four, is
    /// then recorded by purchasing its item.
    /// </summary>
    public void SetComplete(TutorialStep a_tutorialComplete)
    {
        switch (a_tutorialComplete)
        {
            case TutorialStep.ORDER_DELIVERY_TIP:
            {
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.SECOND_DELIVERY_COMPLETE);
                break;
            }
            case TutorialStep.ORDER_SPECIAL_DELIVERY:
            {
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.THIRD_DELIVERY_COMPLETE);
                break;
            }
            case TutorialStep.LEVEL_UP:
            {
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.LEVEL_UP);
                break;
            }
            case TutorialStep.BOOSTER_MACHINE:
            {
                AnalyticsHelper.Instance.LogOnboardingStep(AnalyticsHelper.OnboardingStep.BOOSTER_MACHINE_UNLOCKED);
                break;
            }
        }
        
        // Owning this item is what IsComplete reads back, so completion persists through the item
        // config.
        string key = m_tutorials[a_tutorialComplete];
        PurchaseItem(key);
    }

    public bool IsComplete(TutorialStep a_tutorialComplete)
    {
        string key = m_tutorials[a_tutorialComplete];
        return m_gameConfigService.GameItemConfig.IsItemOwned(key);
    }

    /// <summary>
    /// Returns true only if every mapped step's item is owned. The loop does not stop early, but
    /// the result is the same.
    /// </summary>
    public bool IsComplete()
    {
        bool isComplete = true;
        
        foreach (var tutorial in m_tutorials)
        {
            if (!IsComplete(tutorial.Key))
            {
                isComplete = false;
            }
        }

        return isComplete;
    }
    
    /// <summary>
    /// Marks five steps complete, and three of them log analytics on the way.
    /// ORDER_SPECIAL_CLEARED, SECOND_SPECIAL_DELIVERY and BOOSTER_MACHINE are left unchanged.
    /// </summary>
    public void ClearPreLevelTwoTutorials()
    {
        SetComplete(TutorialStep.LEVEL_UP);
        SetComplete(TutorialStep.ORDER_BOARD_TIP_POPUP);
        SetComplete(TutorialStep.ORDER_DELIVERY_TIP);
        SetComplete(TutorialStep.ORDER_SPECIAL_DELIVERY);
        SetComplete(TutorialStep.STORY_RUN);
    }

    /// <summary>
    /// Unlike the other popups, this one opens without a completion check. Its Okay button raises
    /// TutorialStoryRunOkayPressed but does not mark STORY_RUN complete itself.
    /// </summary>
    public void ShowStoryRunPopup()
    {
        PopUpConfig config = new PopUpConfig();
        config.m_dressingType = PopupDressingType.TUTORIAL_STORY_RUN_POPUP;
        config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        config.SetBodyText(m_localisationData.TutorialPopupFineStoryRun);
        config.m_priority = PopUpPriority.MEDIUM;
        config.m_secondButton = new PopUpButtonConfig(m_localisationData.TutorialButtonOkay, OnStoryOkayPressed, PopUpButtonColor.GREEN);

        PopUpManager.Instance.OpenPopUp(config);
    }

    /// <summary>
    /// Okay marks this step complete and immediately tries the delivery tip, which now passes its
    /// board-tip check.
    /// </summary>
    public void ShowOrderBoardTipPopup()
    {
        if (!IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP))
        {
            PopUpConfig config = new PopUpConfig();
            config.m_dressingType = PopupDressingType.TUTORIAL_ORDER_BOARD_TIP;
            config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
            config.SetTitleText(m_localisationData.TutorialPopupDeliverPackages);
            config.SetBodyText(m_localisationData.TutorialPopupEarnCoins);
            config.m_priority = PopUpPriority.HIGH;
            config.m_secondButton = new PopUpButtonConfig(m_localisationData.TutorialButtonOkay, OnOrderBoardTipOkayPressed, PopUpButtonColor.GREEN);

            PopUpManager.Instance.OpenPopUp(config);
        }
    }

    /// <summary>
    /// Shown only once the board tip is done and the first delivery is not.
    /// </summary>
    public void ShowOrderDeliveryTip()
    {
        if (!IsComplete(TutorialStep.ORDER_DELIVERY_TIP))
        {
            if (IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP))
            {
                m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.ORDER_DELIVERY);
            }
        }
    }

    /// <summary>
    /// The special tip follows the board tip and the first delivery, and is shown until the special
    /// delivery is done.
    /// </summary>
    public void ShowOrderSpecialTip()
    {
        if (IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && IsComplete(TutorialStep.ORDER_BOARD_TIP_POPUP) && !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.ORDER_SPECIAL);
        }
    }

    /// <summary>
    /// The level-up tip waits for both the first delivery and the special delivery.
    /// </summary>
    public void ShowLevelUpTip()
    {
        if (!IsComplete(TutorialStep.ORDER_DELIVERY_TIP) || !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            return;
        }

        if (!IsComplete(TutorialStep.LEVEL_UP))
        {
            m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.UPGRADE_LEVEL);
        }
    }

    /// <summary>
    /// Okay marks BOOSTER_MACHINE complete, which also logs BOOSTER_MACHINE_UNLOCKED.
    /// </summary>
    public void ShowBoosterTipPopup()
    {
        if (!IsComplete(TutorialStep.BOOSTER_MACHINE))
        {
            PopUpConfig config = new PopUpConfig();
            config.m_dressingType = PopupDressingType.TUTORIAL_BOOSTERS;
            config.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
            config.SetTitleText(m_localisationData.TutorialPopupDeliverPackages);
            config.SetBodyText(m_localisationData.TutorialPopupEarnCoins);
            config.m_priority = PopUpPriority.HIGH;
            config.m_secondButton = new PopUpButtonConfig(m_localisationData.TutorialButtonOkay, OnBoosterTipOkayPressed, PopUpButtonColor.GREEN);

            PopUpManager.Instance.OpenPopUp(config);
        }
    }

    /// <summary>
    /// Completions advance in order. The first run completion marks ORDER_DELIVERY_TIP whatever the
    /// package is. The next special package marks ORDER_SPECIAL_DELIVERY and the one after that
    /// marks SECOND_SPECIAL_DELIVERY. Non-special packages after the first delivery, and special
    /// packages after the second, change nothing.
    /// </summary>
    public void WorkOrderCompletedViaRun(bool a_isSepecialPackage)
    {
        if (!IsComplete(TutorialStep.ORDER_DELIVERY_TIP))
        {
            SetComplete(TutorialStep.ORDER_DELIVERY_TIP);
        }
        else if (IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY) && a_isSepecialPackage)
        {
            SetComplete(TutorialStep.ORDER_SPECIAL_DELIVERY);
        }
        //Second special delivery completed
        else if (!IsComplete(TutorialStep.SECOND_SPECIAL_DELIVERY) && a_isSepecialPackage)
        {
            SetComplete(TutorialStep.SECOND_SPECIAL_DELIVERY);
        }
    }

    /// <summary>
    /// Mirrors WorkOrderCompletedViaRun. After the first delivery, a special package is
    /// TUTORIAL_BOX, and after the first special one it is TUTORIAL_BOX_2. Before any delivery, or
    /// after the second special package, it is SPECIAL_DELIVERY.
    /// </summary>
    public LootBoxType GetSpecialPackageType()
    {
        if (IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && !IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY))
        {
            return LootBoxType.TUTORIAL_BOX;
        }
        else if (IsComplete(TutorialStep.ORDER_SPECIAL_DELIVERY) && !IsComplete(TutorialStep.SECOND_SPECIAL_DELIVERY))
        {
            return LootBoxType.TUTORIAL_BOX_2;
        }
        else
        {
            return LootBoxType.SPECIAL_DELIVERY;
        }
    }

    /// <summary>
    /// Sending NONE on the same message id that shows tips hides them.
    /// </summary>
    public void HideTips()
    {
        m_messageService.Send("SHOW_TUTORIAL_TIP", TutorialTip.NONE);
    }

    #endregion
    
    #region Private

    private void OnUpgradesPressed()
    {
        if (TutorialUpgradesPressed != null)
        {
            TutorialUpgradesPressed();
        }
    }

    private void OnShopPressed()
    {
        if (TutorialShopPressed != null)
        {
            TutorialShopPressed();
        }
    }

    private void OnStoryOkayPressed()
    {
        if (TutorialStoryRunOkayPressed != null)
        {
            TutorialStoryRunOkayPressed();
        }
    }

    private void OnOrderBoardTipOkayPressed()
    {
        SetComplete(TutorialStep.ORDER_BOARD_TIP_POPUP);
        ShowOrderDeliveryTip();
    }

    /// <summary>
    /// The step is marked complete before listeners run, so they already see it as complete.
    /// </summary>
    private void OnRequestPressed()
    {
        SetComplete(TutorialStep.ORDER_SPECIAL_DELIVERY);
        if (TutorialRequestPressed != null)
        {
            TutorialRequestPressed();
        }
    }

    private void OnBoosterTipOkayPressed()
    {
        SetComplete(TutorialStep.BOOSTER_MACHINE);        
    }

    /// <summary>
    /// Builds two base configs with large-popup and large-overlay dressing at medium priority.
    /// </summary>
    private void InitialisePopups()
    {
        m_largePopUp = new PopUpConfig();
        m_largePopUp.m_dressingType = PopupDressingType.GENERIC_LARGE_POPUP;
        m_largePopUp.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        m_largePopUp.m_priority = PopUpPriority.MEDIUM;

        m_largeOverlay = new PopUpConfig();
        m_largeOverlay.m_dressingType = PopupDressingType.GENERIC_LARGE_OVERLAY;
        m_largeOverlay.m_closingOptions = PopUpClosingOption.TAP_DECISION_BUTTONS;
        m_largeOverlay.m_priority = PopUpPriority.MEDIUM;
    }

    private void PurchaseItem(string a_itemID)
    {
        // The cast throws InvalidCastException if the configured item is not a
        // GCNonConsumableGameItem.
        GCNonConsumableGameItem item = (GCNonConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(a_itemID);
        m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(item, null, true, true);
    }

    /// <summary>
    /// Each step is added once. Dictionary.Add would throw on a duplicate step, so adding a step
    /// means adding one line here.
    /// </summary>
    private void InitialiseItems()
    {
        m_tutorials = new Dictionary<TutorialStep, string>();

        TutorialItems items = m_gameConfigService.GameConfig.TutorialItems;

        m_tutorials.Add(TutorialStep.STORY_RUN, items.StoryRun.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_BOARD_TIP_POPUP, items.OrderBoardTip.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_DELIVERY_TIP, items.OrderDelivery.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_SPECIAL_DELIVERY, items.OrderSpecial.m_itemID);
        m_tutorials.Add(TutorialStep.ORDER_SPECIAL_CLEARED, items.SpecialCleared.m_itemID);
        m_tutorials.Add(TutorialStep.LEVEL_UP, items.LevelUp.m_itemID);
        m_tutorials.Add(TutorialStep.SECOND_SPECIAL_DELIVERY, items.SecondSpecial.m_itemID);
        m_tutorials.Add(TutorialStep.BOOSTER_MACHINE, items.BoosterMachine.m_itemID);
    }

    #endregion
}
