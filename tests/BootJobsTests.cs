/*
 * Boots the game with the GameTest helpers and checks the start-up jobs by their results. Remote
 * config values are read from remote_config.json in the data folder, and a malformed file makes
 * the fetch fail. Notification routing is checked with RecordingAction instances that append to
 * the static s_handled list. The versioning test simulates separate runs by setting the app
 * version environment variable and clearing the helper's static flags between boots.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DalmeTor.StartUp;
using Firebase.RemoteConfig;
using I2.Loc;
using IxvoVia.Adverts.AdvertRequests;
using IxvoVia.DeepLinking;
using IxvoVia.PopupManager;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Managers;
using UnityEngine;
using Xunit;

/// <summary>
/// Boot: ad delays, reminder notifications, notification routing, remote config
/// versioning and the load-failure popup.
/// </summary>
public class BootJobsTests : GameTest
{
    /// <summary>
    /// Shared by every RecordingAction; being static, it is cleared by the test that reads it.
    /// </summary>
    private static readonly List<string> s_handled = new List<string>();

    /// <summary>
    /// A notification action of the scene: records what it is asked to handle.
    /// </summary>
    public class RecordingAction : AbstractNotificationAction
    {
        public string m_name;

        public override string ActionName()
        {
            return m_name;
        }

        public override void HandleEventAction(string a_value, params object[] a_data)
        {
            // Joins action name, value and first data item with |, so assertions can compare whole
            // strings.
            s_handled.Add(m_name + "|" + a_value + "|" + a_data[0]);
        }
    }

    private string RemoteConfigFile
    {
        get
        {
            // The folder is created so a test can write the file before the game has run.
            Directory.CreateDirectory(m_dataFolder);
            return Path.Combine(m_dataFolder, "remote_config.json");
        }
    }

    [Fact]
    public void InterstitialDelaysComeFromRemoteConfigElse120And150()
    {
        // A number and a numeric string are both accepted for the delays.
        File.WriteAllText(RemoteConfigFile, "{\"Advert_Interstitial_Frequency\": 90, \"Advert_Interstitial_Session_Delay\": \"45.5\"}");
        Assert.True(StartGame().StartupFinished);
        Assert.Equal(90f, BeanInterstitialAdvertRequest.FrequencySeconds);
        Assert.Equal(45.5f, BeanInterstitialAdvertRequest.SessionDelaySeconds);

        // An unparsable frequency falls back to 120, while the valid session delay is still used.
        File.WriteAllText(RemoteConfigFile, "{\"Advert_Interstitial_Frequency\": \"soon\", \"Advert_Interstitial_Session_Delay\": 30}");
        Assert.True(StartGame().StartupFinished);
        Assert.Equal(120f, BeanInterstitialAdvertRequest.FrequencySeconds);
        Assert.Equal(30f, BeanInterstitialAdvertRequest.SessionDelaySeconds);

        // Malformed JSON makes the fetch fail, and both delays fall back to 120 and 150.
        File.WriteAllText(RemoteConfigFile, "{\"Advert_Interstitial_Frequency\": ");
        Assert.True(StartGame().StartupFinished);
        Assert.Equal(LastFetchStatus.Failure, FirebaseRemoteConfig.Info.LastFetchStatus);
        Assert.Equal(120f, BeanInterstitialAdvertRequest.FrequencySeconds);
        Assert.Equal(150f, BeanInterstitialAdvertRequest.SessionDelaySeconds);
    }

    [Fact]
    public void RemindersAreScheduledInAcceptableHoursEachWithItsOwnBody()
    {
        // Times taken around the boot bound each reminder's fire time: that many days later, moved
        // into acceptable hours.
        DateTime before = DateTime.Now;
        StartGame();
        DateTime after = DateTime.Now;

        IReadOnlyList<DalmeTorNotification> reminders = NotificationManager.Instance.ScheduledNotifications;
        string[] bodies = Enumerable.Range(1, 4).Select(i => (string)new LocalizedString("ReminderNotificationBody" + i)).ToArray();
        // Reminder IDs are 3, 7 and 14, each scheduled that many days out, with three different
        // bodies drawn from the four localised reminder texts.
        Assert.Equal(new[] { 3, 7, 14 }, reminders.Select(n => n.m_notificationID));
        Assert.Equal(3, reminders.Select(n => n.m_body).Distinct().Count());
        foreach (DalmeTorNotification reminder in reminders)
        {
            Assert.Equal("Your van is waiting!", reminder.m_title);
            Assert.Contains(reminder.m_body, bodies);
            Assert.InRange(reminder.m_fireDateTime,
                NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(before.AddDays(reminder.m_notificationID)),
                NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(after.AddDays(reminder.m_notificationID)));
        }
    }

    [Fact]
    public void FireTimesOutsideNineToNineMoveToTheNextNineOClock()
    {
        DateTime day = new DateTime(2024, 12, 31);

        // Acceptable hours run from 9:00 up to but not including 21:00: earlier times move to 9:00
        // the same day, and 21:00 or later to 9:00 the next day.
        Assert.Equal(day.AddHours(9), NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(day.AddHours(8.99)));
        Assert.Equal(day.AddHours(9.5), NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(day.AddHours(9.5)));
        Assert.Equal(day.AddHours(20.99), NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(day.AddHours(20.99)));
        Assert.Equal(day.AddDays(1).AddHours(9), NotificationUtility.ChangeFireTimeIfNotInAcceptableHours(day.AddHours(21)));
    }

    [Fact]
    public void ShuffleReturnsAPermutationAndLeavesTheOriginal()
    {
        int[] original = { 0, 1, 2, 3 };
        HashSet<int> firsts = new HashSet<int>();
        // Over 100 shuffles each result is a permutation, the input stays untouched and every
        // value comes first at least once.
        for (int i = 0; i < 100; i++)
        {
            int[] shuffled = Randomiser.RandomiseCollection(original);
            Assert.Equal(original, shuffled.OrderBy(n => n));
            firsts.Add(shuffled[0]);
        }

        Assert.Equal(new[] { 0, 1, 2, 3 }, original);
        Assert.Equal(4, firsts.Count);
    }

    [Fact]
    public void BootedNotificationActionsRedirectOrReportAnInvalidCode()
    {
        NotificationActionManager manager = StartGame().GetComponent<NotificationActionManager>();
        List<object> shopOpened = new List<object>();
        ServiceLocator.GetService<MessageService>().Subscribe("SHOW_SHOP_PANEL", a_data => shopOpened.Add(a_data.Length));

        // A redirect key sends the message named after the prefix and shows no popup.
        manager.ReceiveNotificationData(new Dictionary<string, string> { { "REDIRECT_SHOW_SHOP_PANEL", "" } }, NotificationType.REMOTE);
        Assert.Single(shopOpened);
        Assert.Null(PopUpManager.Instance.CurrentPopUp);

        // An unknown promo code shows the Invalid code popup, which the second button closes.
        manager.ReceiveNotificationData(new Dictionary<string, string> { { "PROMOCODE_FREE10", "" } }, NotificationType.REMOTE);
        Assert.Equal("Invalid code", PopUpManager.Instance.CurrentPopUp.TitleText);
        PopUpManager.Instance.PressSecondButton();
        Assert.Null(PopUpManager.Instance.CurrentPopUp);
    }

    [Fact]
    public void NotificationDataIsQueuedUntilStartupThenRoutedByKey()
    {
        s_handled.Clear();
        // Boots without running frames, so start-up is not finished and incoming data is held
        // back.
        EngineLoop.Reset();
        GCStartUpManager startUpManager = GameBoot.Start();
        NotificationActionManager manager = startUpManager.GetComponent<NotificationActionManager>();
        // Actions are matched by name, and the invalid action takes data that no other action
        // handles.
        SetField(manager, "m_actions", new List<AbstractNotificationAction> { Action("REDIRECT_"), Action("PROMOCODE_"), Action("settings") });
        SetField(manager, "m_invalidCodeAction", Action("invalid"));

        manager.ReceiveNotificationData(new Dictionary<string, string> { { "PROMOCODE_FREE10", "a" } }, NotificationType.REMOTE);
        manager.ReceiveNotificationData(new Dictionary<string, string> { { "REDIRECT_shop", "b" }, { "settings", "c" } }, NotificationType.LOCAL);
        manager.ReceiveNotificationData(null, NotificationType.LOCAL);
        Assert.Empty(s_handled);

        Frames(2);
        Assert.True(startUpManager.StartupFinished);
        // After start-up the held data is routed in arrival order: a prefix action gets the rest
        // of the key as value, and an exact match gets the whole key.
        Assert.Equal(new[] { "PROMOCODE_|FREE10|a", "REDIRECT_|shop|b", "settings|settings|c" }, s_handled);

        s_handled.Clear();
        // Once started, data is handled at once: settings_x and nothing reach the invalid action
        // with values x and nothing, and the empty key yields no call.
        manager.ReceiveNotificationData(new Dictionary<string, string> { { "settings_x", "d" }, { "", "e" }, { "nothing", "f" } }, NotificationType.LOCAL);
        Assert.Equal(new[] { "invalid|x|d", "invalid|nothing|f" }, s_handled);

        // A manager created later still finds the booted start-up manager.
        Assert.Same(startUpManager, Create<NotificationActionManager>().StartupManager);
    }

    [Fact]
    public void RemoteConfigWaitsAfterAnInstallOrUpdateForANewerFetch()
    {
        int newVersions = 0;
        Action onNewVersion = () => newVersions++;
        try
        {
            // First run: no stored update time, and the boot's fetch fails (no server file).
            NewRun("1.0.0");
            StartGame();
            // A first run has no stored answer, so use is refused and the new-version callback
            // fires once; a successful fetch then allows it.
            Assert.False(RemoteConfigVersioningHelper.CanUseRemoteConfig(onNewVersion));
            Assert.Equal(1, newVersions);
            File.WriteAllText(RemoteConfigFile, "{}");
            RemoteConfigManager.Instance.GetConfigKeys();
            Assert.True(RemoteConfigVersioningHelper.CanUseRemoteConfig(onNewVersion));

            // Same version: the stored answer, though this run's fetch failed.
            File.Delete(RemoteConfigFile);
            NewRun("1.0.0");
            StartGame();
            Assert.Equal(LastFetchStatus.Failure, FirebaseRemoteConfig.Info.LastFetchStatus);
            // The same version reuses the stored answer without calling back again, though this
            // run's fetch failed.
            Assert.True(RemoteConfigVersioningHelper.CanUseRemoteConfig(onNewVersion));
            Assert.Equal(1, newVersions);
            File.WriteAllText(RemoteConfigFile, "{}");
            RemoteConfigManager.Instance.GetConfigKeys();

            // New version, asked before this run's fetch: the last fetch is the old version's.
            NewRun("1.1.0");
            GameBoot.Start();
            // A new version is refused until a fetch made after the update: the callback count
            // rises to 2, and after two frames the boot's fetch succeeds and use is allowed.
            Assert.False(RemoteConfigVersioningHelper.CanUseRemoteConfig(onNewVersion));
            Assert.Equal(2, newVersions);
            Frames(2);
            Assert.True(RemoteConfigVersioningHelper.CanUseRemoteConfig(onNewVersion));
        }
        finally
        {
            // Clears the version variable so it does not carry into later tests.
            Environment.SetEnvironmentVariable("PROGRAM_APP_VERSION", null);
        }
    }

    [Fact]
    public void TheMostRecentlyWokenManagerShowsItsPopup()
    {
        StartGame();
        GameObject firstPopup = Popup();
        GameObject secondPopup = Popup();
        Create<GameFailedToLoadManager>(m => SetField(m, "m_FailedToLoadPopup", firstPopup));
        // The managers share one static Instance, and it ends up as the later one, so only the
        // second popup is shown.
        Create<GameFailedToLoadManager>(m => SetField(m, "m_FailedToLoadPopup", secondPopup));

        GameFailedToLoadManager.Instance.ShowFailedToLoadPopup();

        Assert.True(secondPopup.activeSelf);
        Assert.False(firstPopup.activeSelf);
    }

    private static RecordingAction Action(string a_name)
    {
        return Create<RecordingAction>(a => a.m_name = a_name);
    }

    private static GameObject Popup()
    {
        GameObject popup = new GameObject("FailedToLoadPopup");
        popup.SetActive(false);
        return popup;
    }

    /// <summary>
    /// A new process of the given version: the helper's once-per-process state is cleared.
    /// </summary>
    private static void NewRun(string a_version)
    {
        Environment.SetEnvironmentVariable("PROGRAM_APP_VERSION", a_version);
        EngineLoop.Reset();
        // Resets the three private static flags by reflection so the helper acts as in a fresh
        // process.
        foreach (string name in new[] { "s_init", "s_firstLoad", "s_canUseRemoteConfig" })
        {
            typeof(RemoteConfigVersioningHelper).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }
    }
}
