/*
 * Drives the asset bundle code end to end through the GameTest helpers. Bundles are written to the
 * data folder as UTF-8 JSON with a matching CRC, loaded with AssetWebLoaderModule, and reach the
 * AssetVendor only after a frame has run. ConfigDataResolver then overrides the balance and
 * work-order assets from the vendor, and the sprite repositories look sprites up there. Tests that
 * load bundles call StartGame first so the services exist, while the group-config test works on
 * plain ScriptableObjects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AssetBundleManagement;
using AssetBundleManagement.ConfigData;
using AssetBundleManagement.Exceptions;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// Asset bundles: the bundle config file, loading a bundle into the AssetVendor, the group config,
/// the config override from a bundle and the sprite repositories.
/// </summary>
public class AssetBundleTests : GameTest
{
    /// <summary>
    /// Hash passed with every LoadBundle call; the loaded-config record is expected to keep it
    /// unchanged.
    /// </summary>
    private const string c_hash = "00112233445566778899aabbccddeeff";
    /// <summary>
    /// Balance override: the resolver test expects these four values afterwards, and expects
    /// GlideGravity, which this JSON omits, to read 0.
    /// </summary>
    private const string c_balance = """{"JumpForce":99,"MaxBoosterTokens":7,"SpecialPackageCompletedRunCount":11,"OrderboardTimerUIData":[5,10]}""";
    /// <summary>
    /// A single work order, so after an override the repository holds exactly one order with this
    /// ID.
    /// </summary>
    private const string c_orders = """{"m_orders":[{"ID":"bundle_order","MinLevel":1}]}""";

    /// <summary>
    /// OnLoadComplete fires once per load, so loaded[n] is the n-th result: cached and empty,
    /// cached with the entry, local, remote without the key, then remote with it.
    /// </summary>
    [Fact]
    public void ConfigFileIsCachedAndLoadedFromCacheStreamingAssetsAndRemoteConfig()
    {
        StartGame();
        AssetBundleConfigFileUtility utility = Create<AssetBundleConfigFileUtility>();
        List<AssetBundleConfigFile> loaded = new List<AssetBundleConfigFile>();
        utility.OnLoadComplete += loaded.Add;

        // With nothing cached yet the load still reports, with an empty list, and the cached URL
        // reads as an empty string.
        utility.LoadCachedRemoteConfig();
        Assert.Empty(loaded.Single().m_assetBundleConfigs);
        Assert.Equal(string.Empty, utility.LoadCachedRemoteConfigUrl());

        AssetBundleConfigFile file = new AssetBundleConfigFile();
        file.m_assetBundleConfigs.Add(new AssetBundleConfig { Name = "configdata", Hash = c_hash, Crc = 42 });
        utility.CacheRemoteConfig(file);
        utility.CacheRemoteConfigUrl("https://bundles.example/v2/");
        // After caching, the same call reports the stored entry back with CRC 42, and the URL
        // round-trips.
        utility.LoadCachedRemoteConfig();
        Assert.Equal(42u, loaded[1].m_assetBundleConfigs.Single(a_config => a_config.Name == "configdata" && a_config.Hash == c_hash).Crc);
        Assert.Equal("https://bundles.example/v2/", utility.LoadCachedRemoteConfigUrl());

        // The local config is read asynchronously: nothing is reported until frames run, and after
        // two frames the streaming-assets file lists configdata then tutorialsprites.
        utility.LoadLocalConfig();
        Assert.Equal(2, loaded.Count);
        Frames(2);
        Assert.Equal(new[] { "configdata", "tutorialsprites" }, loaded[2].m_assetBundleConfigs.Select(a_config => a_config.Name));
        Assert.Equal(3, loaded.Count);

        // With no asset_bundle_config key in the remote config file, the load reports at once with
        // an empty list.
        utility.LoadRemoteConfig();
        Assert.Empty(loaded[3].m_assetBundleConfigs);
        // The remote value is the config serialised with JsonUtility and stored as a string under
        // that key, so the next load reports the CRC 42 entry.
        File.WriteAllText(Path.Combine(m_dataFolder, "remote_config.json"),
            JsonConvert.SerializeObject(new Dictionary<string, string> { { "asset_bundle_config", JsonUtility.ToJson(file) } }));
        utility.LoadRemoteConfig();
        Assert.Equal(42u, loaded[4].m_assetBundleConfigs.Single().Crc);
    }

    [Fact]
    public void LoadedBundleReachesTheVendorAndOverridesTheConfigData()
    {
        StartGame();
        AssetVendor vendor = ServiceLocator.GetService<AssetVendor>();
        uint crc = WriteBundle("configdata", ("GameBalanceData", "GameBalanceData", c_balance), ("WorkOrderRepository", "WorkOrderRepository", c_orders));
        List<AssetLoadType> loadTypes = new List<AssetLoadType>();
        List<bool> completed = new List<bool>();

        // The ready callback gets the bundle and load type and is what puts the bundle into the
        // vendor; the completion callback gets the success flag.
        Create<AssetWebLoaderModule>().LoadBundle(m_dataFolder, "configdata", c_hash, crc, (a_bundle, a_type) =>
        {
            loadTypes.Add(a_type);
            vendor.AddAssetBundle(a_bundle, a_type);
        }, completed.Add, null, null, AssetLoadType.LOCAL);
        // The load finishes on a later frame, so before Frames(1) the vendor has no such asset
        // yet.
        Assert.Null(vendor.Get<GameBalanceData>("GameBalanceData"));
        Frames(1);

        Assert.Equal(new[] { AssetLoadType.LOCAL }, loadTypes);
        Assert.Equal(new[] { true }, completed);
        // A successful load appends a record of name, hash and CRC to
        // AssetBundleLoadedConfig.LoadedConfigs.
        AssetBundleConfig record = AssetBundleLoadedConfig.LoadedConfigs.Last();
        Assert.Equal(("configdata", c_hash, crc), (record.Name, record.Hash, record.Crc));
        Assert.Null(vendor.Get<GameBalanceData>("Missing"));

        GameBalanceData balance = LoadAsset<GameBalanceData>("balance.json");
        WorkOrderRepository orders = LoadAsset<WorkOrderRepository>("work_orders.json");
        // The resolver overrides the very instances handed in through its private fields, so
        // balance and orders are checked directly afterwards.
        Create<ConfigDataResolver>(c =>
        {
            SetField(c, "m_gameBalanceData", balance);
            SetField(c, "m_workOrderRepository", orders);
        });
        Assert.Equal((99f, 7, 11, 0f), (balance.JumpForce, balance.MaxBoosterTokens, balance.SpecialPackageCompletedRunCount, balance.GlideGravity));
        Assert.Equal(new List<float> { 5f, 10f }, balance.OrderboardTimerUIData);
        Assert.Equal("bundle_order", orders.m_orders.Single().ID);
    }

    [Fact]
    public void ResolverNeedsBothAssetsAndKeepsTheTimersForAnEmptyList()
    {
        StartGame();
        AssetVendor vendor = ServiceLocator.GetService<AssetVendor>();
        GameBalanceData balance = LoadAsset<GameBalanceData>("balance.json");
        // A non-empty timer list that the second bundle's empty list must not replace.
        balance.OrderboardTimerUIData = new List<float> { 30f };
        WorkOrderRepository orders = LoadAsset<WorkOrderRepository>("work_orders.json");
        int orderCount = orders.m_orders.Count;

        // With only the balance asset in the bundle the resolver changes nothing: JumpForce stays
        // 12 and the order count is unchanged.
        LoadIntoVendor("balanceonly", ("GameBalanceData", "GameBalanceData", c_balance));
        Create<ConfigDataResolver>(c => { SetField(c, "m_gameBalanceData", balance); SetField(c, "m_workOrderRepository", orders); });
        Assert.Equal((12f, orderCount), (balance.JumpForce, orders.m_orders.Count));

        // With both assets present JumpForce becomes 50 and the orders become the one bundle
        // order, but the empty timer list leaves the existing [30] in place.
        LoadIntoVendor("notimers", ("GameBalanceData", "GameBalanceData", """{"JumpForce":50,"OrderboardTimerUIData":[]}"""), ("WorkOrderRepository", "WorkOrderRepository", c_orders));
        Create<ConfigDataResolver>(c => { SetField(c, "m_gameBalanceData", balance); SetField(c, "m_workOrderRepository", orders); });
        Assert.Equal((50f, 1), (balance.JumpForce, orders.m_orders.Count));
        Assert.Equal(new List<float> { 30f }, balance.OrderboardTimerUIData);
    }

    [Fact]
    public void MissingFileOrWrongCrcReachesOnlyTheErrorCallback()
    {
        StartGame();
        uint crc = WriteBundle("configdata", ("GameBalanceData", "GameBalanceData", c_balance));
        List<string> events = new List<string>();
        AssetWebLoaderModule loader = Create<AssetWebLoaderModule>();

        // A missing file reaches only the error callback, which gets the bundle name.
        loader.LoadBundle(m_dataFolder, "absent", c_hash, 0, (a_bundle, a_type) => events.Add("ready"), a_ok => events.Add("complete"), (a_error, a_name) => events.Add("error " + a_name));
        Frames(1);
        // A CRC off by one fails too, and the error callback's first argument is the text null
        // bundle.
        loader.LoadBundle(m_dataFolder, "configdata", c_hash, crc + 1, (a_bundle, a_type) => events.Add("ready"), a_ok => events.Add("complete"), (a_error, a_name) => events.Add(a_error + " " + a_name));
        Frames(1);
        // Without an error callback a failed load records nothing and does not throw, so the list
        // ends with the two errors.
        loader.LoadBundle(m_dataFolder, "absent", c_hash, 0, (a_bundle, a_type) => events.Add("ready"), a_ok => events.Add("complete"));
        Frames(1);

        Assert.Equal(new[] { "error absent", "null bundle configdata" }, events);
    }

    [Fact]
    public void GroupConfigFindsGroupsAndDefinitionsAndExceptionsNameTheBundles()
    {
        AssetBundleGroup sprites = ScriptableObject.CreateInstance<AssetBundleGroup>();
        sprites.Name = "Sprites";
        sprites.AssetBundleDefinitions = new List<AssetBundleDefinition> { new AssetBundleDefinition { BundleName = "icons" }, new AssetBundleDefinition { BundleName = "tutorialsprites" } };
        AssetBundleGroupConfig config = ScriptableObject.CreateInstance<AssetBundleGroupConfig>();
        // The group list is private and is set by reflection; the map keyed by group Name is built
        // from it.
        SetField(config, "AssetBundleGroups", new List<AssetBundleGroup> { sprites });

        Assert.Same(sprites, config.AssetBundleBundleGroupMap["Sprites"]);
        // GetAssetBundleDefinitions returns the group's own list instance, and GetDefinitionByName
        // returns null for an unknown bundle.
        Assert.Same(sprites.AssetBundleDefinitions, config.GetAssetBundleDefinitions("Sprites"));
        Assert.Equal("tutorialsprites", sprites.GetDefinitionByName("tutorialsprites").BundleName);
        Assert.Null(sprites.GetDefinitionByName("missing"));
        string folder = Path.Combine(Application.streamingAssetsPath, "AssetBundles");
        Assert.Equal((folder, folder), (AssetBundleGroupConfig.AssetBundleLoadPath, AssetBundleGroupConfig.AssetBundleSavePath));

        // Only message prefixes are checked: the load exception joins names with a comma and
        // space, the not-found one names bundle and group, and the asset one names asset and type.
        Assert.StartsWith("Asset Bundles 'icons, tutorialsprites'.", new AssetBundleLoadException(new List<string> { "icons", "tutorialsprites" }).Message);
        Assert.StartsWith("Asset Bundles 'icons' not loaded 'Sprites'.", new AssetBundleNotFoundException("icons", "Sprites").Message);
        Assert.StartsWith("Asset 'Arrow' of type (UnityEngine.Sprite) not found.", new AssetNotFoundException("Arrow", typeof(Sprite)).Message);
    }

    [Fact]
    public void SpriteRepositoriesServeBundleSpritesByTypeAndGroup()
    {
        StartGame();
        // One bundle with a sprite named Icon and the tutorial atlas, whose sprite list holds only
        // Arrow.
        LoadIntoVendor("tutorialsprites", ("Icon", "Sprite", "{}"), (GameConstants.TUTORIAL_SPRITE_ATLAS, "SpriteAtlas", """{"m_spriteNames":["Arrow"]}"""));
        AbstractSpriteRepository standalone = Create<StandaloneSpriteRepository>(c => SetField(c, "m_assetBundleGroupName", "Shared"));
        AbstractSpriteRepository tutorial = Create<TutorialSpriteRepository>(c => SetField(c, "m_assetBundleGroupName", "Tutorial"));
        AbstractSpriteRepository dynamic = Create<DynamicSpriteRepository>(c => SetField(c, "m_assetBundleGroupName", "Dynamic"));
        SpriteRepositoryController controller = Create<SpriteRepositoryController>(c =>
            SetField(c, "m_spriteRepository", new List<AbstractSpriteRepository> { standalone, tutorial, dynamic }));

        Assert.Same(controller, SpriteRepositoryController.Instance);
        // Standalone and dynamic repositories return vendor sprites by name and null for unknown
        // names.
        Assert.Equal("Icon", controller.GetSprite<StandaloneSpriteRepository>("Icon").name);
        Assert.Equal("Icon", controller.GetSprite<DynamicSpriteRepository>("Icon").name);
        Assert.Null(controller.GetSprite<DynamicSpriteRepository>("Missing"));
        // The tutorial repository serves only sprites listed in the atlas, so Icon is null there.
        Assert.Equal("Arrow", controller.GetSprite<TutorialSpriteRepository>("Arrow").name);
        Assert.Null(controller.GetSprite<TutorialSpriteRepository>("Icon"));
        // Lookup by group name uses the repository with that m_assetBundleGroupName; an unknown
        // group, or a name that repository lacks, gives null.
        Assert.Equal("Arrow", controller.GetSprite("Tutorial", "Arrow").name);
        Assert.Null(controller.GetSprite("Shared", "Arrow"));
        Assert.Null(controller.GetSprite("Nothing", "Icon"));
    }

    /// <summary>
    /// Writes a bundle file in the stand-in's format into the data folder; returns its CRC.
    /// </summary>
    private uint WriteBundle(string a_name, params (string name, string type, string json)[] a_assets)
    {
        // An assets array of objects whose name, type and json properties come from the tuple
        // element names.
        byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { assets = a_assets.Select(a_asset => new { a_asset.name, a_asset.type, a_asset.json }) }));
        Directory.CreateDirectory(m_dataFolder);
        File.WriteAllBytes(Path.Combine(m_dataFolder, a_name), bytes);
        // The CRC comes from UnityEngine.Crc32.Compute in the engine assembly, found by
        // reflection, over the same bytes, so it matches what the loader checks.
        return (uint)typeof(AssetBundle).Assembly.GetType("UnityEngine.Crc32").GetMethod("Compute").Invoke(null, new object[] { bytes });
    }

    private void LoadIntoVendor(string a_name, params (string name, string type, string json)[] a_assets)
    {
        uint crc = WriteBundle(a_name, a_assets);
        // AddAssetBundle serves as the ready callback, and no completion or error callback is
        // given.
        Create<AssetWebLoaderModule>().LoadBundle(m_dataFolder, a_name, c_hash, crc, ServiceLocator.GetService<AssetVendor>().AddAssetBundle);
        Frames(1);
    }
}
