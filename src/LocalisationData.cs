using I2.Loc;
using UnityEngine;

/// <summary>
/// Texts shared by several screens. Each member's term is its own name; the texts are in
/// Data/localisation.json.
/// </summary>
public class LocalisationData : ScriptableObject
{
    public LocalizedString PopupQuitAppTitle = "PopupQuitAppTitle";
    public LocalizedString PopupQuitAppDescription = "PopupQuitAppDescription";
    public LocalizedString PopupButtonNo = "PopupButtonNo";
    public LocalizedString PopupButtonYes = "PopupButtonYes";

    public LocalizedString NewDeliveriesNotificationTitle = "NewDeliveriesNotificationTitle";
    public LocalizedString NewDeliveriesNotificationBody = "NewDeliveriesNotificationBody";

    /// <summary>
    /// Format string: {0} is the discount number.
    /// </summary>
    public LocalizedString DiscountPercent = "DiscountPercent";

    /// <summary>
    /// Format string: {0} is the number of gems.
    /// </summary>
    public LocalizedString Gems = "Gems";

    /// <summary>
    /// Format string: {0} is the number of coins.
    /// </summary>
    public LocalizedString CoinsValue = "CoinsValue";

    public LocalizedString BestValue = "BestValue";
    public LocalizedString MostPopular = "MostPopular";
    public LocalizedString WatchAd = "WatchAd";

    public LocalizedString TutorialPopupFineStoryRun = "TutorialPopupFineStoryRun";
    public LocalizedString TutorialPopupDeliverPackages = "TutorialPopupDeliverPackages";
    public LocalizedString TutorialPopupEarnCoins = "TutorialPopupEarnCoins";
    public LocalizedString TutorialButtonOkay = "TutorialButtonOkay";
}
