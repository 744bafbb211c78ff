using System.Collections.Generic;
using PriraRen.Skeleton.Analytics.Managers;

/// <summary>
/// The game's analytics vocabulary. Every event and user property goes to the analytics manager,
/// named by its enum member in lower case ("LOOTBOX_AD_UNLOCK" is sent as "lootbox_ad_unlock").
/// </summary>
public class AnalyticsHelper
{
    public enum BeanUserProperty
    {
        INT_ADS_COMPLETED,
        REWARDED_ADS_COMPLETED,
        TOTAL_LOOTBOXES_OPENED,
        REQUEST_ATTEMPTS_COUNT,
        IAP_COUNT,
        USD_SPENT,
        TOTAL_COSMETICS_UNLOCKED,
        GEMS_SPENT_COUNT,
        CURRENT_GEMS,
        CURRENT_COINS,
        ENGINE_LEVEL,
        HANDLING_LEVEL,
        SUSPENSION_LEVEL,
        GRIP_LEVEL
    }

    public enum EventName
    {
        LOOTBOX_AD_UNLOCK,
        SPEND_VIRTUAL_CURRENCY,
        EARN_NON_CONSUMABLE,
        EARN_VIRTUAL_CURRENCY,
        BOOSTER_PURCHASED,
        ONBOARDING_STEP,
        SCREEN_VIEW
    }

    public enum OnboardingStep
    {
        SECOND_DELIVERY_COMPLETE,
        THIRD_DELIVERY_COMPLETE,
        LEVEL_UP,
        BOOSTER_MACHINE_UNLOCKED
    }

    public enum ScreenName
    {
        VEHICLE_UPGRADES,
        VEHICLE_COSMETICS
    }

    private const string c_boosterTypeParameter = "booster_type";
    private const string c_purchaseTypeParameter = "purchase_type";
    private const string c_stepParameter = "step";
    private const string c_screenNameParameter = "screen_name";

    private static AnalyticsHelper s_instance;

    /// <summary>
    /// The one helper, created on first use.
    /// </summary>
    public static AnalyticsHelper Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new AnalyticsHelper();
            }

            return s_instance;
        }
    }

    /// <summary>
    /// How the last run failed.
    /// </summary>
    public static RunResult LastFailResult { get; set; }

    /// <summary>
    /// Sets a user property to a_value.
    /// </summary>
    public static void SetUserProperty(BeanUserProperty a_property, string a_value)
    {
        AnalyticsManager.Instance.SetUserProperty(a_property.ToString().ToLower(), a_value);
    }

    /// <summary>
    /// Logs an event with its parameters.
    /// </summary>
    public void LogEvent(EventName a_eventName, Dictionary<string, object> a_parameters)
    {
        AnalyticsManager.Instance.LogEvent(a_eventName.ToString().ToLower(), a_parameters);
    }

    /// <summary>
    /// Logs booster_purchased with the booster (booster_type) and how it was paid (purchase_type).
    /// </summary>
    public void LogBoosterPurchased(BoosterType a_boosterType, BoosterMachineButtonType a_buttonType)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(c_boosterTypeParameter, a_boosterType.ToString().ToLower());
        parameters.Add(c_purchaseTypeParameter, a_buttonType.ToString().ToLower());
        LogEvent(EventName.BOOSTER_PURCHASED, parameters);
    }

    /// <summary>
    /// Logs onboarding_step with the step reached (step).
    /// </summary>
    public void LogOnboardingStep(OnboardingStep a_step)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(c_stepParameter, a_step.ToString().ToLower());
        LogEvent(EventName.ONBOARDING_STEP, parameters);
    }

    /// <summary>
    /// Logs screen_view with the screen now shown (screen_name).
    /// </summary>
    public void UpdateScreen(ScreenName a_screenName)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add(c_screenNameParameter, a_screenName.ToString().ToLower());
        LogEvent(EventName.SCREEN_VIEW, parameters);
    }
}
