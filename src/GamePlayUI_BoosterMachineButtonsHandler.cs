/*
 * Declares the BoosterMachineButtonType values and CraftableBoosterDataItem, a plain holder that
 * groups one booster type with its token, ad and gem buttons, icons, animation trigger IDs and an
 * optional token manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// NONE is first, so it is the default value; the first six after it are upper case, while Gem,
/// Token and Advert are Pascal case.
/// </summary>
public enum BoosterMachineButtonType
{
    NONE,
    MAGNET,
    BALLOON_STACK,
    TIME_FREEZE,
    GLIDE,
    TURBO_BOOST,
    JUMPER,
    Gem,
    Token,
    Advert
}
public class CraftableBoosterDataItem
{
    public BoosterMachineButtonType BoosterMachineButtonType;
    public Button TokenButton;
    public Button AdButton;
    public Button GemButton;
    public Image UnlockedPowerUpIcon;
    public List<Image> BoosterIcons;
    public BoosterTokenManager BoosterTokenManager;
    public int[] AnimationTriggers;

    /// <summary>
    /// Only the token manager is optional and defaults to null; every other reference is stored as
    /// passed, with no null check.
    /// </summary>
    public CraftableBoosterDataItem(BoosterMachineButtonType a_boosterMachineButtonType, Button a_tokenButton, Button a_adButton, Button a_gemButton, Image a_unlockedPowerUpIcon, List<Image> a_boosterIcons, int[] a_animationTriggers, BoosterTokenManager a_boosterTokenManager = null)
    {
        BoosterMachineButtonType = a_boosterMachineButtonType;
        TokenButton = a_tokenButton;
        AdButton = a_adButton;
        GemButton = a_gemButton;
        UnlockedPowerUpIcon = a_unlockedPowerUpIcon;
        BoosterIcons = a_boosterIcons;
        AnimationTriggers = a_animationTriggers;
        BoosterTokenManager = a_boosterTokenManager;
    }
}
