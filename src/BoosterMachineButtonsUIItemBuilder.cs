using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the booster machine's purchase buttons.
/// </summary>
public class BoosterMachineButtonsUIItemBuilder : MonoBehaviour
{
    /// <summary>
    /// One item per way to pay, in the order Gem, Token, Advert, each enabled when a_isEnabled is.
    /// </summary>
    public List<BoosterButtonUIDataItem> GetBoosterPurchaseButtonUIItems(bool a_isEnabled)
    {
        List<BoosterButtonUIDataItem> buttonItems = new List<BoosterButtonUIDataItem>();

        BoosterMachineButtonType[] buttonTypes =
        {
            BoosterMachineButtonType.Gem,
            BoosterMachineButtonType.Token,
            BoosterMachineButtonType.Advert
        };

        foreach (BoosterMachineButtonType buttonType in buttonTypes)
        {
            BoosterButtonUIDataItem buttonItem = new BoosterButtonUIDataItem();
            buttonItem.ButtonType = buttonType;
            buttonItem.IsEnabled = a_isEnabled;
            buttonItems.Add(buttonItem);
        }

        return buttonItems;
    }
}
