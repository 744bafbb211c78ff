using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using I2.Loc;
using Normeno.SDK.Argo.Models;
using PriraRen.ArgoConfig;
using PriraRen.Skeleton.Argo;
using PriraRen.Skeleton.Scores;
using PriraRen.Skeleton.Scores.Managers;
using PriraRen.Skeleton.Scores.Providers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Cloud save through the data helper, the data-conflict screen and the leaderboard loader.
/// </summary>
public class CloudTests : GameTest, IDisposable
{
    private DataConflictManager m_manager;
    private DataConflictScreenLoader m_loader;
    private int m_resolved;
    private readonly List<string> m_results = new List<string>();

    void IDisposable.Dispose()
    {
        FacebookManager.Instance.SetLoggedIn(false);
        Provider.HoldAnswers(false);
        Dispose();
    }

    private string CloudPath
    {
        get { return Path.Combine(m_dataFolder, "argo_cloud_user.json"); }
    }

    private static T UI<T>(Transform a_parent = null) where T : Component
    {
        GameObject gameObject = new GameObject(typeof(T).Name, typeof(RectTransform));
        gameObject.transform.SetParent(a_parent);
        return gameObject.AddComponent<T>();
    }

    private static DataConflictItem Row()
    {
        DataConflictItem row = UI<DataConflictItem>();
        row.m_titleText = UI<TextMeshProUGUI>(row.transform);
        row.m_valueText = UI<TextMeshProUGUI>(row.transform);
        row.m_gameObject = row.gameObject;
        return row;
    }

    /// <summary>
    /// Starts the game with 500 coins, 20 gems, level 3 and one skin on the device, and the data
    /// helper, the conflict screen and its loader in the scene.
    /// </summary>
    private void StartScene()
    {
        StartGame();
        Items.GetData().AddItemQuantity("GoldConsumable", 500);
        Items.GetData().AddItemQuantity("GemConsumable", 20);
        Items.GetData().AddOwnedItem("skin_common");
        Player.Data.PlayerLevel = 3;
        Create<ArgoDataHelperBean>(c =>
        {
            SetField(c, "m_gameConfigService", ServiceLocator.GetService<GameConfigService>());
            SetField(c, "m_gamePlayerService", Player);
        });
        RectTransform list = UI<RectTransform>();
        m_manager = Create<DataConflictManager>(c =>
        {
            SetField(c, "m_dataItemPrefab", Row().gameObject);
            SetField(c, "m_dataItemParent", list);
            SetField(c, "m_dataConflictItems", new List<DataConflictItem> { Row(), Row() });
            SetField(c, "m_dataConflictScreen", new GameObject("Screen"));
            SetField(c, "m_selectDeviceDataButton", UI<Button>());
            SetField(c, "m_selectCloudDataButton", UI<Button>());
            SetField(c, "m_dataScrollRect", UI<ScrollRect>());
            SetField(c, "m_dateTimeDeviceText", UI<TextMeshProUGUI>());
            SetField(c, "m_dateTimeCloudText", UI<TextMeshProUGUI>());
        });
        GetField<GameObject>(m_manager, "m_dataConflictScreen").SetActive(false);
        m_loader = Create<DataConflictScreenLoader>(c =>
        {
            foreach (string term in new[] { "CoinBalance", "GemBalance", "PlayerLevel", "ItemsUnlocked" })
            {
                SetField(c, "m_" + char.ToLower(term[0]) + term.Substring(1) + "Text", new LocalizedString(term + "Text"));
            }
        });
        m_loader.DataSelectionResolved += () => m_resolved++;
    }

    /// <summary>
    /// Writes the server's copy: 900 coins, 5 gems, level a_level, two skins.
    /// </summary>
    private void WriteCloudUser(int a_level)
    {
        UserItemsData items = new UserItemsData();
        items.AddItemQuantity("GoldConsumable", 900);
        items.AddItemQuantity("GemConsumable", 5);
        items.AddOwnedItem("skin_rare");
        items.AddOwnedItem("wheel_epic");
        UserV3 user = new UserV3 { gameData = new GameData { UserItemsData = items, GamePlayerData = new GamePlayerData { PlayerLevel = a_level } } };
        File.WriteAllText(CloudPath, JsonUtility.ToJson(user));
    }

    private List<DataConflictItem> Rows
    {
        get { return GetField<List<DataConflictItem>>(m_manager, "m_dataConflictItems"); }
    }

    private bool ScreenOpen
    {
        get { return GetField<GameObject>(m_manager, "m_dataConflictScreen").activeSelf; }
    }

    private void Click(string a_button)
    {
        GetField<Button>(m_manager, a_button).onClick.Invoke();
    }

    [Fact]
    public void FirstSyncUploadsACloneOfTheDeviceDataAndAMatchingCopyNeedsNoChoice()
    {
        StartScene();
        ArgoManager.Instance.SyncUser();

        UserV3 cloud = JsonUtility.FromJson<UserV3>(File.ReadAllText(CloudPath));
        cloud.gameData.UserItemsData.Init(Items.StaticItemData);
        Assert.Equal("500 20 3 skin_common", cloud.gameData.UserItemsData.GetItemQuantity<GoldConsumable>() + " " + cloud.gameData.UserItemsData.GetItemQuantity<GemConsumable>()
            + " " + cloud.gameData.GamePlayerData.PlayerLevel + " " + string.Join(",", cloud.gameData.UserItemsData.GetItemsOwned<CommonSkinNonConsumable>().Select(t => t.ID)));
        Items.GetData().AddItemQuantity("GoldConsumable", 1);
        Assert.Equal(500, ArgoManager.Instance.CloudUser.gameData.UserItemsData.GetItemQuantity<GoldConsumable>());

        Items.GetData().AddItemQuantity("GoldConsumable", -1);
        ArgoManager.Instance.SyncUser();
        m_loader.CheckDataConflict();
        Assert.False(ScreenOpen);
    }

    [Fact]
    public void AConflictShowsOnceDeviceThenCloudRowsAndTheDeviceChoiceUploadsTheDeviceData()
    {
        StartScene();
        WriteCloudUser(3);
        ArgoManager.Instance.SyncUser();
        ArgoManager.Instance.SyncUser();
        Assert.False(ScreenOpen);

        m_loader.CheckDataConflict();
        Assert.True(ScreenOpen);
        Assert.Equal(8, Rows.Count);
        Assert.Equal(6, GetField<RectTransform>(m_manager, "m_dataItemParent").childCount);
        Assert.Equal("Coins 500 R|Coins 900 G|Gems 20 G|Gems 5 R|Player level 3 G|Player level 3 G|Items unlocked 1 R|Items unlocked 2 G",
            string.Join("|", Rows.Select(r => r.m_titleText.text + " " + r.m_valueText.text + " " + (r.m_valueText.color == Color.green ? "G" : r.m_valueText.color == Color.red ? "R" : "?"))));
        Assert.Equal(DateTime.MinValue.ToString(), GetField<TextMeshProUGUI>(m_manager, "m_dateTimeDeviceText").text);
        Assert.Equal(File.GetLastWriteTime(CloudPath).ToString(), GetField<TextMeshProUGUI>(m_manager, "m_dateTimeCloudText").text);

        Click("m_selectDeviceDataButton");
        Assert.False(ScreenOpen);
        Assert.Equal(1, m_resolved);
        Assert.Equal(500, Items.GetNumConsumableOwned<GoldConsumable>());
        Assert.Equal(500, JsonUtility.FromJson<UserV3>(File.ReadAllText(CloudPath)).gameData.UserItemsData.GetItemQuantity<GoldConsumable>());
        Assert.NotEqual(DateTime.MinValue, ArgoManager.Instance.LastLocalDataSavedToArgoTime);

        m_loader.CheckDataConflict();
        Assert.False(ScreenOpen);

        WriteCloudUser(3);
        ArgoManager.Instance.SyncUser();
        m_loader.CheckDataConflict();
        Click("m_selectCloudDataButton");
        Assert.Equal("2 8 900", m_resolved + " " + Rows.Count + " " + Items.GetNumConsumableOwned<GoldConsumable>());
    }

    [Fact]
    public void TheCloudChoiceReplacesAndSavesTheDeviceData()
    {
        StartScene();
        WriteCloudUser(9);
        ArgoManager.Instance.SyncUser();
        m_loader.CheckDataConflict();
        Assert.Equal("3 9", Rows[4].m_valueText.text + " " + Rows[5].m_valueText.text);
        Assert.Equal(Color.red, Rows[4].m_valueText.color);

        Click("m_selectCloudDataButton");
        Assert.False(ScreenOpen);
        Assert.Equal(1, m_resolved);

        StartGame();
        Assert.Equal("900 5 9 False 2", Items.GetNumConsumableOwned<GoldConsumable>() + " " + Items.GetNumConsumableOwned<GemConsumable>() + " " + Player.GetPlayerLevel()
            + " " + Items.IsItemOwned("skin_common") + " " + (Items.GetNumNonConsumableOwned<RareSkinNonConsumable>() + Items.GetNumNonConsumableOwned<EpicWheelNonConsumable>()));
    }

    [Fact]
    public void ACloudUserWithoutGameDataIsComparedAsANewPlayer()
    {
        StartScene();
        File.WriteAllText(CloudPath, "{\"userData\":{}}");
        ArgoManager.Instance.SyncUser();
        m_loader.CheckDataConflict();
        Assert.Equal("500 0 20 0 3 1 1 0", string.Join(" ", Rows.Select(r => r.m_valueText.text)));

        // Choosing it: the device takes a new player's data.
        Click("m_selectCloudDataButton");
        Assert.Equal("1 0 0 1 False", m_resolved + " " + Items.GetNumConsumableOwned<GoldConsumable>() + " " + Items.GetNumConsumableOwned<GemConsumable>()
            + " " + Player.GetPlayerLevel() + " " + Items.IsItemOwned("skin_common"));
    }

    private static AppScoreProvider Provider
    {
        get { return ScoreManager.Instance.GetProvider<AppScoreProvider>(); }
    }

    /// <summary>
    /// Writes the server's leaderboards (a_json null: the server is unreachable), lets the
    /// provider load them and puts a leaderboard loader in the scene.
    /// </summary>
    private LeaderboardScoresLoader StartLeaderboards(string a_json)
    {
        StartGame();
        if (a_json != null)
        {
            File.WriteAllText(Path.Combine(m_dataFolder, "argo_leaderboards.json"), a_json);
        }

        Provider.LoadLeaderboardConfigs();
        return Create<LeaderboardScoresLoader>();
    }

    private void Record(LeaderboardData a_data, LeaderboardStatusEnum a_status)
    {
        m_results.Add(a_status + (a_data == null ? string.Empty : " " + a_data.ScoreType + " " + string.Join(",", a_data.Entries.Select(t => t.name + t.score))));
    }

    [Fact]
    public void LoadOpensTheGlobalBoardAndGivesTheWeeklyScoresOnceLoggedIn()
    {
        LeaderboardScoresLoader loader = StartLeaderboards("{\"WEEKLY\":[{\"name\":\"ann\",\"score\":5},{\"name\":\"bob\",\"score\":9}]}");
        int shown = ScoreManager.Instance.GetProvider<NativeScoreProvider>().TimesShown;
        loader.Load(Record, LeaderboardTabs.GLOBAL);
        Assert.Equal(shown + 1, ScoreManager.Instance.GetProvider<NativeScoreProvider>().TimesShown);

        loader.Load(Record, LeaderboardTabs.WEEKLY);
        FacebookManager.Instance.SetLoggedIn(true);
        loader.Load(Record, LeaderboardTabs.WEEKLY);
        loader.Load(Record, LeaderboardTabs.FRIENDS);
        Assert.Equal("UNINITIALISED|COMPLETE WEEKLY bob9,ann5|CONFIG_FAILED", string.Join("|", m_results));
    }

    [Fact]
    public void FailedLoadsAreAskedAgainAndStatusEventsReachTheLastCallbackWhileEnabled()
    {
        string path = Path.Combine(m_dataFolder, "argo_leaderboards.json");
        FacebookManager.Instance.SetLoggedIn(true);
        LeaderboardScoresLoader loader = StartLeaderboards(null);
        loader.Load(Record, LeaderboardTabs.WEEKLY);
        File.WriteAllText(path, "{\"FRIENDS\":[{\"name\":\"cy\",\"score\":2}]}");
        loader.Load(Record, LeaderboardTabs.FRIENDS);

        File.WriteAllText(path, "not json");
        Provider.LoadLeaderboardScores();
        loader.Load((a_data, a_status) => m_results.Add("last " + a_status), LeaderboardTabs.FRIENDS);
        File.WriteAllText(path, "{\"FRIENDS\":[]}");
        Provider.HoldAnswers(true);
        Provider.LoadLeaderboardConfigs();
        loader.Load(Record, LeaderboardTabs.FRIENDS);
        Provider.HoldAnswers(false);

        loader.gameObject.SetActive(false);
        Provider.LoadLeaderboardScores();
        Assert.Equal("UNAVAILABLE|COMPLETE FRIENDS cy2|SCORE_FAILED|last SCORE_FAILED|LOADING|COMPLETE FRIENDS ", string.Join("|", m_results));
    }
}
