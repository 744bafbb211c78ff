/*
 * Runs the upgrade checks, the vehicle upgrade and cosmetics panels, the vehicle skin display with
 * its screenshot sharing, the tutorial steps and the ratings popup. Components are built with
 * Create, with their private fields set by reflection. Fill gives every field left null a new
 * GameObject or component, so the panels run without a scene. Results are read back as compact
 * strings: Flags turns parameters, interactability and active states into + and -, Progress lists
 * the token and gold texts with their marks, and Trail reports the newest particle trail. Listen
 * captures messages and LastEvent reads analytics, so most assertions compare one joined string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AssetBundleManagement;
using I2.Loc;
using IxvoVia.PopupManager;
using PriraRen.Skeleton.Analytics.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Upgrades, vehicle panels, tutorial, ratings popup, screenshot sharing.
/// </summary>
public class UpgradesTutorialTests : GameTest
{
    /// <summary>
    /// The four upgrade token item ids. GetTokensOwned and the progress display's lists follow this
    /// order.
    /// </summary>
    private static readonly string[] s_tokens = { "token_engine", "token_handling", "token_suspension", "token_grip" };

    private static void Grant(string a_id, int a_quantity)
    {
        // Adds a_quantity of the consumable with this id. In the first test, these grants and the
        // spends are what make the upgrade manager send its check message.
        Items.PurchaseConsumableItem((GCConsumableGameItem)Items.GetItemData(a_id), null, a_quantity, true);
    }

    /// <summary>
    /// Collects the first argument of each message sent under this name, in order. The subscription
    /// stays for the rest of the test.
    /// </summary>
    private static List<object> Listen(string a_message)
    {
        List<object> sent = new List<object>();
        ServiceLocator.GetService<MessageService>().Subscribe(a_message, a_data => sent.Add(a_data.FirstOrDefault()));
        return sent;
    }

    private static string LastEvent()
    {
        // Joins the values of the most recent analytics event, so a test can compare them as one
        // string.
        return string.Join(",", AnalyticsManager.Instance.LoggedEvents.Last().Value.Values);
    }

    // "+" or "-" per name: an Animator's parameter, a Button field's interactable, else whether the field's object is active.
    private static string Flags(object a_target, params string[] a_names)
    {
        // Button is checked before Component, so a Button field reports whether it is
        // interactable, not whether its object is active.
        return string.Concat(a_names.Select(n => !n.StartsWith("m_") ? ((Animator)a_target).GetBool(Animator.StringToHash(n)) : GetField<object>(a_target, n) is Button b
            ? b.interactable : GetField<object>(a_target, n) is Component c ? c.gameObject.activeSelf : GetField<GameObject>(a_target, n).activeSelf).Select(v => v ? "+" : "-"));
    }

    // Gives each unset GameObject or component field a new object of its own, as the scene does.
    private static void Fill(object a_target)
    {
        // Only instance non-public fields that are still null are given objects, so fields set
        // earlier in the Create callback, such as the progress display, are kept.
        foreach (FieldInfo field in a_target.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.GetValue(a_target) == null))
        {
            GameObject gameObject = new GameObject(field.Name);
            if (typeof(Component).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(GameObject))
            {
                // A component of the field's exact type is added through the generic AddComponent,
                // because that type is only known at run time.
                field.SetValue(a_target, field.FieldType == typeof(GameObject) ? gameObject : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(gameObject, null));
            }
        }
    }

    private static UpgradeManager CreateUpgradeManager()
    {
        // The level-up data supplies the token and gold costs that the upgrade item reports.
        return Create<UpgradeManager>(m => SetField(m, "m_levelupRewardData", LoadAsset<LevelupRewardData>("levelup_rewards.json")));
    }

    private static UpgradesPanel CreateUpgradesPanel()
    {
        // The display gets one text and one complete mark per token so its lists line up with
        // s_tokens; the gold text and gold mark come from Fill.
        UpgradeProgressDisplay progress = Create<UpgradeProgressDisplay>(d =>
        {
            SetField(d, "m_tokenTexts", s_tokens.Select(t => new GameObject().AddComponent<TextMeshProUGUI>()).ToList());
            SetField(d, "m_tokenCompleteMarks", s_tokens.Select(t => new GameObject()).ToList());
            Fill(d);
        });
        // The display is assigned before Fill runs, so Fill leaves it in place.
        return Create<UpgradesPanel>(p => { SetField(p, "m_upgradeProgressDisplay", progress); Fill(p); });
    }

    // Each token text and its complete mark, then the gold text and its mark.
    private static string Progress(UpgradesPanel a_panel)
    {
        // For example, with nothing owned at level 1 this reads "0/1- 0/1- 0/1- 0/1- 0/100-".
        UpgradeProgressDisplay d = GetField<UpgradeProgressDisplay>(a_panel, "m_upgradeProgressDisplay");
        return string.Concat(GetField<List<TextMeshProUGUI>>(d, "m_tokenTexts").Zip(GetField<List<GameObject>>(d, "m_tokenCompleteMarks"), (t, m) => t.text + (m.activeSelf ? "+ " : "- ")))
            + GetField<TextMeshProUGUI>(d, "m_goldText").text + Flags(d, "m_goldCompleteMark");
    }

    private static CosmeticConfig NewConfig()
    {
        // Each call makes a separate sprite, so the tests can tell the parts apart by reference.
        Func<Sprite> sprite = () => Sprite.Create(null, new Rect(), Vector2.zero);
        GameObject trail = new GameObject("Trail");
        trail.AddComponent<ParticleSystem>();
        return new CosmeticConfig { Skin = sprite(), Wheel = sprite(), Topper = sprite(), Cabin = sprite(), Arial = sprite(), BeanHead = sprite(), Trail = trail };
    }

    // The trail count, then the last trail's layer, playing, loop and duration.
    private static string Trail(GameObject a_container)
    {
        // Reads the last child, so after a trail is replaced it reports the newest one, and the
        // child count shows whether older trails were removed.
        ParticleSystem trail = a_container.transform.GetChild(a_container.transform.childCount - 1).GetComponent<ParticleSystem>();
        return $"{a_container.transform.childCount} {trail.gameObject.layer} {trail.isPlaying} {trail.main.loop} {trail.main.duration}";
    }

    [Fact]
    public void UpgradeNotificationFollowsEachTokenTypeAndTheGold()
    {
        StartGame();
        UpgradeManager manager = CreateUpgradeManager();
        // Each grant or spend while the manager is active sends one message carrying whether the
        // next upgrade is ready.
        List<object> sent = Listen("CHECK_UPGRADE_NOTIFICATION");
        Grant("gold", 100);
        Array.ForEach(s_tokens, a_id => Grant(a_id, 1));
        // Level 2 takes one token of each type and 100 gold: exactly that is ready, one short is not.
        Assert.Equal(new object[] { false, false, false, false, true }, sent);
        // Spending one of any item makes that cost short and granting it back makes it ready
        // again, so each of the five items gives false then true.
        foreach (string id in s_tokens.Append("gold"))
        {
            Assert.True(Items.SpendConsumableItem((GCConsumableGameItem)Items.GetItemData(id), 1));
            Grant(id, 1);
            Assert.Equal(new object[] { false, true }, sent.Skip(sent.Count - 2));
        }

        Grant("token_handling", 1);
        Grant("token_suspension", 2);
        Grant("token_grip", 3);
        // Owned counts follow s_tokens order: engine 1, handling 1+1, suspension 1+2, grip 1+3.
        Assert.Equal(new[] { 1, 2, 3, 4 }, manager.GetTokensOwned());
        // While the manager's object is inactive, grants and spends send nothing, so the count
        // stays at 5 + 10 + 3 = 18.
        manager.gameObject.SetActive(false);
        Grant("gold", 1);
        Items.SpendConsumableItem((GCConsumableGameItem)Items.GetItemData("gold"), 2);
        Assert.Equal(18, sent.Count);
    }

    [Fact]
    public void UpgradesPanelShowsTheNextLevelsItems()
    {
        StartGame();
        // Writes a bundle listing four sprite names and loads it as a local bundle, so the builder
        // can find the button and loot sprites by name.
        File.WriteAllText(m_dataFolder + "/sprites", "{\"assets\":[" + string.Join(",", new[] { "levelup_button_item", "levelup_button_gems", "loot_tools_open", "loot_paint_open" }
            .Select(n => "{\"name\":\"" + n + "\",\"type\":\"Sprite\"}")) + "]}");
        UnityWebRequest request = UnityWebRequestAssetBundle.GetAssetBundle(m_dataFolder + "/sprites", default(Hash128), 0);
        request.SendWebRequest();
        AssetVendor vendor = ServiceLocator.GetService<AssetVendor>();
        vendor.AddAssetBundle(DownloadHandlerAssetBundle.GetContent(request), AssetLoadType.LOCAL);
        SpriteRepositoryController repositories = Create<SpriteRepositoryController>(c =>
            SetField(c, "m_spriteRepository", new List<AbstractSpriteRepository> { Create<DynamicSpriteRepository>() }));
        UpgradeUIItemBuilder builder = Create<UpgradeUIItemBuilder>(b =>
        {
            // The builder's localized strings use these keys; the expected texts below, such as
            // UNLOCKS AT, show what they resolve to.
            SetField(b, "m_unlocksAtText", new LocalizedString("UnlocksAtText"));
            SetField(b, "m_levelUpNowText", new LocalizedString("LevelUpNowText"));
        });
        UpgradeManager manager = CreateUpgradeManager();
        UpgradesPanel panel = CreateUpgradesPanel();
        UpgradeUIDataItem item = null;
        // The item, then the panel's progress, banner (banner, particles, tick, level icon, level text, button) and texts.
        Func<bool, string> show = a_banner =>
        {
            // Rebuilds the item from the current level and owned counts on every call, then shows
            // it with or without the banner.
            item = manager.GetUpgradeItems(builder, ScriptableObject.CreateInstance<LocalisationData>(), vendor, repositories);
            panel.SetItems(item, a_banner);
            return $"{item.LevelUpGemReward} {item.ExtraGemAmount} {item.IsUpgradeReady} {item.LevelUpRewardItem?.m_itemID} {GetField<Image>(panel, "m_unlockButtonImage").sprite.name}|{Progress(panel)}|"
                + Flags(panel, "m_levelUpBanner", "m_unlockedParticles", "m_tickIcon", "m_levelIcon", "m_levelText", "m_upgradeButton")
                + string.Concat(new[] { "m_levelText", "m_gemAmount", "m_topButtonText", "m_bottomButtonText" }.Select(f => "|" + GetField<TextMeshProUGUI>(panel, f).text));
        };

        // At level 1 the next reward is a toolbox with no gems, costing one of each token and 100
        // gold. The level text shows 2 and the gem text shows 30.
        Assert.Equal("0 0 False mechanics_toolbox levelup_button_item|0/1- 0/1- 0/1- 0/1- 0/100-|---++-|2|30|UNLOCKS AT|Unlocks a Mechanic's Toolbox and the city", show(true));
        Assert.Equal("loot_tools_open loot_paint_open", item.ToolboxButtonSprite.name + " " + item.PaintboxButtonSprite.name);
        // A gem reward's texts show its gems; other rewards' gems are extra.
        Player.Data.PlayerLevel = 3;
        Assert.Equal("20 0 False  levelup_button_gems|0/3- 0/3- 0/3- 0/3- 0/500-|---++-|4|30|UNLOCKS AT|Unlocks 20 gems", show(true));
        Array.ForEach(s_tokens, a_id => Grant(a_id, 3));
        Grant("gold", 500);
        // With every cost met, the item is ready and every mark is on, but the banner argument is
        // false, so the banner flags and texts are unchanged.
        Assert.Equal("20 0 True  levelup_button_gems|3/3+ 3/3+ 3/3+ 3/3+ 500/500+|---++-|4|30|UNLOCKS AT|Unlocks 20 gems", show(false));
        // With the banner, a ready item shows the banner, particles, tick and button, hides the
        // level icon and level text, and switches to the level-up texts.
        Assert.EndsWith("+++--+|4|30|Level up for 20 gems!|LEVEL UP NOW!", show(true));

        UpgradeUIDataItem pressed = null;
        // A press with no PurchaseUpgrade handler still shows the particles. The second press
        // passes the shown item to the handler.
        panel.UpgradePressed();
        Assert.Equal("+", Flags(panel, "m_unlockedParticles"));
        panel.PurchaseUpgrade += a_item => pressed = a_item;
        panel.UpgradePressed();
        // Hiding the particle systems also hides the upgrade button.
        panel.ShowParticleSystems(false);
        Assert.Same(item, pressed);
        Assert.False(GetField<GameObject>(panel, "m_unlockedParticles").activeSelf || GetField<Button>(panel, "m_upgradeButton").gameObject.activeSelf);
        Player.Data.PlayerLevel = 5;
        // Level 5's reward is another toolbox, with 5 gems reported as both the reward and the
        // extra amount. Costs rise to 5 tokens and 1200 gold.
        Assert.StartsWith("5 5 False decorators_toolbox levelup_button_item|3/5- 3/5- 3/5- 3/5- 500/1200-|", show(true));
    }

    [Fact]
    public void CosmeticsPanelSwitchesViewsAndShakesItsTrail()
    {
        StartGame();
        UpgradesPanel upgrades = CreateUpgradesPanel();
        // Nothing is owned yet, so the upgrades panel shows zeros until GoldOwned is set.
        UpgradeUIDataItem item = new UpgradeUIDataItem { TokensOwned = new List<int> { 0, 0, 0, 0 }, TokenCostPerType = 1, GoldCost = 100 };
        upgrades.SetItems(item, false);
        UpgradesCosmeticsPanel panel = Create<UpgradesCosmeticsPanel>(p => { SetField(p, "m_upgradesPanel", upgrades); Fill(p); });
        Animator animator = GetField<Animator>(panel, "m_animator");
        Animator share = GetField<Animator>(panel, "m_shareButtonAnimator");
        List<bool> tips = new List<bool>();
        panel.ToggleTip += tips.Add;
        // The containers, the buttons, the panel's triggers, the share button's bool, the screen and its analytics.
        Func<Action, string> run = a_action =>
        {
            // Rebinding resets the animator's parameters, so each step's flags show only what that
            // action set.
            animator.Rebind();
            a_action();
            return Flags(panel, "m_vehicleUpgradeContainer", "m_vehicleCustomiseContainer", "m_GoToCustomiseButton", "m_BuyPartsButton", "m_GoToUpgradeButton", "m_BuyCosmeticsButton")
                + Flags(animator, "Goto Upgrade", "Goto FrontEnd", "Goto RearEnd") + Flags(share, "Show") + panel.CurrentScreen + LastEvent();
        };

        // Opening cosmetics hides the upgrade container, shows the customise container, sets Goto
        // FrontEnd and shows the share button.
        Assert.Equal("-+++++-+-+COSMETICSvehicle_cosmetics", run(() => panel.Open(UpgradeCosmeticsScreen.COSMETICS)));
        // Choosing the rear side sets Goto RearEnd instead of Goto FrontEnd.
        Assert.Equal("-+++++--++COSMETICSvehicle_cosmetics", run(() => panel.SwitchToCorrectCarSide(SideOfCar.REAR)));
        // Opening the upgrade screen swaps the containers, sets Goto Upgrade and hides the share
        // button.
        Assert.Equal("+-+++++---VEHICLEUPGRADEvehicle_upgrades", run(() => panel.Open(UpgradeCosmeticsScreen.VEHICLEUPGRADE)));
        // Switching to customise keeps both containers on, hides the customise and buy-parts
        // buttons, and sets Goto RearEnd, the side last chosen.
        Assert.Equal("++--++--++COSMETICSvehicle_cosmetics", run(panel.SwitchToCustomise));
        item.GoldOwned = 100;
        // Switching to upgrades hides the other two buttons, sets Goto Upgrade and redraws the
        // progress, which now shows the gold cost met.
        Assert.Equal("++++--+---VEHICLEUPGRADEvehicle_upgrades 0/1- 0/1- 0/1- 0/1- 100/100+", run(panel.SwitchToUpgrades) + " " + Progress(upgrades));
        // Across the switches, ToggleTip was raised twice: false, then true.
        Assert.Equal(new[] { false, true }, tips);
        panel.gameObject.SetActive(false);
        // Re-enabling the panel shows every button and leaves every trigger unset, while the
        // current screen stays the upgrade screen.
        Assert.Equal("++++++----VEHICLEUPGRADEvehicle_upgrades", run(() => panel.gameObject.SetActive(true)));

        GameObject container = GetField<GameObject>(panel, "m_trailContainer");
        // Setting a trail twice leaves one child. The remaining trail is on layer 5, plays, does
        // not loop and lasts 2 seconds.
        panel.SetTrail(NewConfig().Trail);
        panel.SetTrail(NewConfig().Trail);
        Frames(1);
        Assert.Equal("1 5 True False 2", Trail(container));
        container.GetComponentsInChildren<ParticleSystem>()[0].Stop();
        // After the trail is stopped, a shake restarts it and sets Shake on both the vehicle and
        // share button animators.
        panel.ShakeOnUpgrade();
        Assert.Equal("1 5 True False 2 ++", Trail(container) + " " + Flags(GetField<Animator>(panel, "m_vehicleAnimator"), "Shake") + Flags(share, "Shake"));
        // Hiding the particle systems deactivates the trail container and also the upgrades
        // panel's button.
        panel.ShowParticleSystems(false);
        Assert.False(container.activeSelf || GetField<Button>(upgrades, "m_upgradeButton").gameObject.activeSelf);
    }

    [Fact]
    public void VehicleSkinDisplayReskinsAndItsScreenshotIsShared()
    {
        StartGame();
        VehicleSkinDisplay display = Create<VehicleSkinDisplay>(Fill);
        CosmeticConfig config = NewConfig();
        string[] parts = { "m_skin", "m_frontWheel", "m_backWheel", "m_topper", "m_interior", "m_topperBase", "m_beanHead" };
        GameObject container = GetField<GameObject>(display, "m_trailContainer");
        // Each config sprite goes on its image, the wheel sprite goes on both wheels, and a
        // stopped trail is added on layer 5.
        display.ReskinVehicle(config);
        Assert.Equal(new[] { config.Skin, config.Wheel, config.Wheel, config.Topper, config.Cabin, config.Arial, config.BeanHead }, parts.Select(f => GetField<Image>(display, f).sprite));
        Assert.Equal("1 5 False False 2", Trail(container));
        // Passing a layer moves the display, every part and the trail onto that layer.
        display.ReskinVehicle(config, 8);
        display.Shake();
        Frames(1);
        Assert.Equal("1 8 False False 2 +", Trail(container) + " " + Flags(GetField<Animator>(display, "m_vehicleAnimator"), "Shake"));
        Assert.All(parts.Select(f => GetField<Image>(display, f).gameObject).Append(display.gameObject), o => Assert.Equal(8, o.layer));

        NativeShareScreenShot screenShot = Create<NativeShareScreenShot>(s =>
        {
            // The screenshot reaches the display only through the mediator.
            SetField(s, "m_vehicleSkinMediator", Create<VehicleSkinMediator>(m => SetField(m, "m_vehicleSkinDisplay", display)));
            SetField(s, "m_shareText", new LocalizedString("ShareText"));
            SetField(s, "m_chooserText", new LocalizedString("ChooserText"));
            SetField(s, "m_shareSubject", new LocalizedString("ShareSubject"));
            Fill(s);
            // The aspect is set to 2 so the test can see it reset to 1 before any capture.
            GetField<Camera>(s, "m_renderCamera").aspect = 2f;
        });
        Camera camera = GetField<Camera>(screenShot, "m_renderCamera");
        Func<string> shown = () => $"{camera.enabled} {Flags(screenShot, "m_renderCanvas")} {Trail(container)} {camera.aspect}";
        string path = Application.persistentDataPath + "/" + GameConstants.SCREENSHOT_FILE_NAME;
        Frames(1);
        // Before sharing, the camera and render canvas are off and the camera's aspect is already
        // 1.
        Assert.Equal("False - 1 8 False False 2 1", shown());
        // The mediator plays the display's trail for the shot.
        screenShot.ShareScreenshot();
        // Sharing turns on the camera and canvas and starts the trail.
        Assert.Equal("True + 1 8 True False 2 1", shown());
        // The file is not written within the first 50 frames but exists after 70.
        Frames(50);
        Assert.False(File.Exists(path));
        Frames(20);
        byte[] png = File.ReadAllBytes(path);
        // A PNG whose header gives 1080 x 1080.
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0, 0, 4, 0x38, 0, 0, 4, 0x38 }, png.Take(4).Concat(png.Skip(16).Take(8)));
        // After the capture, the camera and canvas are off again.
        Assert.StartsWith("False -", shown());
        NativeShare.ShareData shared = NativeShare.LastShare;
        // The share carries the body text, file path, subject, image mime type and chooser text,
        // with an empty url.
        Assert.Equal($"Check out my delivery van!|{path}||My delivery van|image/png|True|Share your van",
            string.Join("|", shared.m_body, shared.m_filePath, shared.m_url, shared.m_subject, shared.m_mimeType, shared.m_chooser, shared.m_chooserText));
        // Turning the trail off removes its particle system from the container.
        display.SetTrailState(false);
        Assert.Empty(container.GetComponentsInChildren<ParticleSystem>());
    }

    [Fact]
    public void TutorialStepsAdvanceThroughPopupsTipsAndDeliveries()
    {
        StartGame();
        TutorialManager tutorial = Create<TutorialManager>(t => SetField(t, "m_localisationData", ScriptableObject.CreateInstance<LocalisationData>()));
        PopUpManager popUps = PopUpManager.Instance;
        List<object> tips = Listen("SHOW_TUTORIAL_TIP");
        List<object> seen = new List<object>();
        popUps.PopUpClosed += seen.Add;
        tutorial.TutorialStoryRunOkayPressed += () => seen.Add("story okay");

        // The story popup shows first; the order board tip waits behind it.
        tutorial.ShowStoryRunPopup();
        // Popups queue: the board tip waits while the story popup is current.
        tutorial.ShowOrderBoardTipPopup();
        tutorial.ShowOrderDeliveryTip();
        PopUpConfig story = popUps.CurrentPopUp;
        // Pressing the second button closes the current popup and brings up the queued board tip.
        popUps.PressSecondButton();
        PopUpConfig board = popUps.CurrentPopUp;
        popUps.PressSecondButton();
        // Once the board tip has been closed, asking for it again shows nothing.
        tutorial.ShowOrderBoardTipPopup();
        Assert.Null(popUps.CurrentPopUp);
        Assert.Equal("TUTORIAL_ORDER_BOARD_TIP Deliver packages OKAY", $"{board.m_dressingType} {board.TitleText} {board.m_secondButton.m_text}");
        // The story's okay callback fires before PopUpClosed reports the story popup.
        Assert.Equal(new object[] { "story okay", story, board }, seen);

        // Each delivery advances at most one step; each tip shows only between its steps.
        List<object> types = new List<object> { tutorial.GetSpecialPackageType() };
        // Special deliveries move the type from SPECIAL_DELIVERY to TUTORIAL_BOX, then
        // TUTORIAL_BOX_2, then back to SPECIAL_DELIVERY. A normal delivery and the special
        // delivery after the last step change nothing.
        foreach (bool special in new[] { true, false, true, true, true })
        {
            tutorial.ShowOrderDeliveryTip();
            tutorial.ShowOrderSpecialTip();
            tutorial.ShowLevelUpTip();
            tutorial.WorkOrderCompletedViaRun(special);
            types.Add(tutorial.GetSpecialPackageType() + " " + LastEvent());
        }

        // Hiding the tips sends NONE as the last tip.
        tutorial.HideTips();
        Assert.Equal(new object[] { LootBoxType.SPECIAL_DELIVERY, "TUTORIAL_BOX second_delivery_complete", "TUTORIAL_BOX second_delivery_complete",
            "TUTORIAL_BOX_2 third_delivery_complete", "SPECIAL_DELIVERY third_delivery_complete", "SPECIAL_DELIVERY third_delivery_complete" }, types);
        Assert.Equal(new object[] { TutorialTip.ORDER_DELIVERY, TutorialTip.ORDER_DELIVERY, TutorialTip.ORDER_SPECIAL, TutorialTip.ORDER_SPECIAL,
            TutorialTip.UPGRADE_LEVEL, TutorialTip.UPGRADE_LEVEL, TutorialTip.NONE }, tips);

        // The booster popup shows once. After its button is pressed it logs the unlock, and asking
        // again shows nothing.
        tutorial.ShowBoosterTipPopup();
        Assert.Equal(PopupDressingType.TUTORIAL_BOOSTERS, popUps.CurrentPopUp.m_dressingType);
        popUps.PressSecondButton();
        tutorial.ShowBoosterTipPopup();
        Assert.Null(popUps.CurrentPopUp);
        Assert.Equal("booster_machine_unlocked", LastEvent());

        // Completion is kept with the owned items.
        StartGame();
        tutorial = Create<TutorialManager>();
        // One + or - per TutorialStep value in enum order, followed by the overall completion.
        Func<string> complete = () => string.Concat(Enum.GetValues<TutorialStep>().Select(t => tutorial.IsComplete(t) ? "+" : "-")) + tutorial.IsComplete();
        // After the restart, the steps completed above are still complete.
        Assert.Equal("-+++--++False", complete());
        // Clearing the pre-level-two tutorials completes the remaining early steps and logs
        // third_delivery_complete. ORDER_SPECIAL_CLEARED is left to be set on its own.
        tutorial.ClearPreLevelTwoTutorials();
        Assert.Equal("++++-+++False third_delivery_complete", complete() + " " + LastEvent());
        tutorial.SetComplete(TutorialStep.ORDER_SPECIAL_CLEARED);
        Assert.Equal("++++++++True", complete());
    }

    [Fact]
    public void RatingsPopupOpensOncePerListedLevel()
    {
        StartGame();
        Player.Data.RatingPromptLevels = new[] { 3, 7, 12, 20, 30 };
        Player.Data.RatingPopupBools = new[] { true, false, true, false, false };
        // Creating the manager replaces the stored prompt levels, with 13 where 12 was, and keeps
        // the flags.
        RatingsPopupManager ratings = Create<RatingsPopupManager>();
        Assert.Equal("3,7,13,20,30 True,False,True,False,False", string.Join(",", Player.Data.RatingPromptLevels) + " " + string.Join(",", Player.Data.RatingPopupBools));
        List<object> sent = Listen("OPEN_BEAN_LOVE_POPUP");
        // Level 3 is already shown, 6 is not listed, the first 7 opens the popup, the second 7
        // does not, and 8 is not listed, so exactly one message is sent.
        foreach (int level in new[] { 3, 6, 7, 7, 8 })
        {
            Player.Data.PlayerLevel = level;
            ratings.ShowRatingsPopup();
        }

        Assert.Single(sent);
        StartGame();
        // The shown flag for level 7 is kept across the restart.
        Assert.True(Player.Data.RatingPopupBools[1]);
        // With a list shorter than five, creating the manager resets the flags to five unshown
        // entries.
        Player.Data.RatingPromptLevels = new[] { 3, 7 };
        Player.Data.RatingPopupBools = new[] { true, true };
        Create<RatingsPopupManager>();
        Assert.Equal(new bool[5], Player.Data.RatingPopupBools);
    }
}
