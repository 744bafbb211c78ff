using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AssetBundleManagement;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The VIP reward track: the builder over the shipped catalogue, the panel with its reward
/// prefabs, the row displays, the map and the container movers.
/// </summary>
public class VipTests : GameTest
{
    /// <summary>
    /// Inactive holder that parents every prefab made by Node, so clones instantiated from them
    /// start out inactive until re-parented.
    /// </summary>
    private GameObject m_prefabs;
    private VipRewardUIItemBuilder m_builder;
    /// <summary>
    /// Repository handed to each Build() call; it resolves icon names to sprites.
    /// </summary>
    private SpriteRepositoryController m_sprites;

    // the game with a bundle of icons loaded, the sprite repository and the builder
    private void StartWithIcons(int a_level)
    {
        // Runs first because the asset vendor, items and player data used below come from the
        // started game.
        StartGame();
        m_prefabs = new GameObject("Prefabs");
        m_prefabs.SetActive(false);
        // Writes a JSON list of six sprite names into the data folder; the names match the icons
        // and depot images the later assertions ask for.
        string bundle = Path.Combine(Directory.CreateDirectory(m_dataFolder).FullName, "vip_icons");
        File.WriteAllText(bundle, "{\"assets\":[" + string.Join(",", new[] { "icon_gems", "icon_coins", "icon_skin", "depot_1", "depot_1_icon", "depot_2_icon" }.Select(n => "{\"name\":\"" + n + "\",\"type\":\"Sprite\"}")) + "]}");
        // The request reads the bundle file straight from disk, so its content is taken right
        // after sending without waiting.
        UnityWebRequest request = UnityWebRequestAssetBundle.GetAssetBundle(bundle, new Hash128(), 0);
        request.SendWebRequest();
        // Registered as a local bundle; the assertion below stops the setup early if the icons did
        // not resolve.
        ServiceLocator.GetService<AssetVendor>().AddAssetBundle(DownloadHandlerAssetBundle.GetContent(request), AssetLoadType.LOCAL);
        Assert.NotNull(Icon("icon_gems"));
        // Fills the private repository list with one dynamic repository, the only source the
        // sprite repository then has.
        m_sprites = Create<SpriteRepositoryController>(c => SetField(c, "m_spriteRepository", new List<AbstractSpriteRepository> { Create<DynamicSpriteRepository>() }));
        m_builder = Create<VipRewardUIItemBuilder>();
        // Set last; Build() reads this level to pick the current level and which rewards are
        // reachable.
        Player.Data.PlayerLevel = a_level;
    }

    private static Sprite Icon(string a_name)
    {
        return ServiceLocator.GetService<AssetVendor>().Get<Sprite>(a_name);
    }

    private static void Own(string a_id)
    {
        // Puts the item in the player's owned items through the non-consumable purchase path; the
        // builder then reports matching rewards as claimed and VIP as active.
        Items.PurchaseNonConsumableItem(Items.GetItem<GCNonConsumableGameItem>(a_id), null, true, true);
    }

    private VipRewardUIDataContainer Build()
    {
        return m_builder.GetVipRewardUIDataContainer(m_sprites);
    }

    // a UI object under a_parent, or a prefab (under the inactive holder)
    private GameObject Node(string a_name, Transform a_parent = null)
    {
        // RectTransform is added at creation so layout code and the Rect helper find one on every
        // node.
        GameObject node = new GameObject(a_name, typeof(RectTransform));
        node.transform.SetParent(a_parent ?? m_prefabs.transform);
        return node;
    }

    // adds a_type with each reference set to a child holding it, as the prefab does
    private Component Add(GameObject a_node, Type a_type)
    {
        // Calls the generic AddComponent with the runtime type so the component is added exactly
        // as the scene would add it.
        Component component = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(a_type).Invoke(a_node, null);
        // Walks from the concrete type up through its base classes, stopping at Unity's own base
        // types, so inherited private fields are filled too.
        for (Type type = a_type; type != typeof(MonoBehaviour) && type != typeof(Behaviour); type = type.BaseType)
        {
            // DeclaredOnly keeps each field to the class that declares it, so no field is visited
            // twice while walking the hierarchy.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.FieldType == typeof(GameObject))
                {
                    // A GameObject reference becomes an empty child named after the field, for
                    // example a child named m_depot1.
                    field.SetValue(component, Node(field.Name, a_node.transform));
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    // A component reference gets its own child and is filled recursively, so
                    // nested parts such as a reward type's icon image exist.
                    field.SetValue(component, Add(Node(field.Name, a_node.transform), field.FieldType));
                }
            }
        }
        return component;
    }

    /// <summary>
    /// Builds the four prefabs the panel clones and wires them with its buttons, content and player
    /// vehicle into private fields; a_width sets every prefab's width.
    /// </summary>
    private VipPanelDisplay CreatePanel(float a_width = 0f)
    {
        // Order matches the fields array: prefabs[i] goes into fields[i].
        GameObject[] prefabs = { Node("Signpost"), Node("Single"), Node("Double"), Node("Splitter") };
        Add(prefabs[1], typeof(SingleRewardItemDisplay));
        // The double prefab holds two single displays, Top then Bottom, so GetComponentsInChildren
        // on a clone returns Bottom at index 1.
        Add(Node("Top", prefabs[2].transform), typeof(SingleRewardItemDisplay));
        Add(Node("Bottom", prefabs[2].transform), typeof(SingleRewardItemDisplay));
        Add(prefabs[3], typeof(DepotRewardItem));
        string[] fields = { "m_signpostPrefab", "m_singleRewardItem", "m_doubleRewardItem", "m_splitterPrefab" };
        GameObject car = new GameObject("Car");
        // Starts away from the origin so a later zero local position shows the panel moved it onto
        // a row.
        car.transform.position = new Vector3(5f, 5f, 0f);
        return Create<VipPanelDisplay>(c =>
        {
            for (int i = 0; i < 4; i++)
            {
                // All prefabs share a height of 100; a width of 0 leaves the horizontal layout
                // untested.
                prefabs[i].GetComponent<RectTransform>().sizeDelta = new Vector2(a_width, 100f);
                SetField(c, fields[i], prefabs[i]);
            }
            SetField(c, "m_homeButton", new GameObject("Home"));
            SetField(c, "m_vipButton", new GameObject("Vip"));
            SetField(c, "m_content", new GameObject("Content", typeof(RectTransform)).transform);
            SetField(c, "m_playerVehicle", car);
        });
    }

    private static List<Transform> Children(VipPanelDisplay a_panel)
    {
        return GetField<Transform>(a_panel, "m_content").Cast<Transform>().ToList();
    }

    private static SingleRewardItemDisplay Row(VipPanelDisplay a_panel, int a_level)
    {
        // Level N's displays sit at index N-1; index 0 is the first tile, the Top one in a double
        // row.
        return (SingleRewardItemDisplay)GetField<List<AbstractRewardItemDisplay[]>>(a_panel, "m_rewardItemDisplays")[a_level - 1][0];
    }

    private static DepotRewardItem Depot(VipPanelDisplay a_panel, int a_index)
    {
        // Depots are indexed by their order on the track, so index 0 is the level-10 depot and
        // index 1 the level-20 one.
        return (DepotRewardItem)GetField<List<AbstractRewardItemDisplay>>(a_panel, "m_depotItemDisplays")[a_index];
    }

    // a_tier: "free" or "vip" (a depot has one animator)
    private static bool Triggered(Component a_display, string a_tier, string a_trigger)
    {
        // A depot has a single animator; a row has one per tier, named m_freeSingleRewardAnimator
        // or m_vipSingleRewardAnimator.
        string animator = a_display is DepotRewardItem ? "m_depotRewardAnimator" : "m_" + a_tier + "SingleRewardAnimator";
        // Triggers are read back as bool parameters, so a trigger still reads true only while it
        // has not been consumed.
        return GetField<Animator>(a_display, animator).GetBool(Animator.StringToHash(a_trigger));
    }

    // part m_{a_part} of the display's reward type m_{a_type}RewardType
    private static T Part<T>(Component a_display, string a_type, string a_part)
    {
        // Two reflection steps: first the reward-type component, such as m_freeClaimRewardType,
        // then its part, such as m_iconImage.
        return GetField<T>(GetField<Component>(a_display, "m_" + a_type + "RewardType"), "m_" + a_part);
    }

    private static RectTransform Rect(GameObject a_object)
    {
        return a_object.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Owning the pass, one free reward and the first depot must change claim flags, the VIP flag
    /// and the current depot image.
    /// </summary>
    [Fact]
    public void BuilderSortsTheCatalogueIntoTracksByLevel()
    {
        StartWithIcons(12);
        // Before any depot is owned the current image name has index 0.
        Assert.Equal("depot_0", m_builder.GetCurrentDepotImageName());
        Assert.False(Build().IsVip);
        Own("vip_pass");
        Own("vip_free_1");
        Own("vip_depot_10");

        VipRewardUIDataContainer data = Build();
        // Only levels that carry a reward appear as keys; the track itself still counts 20 levels.
        Assert.Equal(new[] { 1, 2, 5, 12 }, data.FreeRewards.Keys);
        Assert.Equal(new[] { 1, 2, 5, 12 }, data.VipRewards.Keys);
        Assert.Equal(new[] { 10, 20 }, data.DepotRewards.Keys);
        // CurrentLevel is 12 because StartWithIcons set the player level to 12, and IsVip is true
        // since the pass is now owned.
        Assert.Equal((20, 12, true), (data.LevelCount, data.CurrentLevel, data.IsVip));
        VipRewardUIDataItem.RewardItem gems = data.FreeRewards[1].RewardItems.Single();
        Assert.Equal(("gems_50", "GemConsumable", 50, true), (gems.ItemID, gems.ItemType, gems.Amount, gems.IsClaimed));
        Assert.Same(Icon("icon_gems"), gems.IconImages.Single());
        Assert.False(data.FreeRewards[2].RewardItems[0].IsClaimed);
        // a non-consumable counts as one; the same track and level merge under the first name
        Assert.Equal("Level 12 VIP Reward", data.VipRewards[12].Name);
        Assert.Equal(new[] { 1, 50 }, data.VipRewards[12].RewardItems.Select(r => r.Amount));
        // A depot reward carries two icons, the depot image first and its icon second.
        Assert.Equal(new[] { Icon("depot_1"), Icon("depot_1_icon") }, data.DepotRewards[10].RewardItems[0].IconImages);
        Assert.Equal("depot_1", m_builder.GetCurrentDepotImageName());
        // The image name follows the highest depot owned: depot_1 after the level-10 one, depot_2
        // after the level-20 one.
        Own("vip_depot_20");
        Assert.Equal("depot_2", m_builder.GetCurrentDepotImageName());
    }

    [Fact]
    public void PanelLaysOneRowPerLevelInDepotSectionsAndRefreshesThemInPlace()
    {
        StartWithIcons(12);
        VipPanelDisplay panel = CreatePanel();
        List<string> presses = new List<string>();
        panel.ClaimPressed += r => presses.Add(r.VipRewardItem.ID);
        panel.VipPressed += () => presses.Add("vip");
        panel.HomePressed += () => presses.Add("home");
        panel.Populate(Build());

        // signpost, levels 1-10, splitter, levels 11-20 (12 holds two VIP rewards), splitter
        List<Transform> rows = Children(panel);
        // 23 = 1 signpost + 10 rows + 1 splitter + 10 rows + 1 splitter.
        Assert.Equal(23, rows.Count);
        // Index 13 is level 12: signpost at 0, levels 1 to 10 at 1 to 10, splitter at 11, level 11
        // at 12.
        Assert.Equal(new[] { "Signpost", "Splitter", "Double", "Splitter" }, new[] { 0, 11, 13, 22 }.Select(i => rows[i].name.Replace("(Clone)", "")));
        Assert.Equal(new[] { 12, 11 }, panel.MapSections.Select(s => s.Rewards.Count));
        Transform car = GetField<GameObject>(panel, "m_playerVehicle").transform;
        // The car is parented to the row of the player's current level, here 12.
        Assert.Same(Row(panel, 12).PlayerCar.transform, car.parent);

        Row(panel, 1).OnClaimButtonPressed(GetField<ClaimRewardType>(Row(panel, 1), "m_freeClaimRewardType"));
        // The second display in the double row is Bottom, the level's second VIP reward.
        SingleRewardItemDisplay bonus = rows[13].GetComponentsInChildren<SingleRewardItemDisplay>()[1];
        bonus.OnClaimButtonPressed(GetField<ClaimRewardType>(bonus, "m_vipClaimRewardType"));
        Depot(panel, 1).OnClaimButtonPressed();
        panel.OnVipButtonPressed();
        panel.OnHomeButtonPressed();
        // Each event reports the reward's item ID or a fixed label, in the order the buttons were
        // pressed.
        Assert.Equal(new[] { "vip_free_1", "vip_vip_12b", "vip_depot_20", "vip", "home" }, presses);

        Own("vip_free_1");
        // Past the last level; the car should end on row 20.
        Player.Data.PlayerLevel = 35;
        panel.Repopulate(Build(), panel.MapSections);
        Frames(1);
        // Repopulate reuses the existing children instead of creating new ones, so the list is
        // identical.
        Assert.Equal(rows, Children(panel));
        Assert.True(Triggered(Row(panel, 1), "free", "Rewarded"));
        Assert.True(Triggered(Depot(panel, 1), "", "Claim"));
        Assert.Same(Row(panel, 20).PlayerCar.transform, car.parent);
        // Re-parenting resets the car's local position, moving it off its (5,5,0) start.
        Assert.Equal(Vector3.zero, car.localPosition);

        // With both flags true only the home button stays active.
        panel.ReorderButtons(true, true);
        Assert.Equal((false, true), (GetField<GameObject>(panel, "m_vipButton").activeSelf, GetField<GameObject>(panel, "m_homeButton").activeSelf));
    }

    /// <summary>
    /// Covers the locked, claimable and claimed states of tiles and depots at levels 4 and then 20.
    /// </summary>
    [Fact]
    public void RowsShowLockedClaimableOrClaimedTilesAndDepotsByLevel()
    {
        StartWithIcons(4);
        Own("vip_free_2");
        VipPanelDisplay panel = CreatePanel();
        panel.Populate(Build());
        // the triggers wait until both animators of the row are initialised
        SingleRewardItemDisplay one = Row(panel, 1);
        GameObject animator = GetField<Animator>(one, "m_freeSingleRewardAnimator").gameObject;
        // With one of the row's two animators inactive, no trigger is set on the other either.
        animator.SetActive(false);
        Frames(1);
        Assert.False(Triggered(one, "vip", "Locked"));
        animator.SetActive(true);
        Frames(1);

        // free level 1 claimable: 50 gems on the small icon with its amount
        Assert.True(Triggered(one, "free", "Claim"));
        Assert.Same(Icon("icon_gems"), Part<Image>(one, "freeClaim", "iconImage").sprite);
        Assert.Equal("50", Part<TextMeshProUGUI>(one, "freeClaim", "amount").text);
        // VIP tier without the pass: reached but locked, the lock at full colour
        Assert.True(Triggered(one, "vip", "Locked"));
        Assert.Equal((Color)new Color32(255, 255, 255, 255), Part<Image>(one, "vipLocked", "lockIcon").color);

        // level 5 not reached: greyed with a grey free lock, an orange VIP lock; one skin shows no number
        SingleRewardItemDisplay five = Row(panel, 5);
        // Reached but unclaimable tiles keep full colour; unreached ones turn this grey.
        Color grey = new Color32(184, 184, 184, 255);
        Assert.True(Triggered(five, "free", "Locked"));
        Assert.Equal((grey, grey), (Part<Image>(five, "freeLocked", "iconImage").color, Part<Image>(five, "freeLocked", "lockIcon").color));
        Assert.Equal((Color)new Color32(200, 100, 10, 255), Part<Image>(five, "vipLocked", "lockIcon").color);
        Assert.Equal((true, ""), (Part<Image>(five, "vipLocked", "iconImageLarge").enabled, Part<TextMeshProUGUI>(five, "vipLocked", "amount").text));
        // The first depot, at level 10, is locked while the player is at level 4.
        Assert.True(Triggered(Depot(panel, 0), "", "Locked"));

        Own("vip_pass");
        Own("vip_depot_10");
        // Level 20 reaches every level and both depots.
        Player.Data.PlayerLevel = 20;
        panel.Repopulate(Build(), panel.MapSections);
        Frames(1);
        Assert.True(Triggered(one, "vip", "Claim"));
        // a reached level without a reward counts as claimed, with no tick
        Assert.True(Triggered(Row(panel, 7), "free", "Rewarded") && !Part<Image>(Row(panel, 7), "freeRewarded", "tickImage").enabled);
        // Owning the level-10 depot shows it rewarded with its first depot object active.
        Assert.True(Triggered(Depot(panel, 0), "", "Rewarded") && GetField<GameObject>(Depot(panel, 0), "m_depot1").activeSelf);
        DepotRewardItem second = Depot(panel, 1);
        // An unclaimed depot shows its icon sprite, the second of its two images.
        Assert.Same(Icon("depot_2_icon"), GetField<Image>(second, "m_blueprintImage").sprite);
        Assert.True(Triggered(second, "", "Claim"));
        // Pressing claim switches the animator to Claiming and swaps which depot object is shown.
        second.OnClaimButtonPressed();
        Assert.True(Triggered(second, "", "Claiming"));
        Assert.Equal((false, true), (GetField<GameObject>(second, "m_depot1").activeSelf, GetField<GameObject>(second, "m_depot2").activeSelf));
    }

    /// <summary>
    /// Map parts are placed only after a frame of layout, and the mover eases the container to the
    /// level's offset.
    /// </summary>
    [Fact]
    public void MapFramesEachSectionAfterLayoutAndTheContainerSlidesToThePlayersLevel()
    {
        StartWithIcons(12);
        // Every prefab is 200 wide, matching the 200 spacing set on the children below.
        VipPanelDisplay panel = CreatePanel(200f);
        GameObject mapStart = Node("MapStart");
        // This start's position is kept as given; later map parts use its y of 40.
        Rect(mapStart).anchoredPosition = new Vector2(-300f, 40f);
        Transform content = GetField<Transform>(panel, "m_content");
        MapDisplay mapDisplay = Create<MapDisplay>(c =>
        {
            SetField(c, "m_mapPrefab", Node("Map"));
            SetField(c, "m_mapBeginPrefab", mapStart);
            SetField(c, "m_mapEndPrefab", Node("MapEnd"));
            SetField(c, "m_content", content);
            // Added to the map's width on each side; the second map's x of 2205 is 2225 less 20,
            // and its width of 2190 is the 2150 span plus 20 on each side.
            SetField(c, "m_mapWidthOffset", new Vector3(20f, 0f, 0f));
        });
        VipRewardUIDataContainer data = Build();
        panel.Populate(data);
        mapDisplay.Populate(data, panel.MapSections);
        // the layout group places the rewards in a row, 200 apart, during the frame
        List<Transform> rewards = Children(panel);
        // Stands in for the layout group: child i sits at x = 200i, so level 10, at index 10, has
        // its right edge at 2100, and 2175 lies 75 beyond it.
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].localPosition = new Vector3(i * 200f, 0f, 0f);
        }
        // The map parts do not exist until the frame after Populate.
        Assert.Null(panel.MapSections[0].MapStart);
        Frames(1);

        // the first start keeps its place, a later one sits 175 left of its first level; each end
        // sits 75 past its last level's right edge at the first start's height
        MapSection first = panel.MapSections[0];
        MapSection second = panel.MapSections[1];
        // Second start: level 11 sits at index 12, so x = 2400 - 175 = 2225. Second end: level 20
        // at index 21 has its right edge at 4300, plus 75 gives 4375.
        Assert.Equal(new[] { -300f, 40f, 2175f, 40f, 2225f, 40f, 4375f, 40f }, new[] { first.MapStart, first.MapEnd, second.MapStart, second.MapEnd }.SelectMany(o => new[] { Rect(o).anchoredPosition.x, Rect(o).anchoredPosition.y }));
        Assert.Equal((2195f, 2205f, 2190f), (Rect(first.Map).sizeDelta.x, Rect(second.Map).anchoredPosition.x, Rect(second.Map).sizeDelta.x));
        // The second map is created last but moved to the first child, behind the rewards.
        Assert.Same(second.Map, content.GetChild(0).gameObject);

        // 23 displays less 4 fixed ones; level 12 lies 8 items and one depot past the offset
        RectTransform container = Rect(content.gameObject);
        ContainerMover mover = Create<ContainerMover>(c =>
        {
            SetField(c, "m_container", container);
            SetField(c, "m_singleItemWidth", 100f);
            SetField(c, "m_depotWidth", 50f);
            SetField(c, "m_animationCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
        });
        // Set at creation, before any move.
        Assert.Equal(-118f, container.anchoredPosition.x);
        mover.PositionContainer(12);
        Frames(1, 0.13f);
        // a quarter of the 0.52 s move on the eased curve (flat keys) is 0.15625 of the way
        Assert.Equal(-118f - 0.15625f * (1546f - 118f), container.anchoredPosition.x, 2);
        // After five steps of 0.13 s, 0.65 s have passed, more than the 0.52 s move, so the
        // container rests at the target. The quarter step works out as 3(0.25)^2 - 2(0.25)^3 =
        // 0.15625.
        Frames(4, 0.13f);
        Assert.Equal(-1546f, container.anchoredPosition.x, 2);
        // Level 35 lies past the 20-level track.
        mover.PositionContainer(35);
        Frames(10, 0.1f);
        // The resting point is the 696 offset plus 15 items of 100 and one depot of 50.
        Assert.Equal(-(696f + 15 * 100f + 50f), container.anchoredPosition.x, 2);

        // On creation the slide moves its x to 10000 and keeps y and z.
        ContainerSlide slide = Create<ContainerSlide>(c => c.transform.localPosition = new Vector3(5f, 6f, 7f));
        Assert.Equal(new Vector3(10000f, 6f, 7f), slide.transform.localPosition);
    }
}
