/*
 * Builds a debug options panel whose entries carry category, display-name and sort attributes,
 * grouping ad, analytics, item, leaderboard and remote config actions. Most ad segmentation values
 * are set in two steps: a property stores a value in a private field, and a matching Submit method
 * sends it to AdManager. The IAP activity flag is the exception and sends its value on every set.
 * Ad request methods send the editable placement ID. Methods that change stored values raise
 * PropertyChanged with the affected property's name so a listener can re-read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Scores.Managers;
using PriraRen.Skeleton.Analytics.Managers;
using UnityEngine;
using Analytics = PriraRen.Skeleton.Analytics;

public class SROptions {
    /// <summary>
    /// Created during static initialization, so the instance field initializers below, including
    /// the read of the global app settings, run the first time this type is touched.
    /// </summary>
    private static readonly SROptions _current = new SROptions();

    /// <summary>
    /// Defaults to m_androidFyberAppID from the global app settings. The PlacementID property can
    /// override it before any request is made.
    /// </summary>
    private string m_placementID = AppConfigManager.GlobalAppSettingsInstance.fyber.m_androidFyberAppID;
    
    private int m_userAge;
    private UserConnectionType m_userConnection;
    private double m_userLongitude;
    private double m_userLatitude;
    private List<string> m_userInterests = new List<string>();
    private string m_addedInterest;
    private bool m_isIAPBuyer;
    private float m_userIAPAmount;
    private int m_userSessionCount;
    private string m_customKey;
    private string m_customData;

    /// <summary>
    /// Position in the remote config key array. It is shared by RemoteConfigChooseKey, which sets
    /// it, and RemoteConfigTestGetValue, which reads it.
    /// </summary>
    private int m_currentlySelectedKeyIndex;

    /////////////////////////
    /// FYBER INTEGRATION ///
    /////////////////////////

    #region Fyber
    [Category("Advertising")]
    [DisplayName("Show Integration")]
    public void ShowIntegration() {
      // Makes the same call as OpenFyberTestSuite further down, but appears under the Advertising
      // category.
      FyberPlugin.IntegrationAnalyzer.ShowTestSuite();
    }

    /// <summary>
    /// The request methods read m_placementID when they are called, so an edit here applies to the
    /// next request, not to ads already requested.
    /// </summary>
    [Category("Advertising")]
    [DisplayName("Placement/AdZone ID")]
    [Sort(0)]
    public string PlacementID { get {return m_placementID;} set { m_placementID=value; } }

    /// <summary>
    /// Each request and show pair shares one Sort value (1 for rewarded video, 2 for interstitial,
    /// and so on), keeping the pair together in order.
    /// </summary>
    [Category("Advertising")]
    [DisplayName("Rewarded Video - Request")]
    [Sort(1)]
    public void RequestRewardedVideo() {
      AdManager.Instance.RequestRewardedVideoAd(m_placementID);
    }

    [Category("Advertising")]
    [DisplayName("Rewarded Video - Show")]
    [Sort(1)]
    public void ShowRewardedVideo() {
      AdManager.Instance.StartRewardedVideoAd();
    }

    [Category("Advertising")]
    [DisplayName("Interstitial - Request")]
    [Sort(2)]
    public void RequestInterstitial() {
      AdManager.Instance.RequestInterstitialAd(m_placementID);
    }

    [Category("Advertising")]
    [DisplayName("Interstitial - Show")]
    [Sort(2)]
    public void ShowInterstitial() {
      AdManager.Instance.StartInterstitialAd();
    }

    [Category("Advertising")]
    [DisplayName("Offer Wall - Request")]
    [Sort(3)]
    public void RequestOfferWallAd() {
      AdManager.Instance.RequestOfferWallAd(m_placementID);
    }

    [Category("Advertising")]
    [DisplayName("Offer Wall - Show")]
    [Sort(3)]
    public void ShowOfferWallAd() {
      AdManager.Instance.StartOfferWallAd();
    }

    [Category("Advertising")]
    [DisplayName("Banner - Request")]
    [Sort(4)]
    public void RequestBannerAd() {
      // Banner requests always use the fixed BANNER size. To try another size, this argument has
      // to change.
      AdManager.Instance.RequestBannerAd(m_placementID, FyberPlugin.AdMobNetworkBannerSizes.BANNER);
    }

    [Category("Advertising")]
    [DisplayName("Banner - Show Top")]
    [Sort(4)]
    public void ShowBannerAdTop() {
      AdManager.Instance.StartBannerAdTop();
    }

    [Category("Advertising")]
    [DisplayName("Banner - Show Bottom")]
    [Sort(4)]
    public void ShowBannerAdBottom() {
      AdManager.Instance.StartBannerAdBottom();
    }

    [Category("Advertising")]
    [DisplayName("Banner - Remove")]
    [Sort(4)]
    public void RemoveBannerAd() {
      AdManager.Instance.RemoveBannerAd();
    }
    #endregion

    ////////////////////////
    /// SEGMENTATION API ///
    ////////////////////////

    #region User Segmentation
    [Category("Advertising")]
    [DisplayName("Segmentation - Generate Log Report")]
    [Sort(5)]
    public void LogUserSummary() {
      // Passes null to GetUserSummary and logs whatever string comes back.
      GCDebug.Log(AdManager.Instance.GetUserSummary(null));
    }

    /// <summary>
    /// Only stores the age locally. AdManager does not see it until SubmitUserAge runs.
    /// </summary>
    [Category("Advertising")]
    [DisplayName("Segmentation - User Age")]
    [Sort(6)]
    public int SetUserAge {
      get { return m_userAge; }
      set { m_userAge = value; }
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - Submit User Age")]
    [Sort(6)]
    public void SubmitUserAge() {
      AdManager.Instance.SetUserAge(m_userAge);
    }


    /// <summary>
    /// Only two choices are offered. SubmitUserConnection maps each one to a Unity
    /// NetworkReachability value.
    /// </summary>
    public enum UserConnectionType { wifi, three_g }

    [Category("Advertising")]
    [DisplayName("Segmentation - User Connection")]
    [Sort(7)]
    public UserConnectionType SetUsersConnectionType {
      get { return m_userConnection; }
      set {  m_userConnection = value;    }
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - Submit User Connection")]
    [Sort(7)]
    public void SubmitUserConnection() {
      // Parses as (m_userConnection == three_g) == true, which is the same as plain equality.
      // three_g maps to ReachableViaCarrierDataNetwork.
      if(m_userConnection == UserConnectionType.three_g == true) {
        AdManager.Instance.SetUserConnectionType(NetworkReachability.ReachableViaCarrierDataNetwork);
      }
      // wifi maps to ReachableViaLocalAreaNetwork. The field holds one value, so at most one of
      // the two branches sends anything.
      if(m_userConnection == UserConnectionType.wifi == true) {
        AdManager.Instance.SetUserConnectionType(NetworkReachability.ReachableViaLocalAreaNetwork);
      }
    }

    /// <summary>
    /// Read-only and rebuilt from m_userInterests on each read. Code that changes the list raises a
    /// change for this name so the joined text is re-read.
    /// </summary>
    [Category("Advertising")]
    [DisplayName("Segmentation - User Interests")]
    [Sort(8)]
    public string UserInterests { get {return UserInterestsAsString();} }

    /// <summary>
    /// Holds the interest text being typed. AddNewUserInterest moves it into the list and then
    /// blanks it.
    /// </summary>
    [Category("Advertising")]
    [DisplayName("Segmentation - New User Interest")]
    [Sort(9)]
    public string UserInterest {
      get { return m_addedInterest; }
      set { m_addedInterest = value; }
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - Add User Interest")]
    [Sort(9)]
    public void AddUserInterest() {
      AddNewUserInterest();
    }
     
    [Category("Advertising")]
    [DisplayName("Segmentation - Submit User Interests")]
    [Sort(9)]
    public void SubmitUserInterests() {
      // Sends the whole accumulated list as an array. Adding interests alone never reaches
      // AdManager.
      AdManager.Instance.SetUserInterests(m_userInterests.ToArray());
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - Clear All User Interests")]
    [Sort(10)]
    public void ClearAllUserInterests() {
      // Both the typed text and the accumulated list are emptied.
      m_addedInterest = string.Empty;
      m_userInterests.Clear();

      // Unlike adding, clearing sends the empty array right away, without a separate submit.
      AdManager.Instance.SetUserInterests(new string[]{});

      OnPropertyChanged(nameof(UserInterests)); //Updates the displayed string to empty.
      OnPropertyChanged(nameof(UserInterest));
    }

    
    [Category("Advertising")]
    [DisplayName("Segmentation - User IAP activity")]
    [Sort(11)]
    public bool UserIAPActivity {
      get { return m_isIAPBuyer; }
      // Setting this sends the flag to AdManager immediately, so toggling it has an effect without
      // any submit step.
      set { 
        m_isIAPBuyer = value;
        AdManager.Instance.SetUserIapActivity(m_isIAPBuyer);
      }
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - User IAP amount")]
    [Sort(12)]
    public float SetUserIAPAmount {
      // Only stored locally until SubmitUserIAPAmount sends it.
      get { return m_userIAPAmount; }
      set { m_userIAPAmount = value; }
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - Submit User IAP amount")]
    [Sort(12)]
    public void SubmitUserIAPAmount() {
      AdManager.Instance.SetUserIapAmount(m_userIAPAmount);
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - User Session Count")]
    [Sort(13)]
    public int SetUserSessionCount {
      // Only stored locally until SubmitUserSessionCount sends it.
      get { return m_userSessionCount; }
      set { m_userSessionCount = value; }
    }
    
    [Category("Advertising")]
    [DisplayName("Segmentation - Submit User Session Count")]
    [Sort(13)]
    public void SubmitUserSessionCount() {
      AdManager.Instance.SetUserSessionCount(m_userSessionCount);
    }
    
      
    [Category("Advertising")]
    [DisplayName("Segmentation - Set Label for Custom Value")]
    [Sort(14)]
    public string SetCustomValueKey {
      // Label half of a custom segmentation pair. SubmitCustomSegmentValue needs both this and the
      // data to be non-empty.
      get { return m_customKey; }
      set { m_customKey = value; }
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - Set Data for Custom Value")]
    [Sort(14)]
    public string SetCustomValueData {
      get { return m_customData; }
      set { m_customData = value; }
    }

    [Category("Advertising")]
    [DisplayName("Segmentation - Submit Custom Value")]
    [Sort(14)]
    public void SubmitCustomSegmentValue() {
      // If either the key or the data is null or empty, nothing is logged or sent, and both fields
      // keep their text.
      if (!string.IsNullOrEmpty(m_customKey) && !string.IsNullOrEmpty(m_customData)) {
        GCDebug.Log("Set Custom Segmentation Value! " + "Key: " + m_customKey + " Value: " + m_customData);

        AdManager.Instance.SetCustomUserSegmentationValue(m_customKey, m_customData);
        // After a successful send both inputs are blanked, and change notifications tell listeners
        // to re-read the now-empty fields.
        m_customKey = string.Empty;
        m_customData = string.Empty;

        OnPropertyChanged(nameof(SetCustomValueKey));
        OnPropertyChanged(nameof(SetCustomValueData));
      }
    }

    
    [Category("Advertising")]
    [DisplayName("RESET ALL USER SEGMENTATION DATA")]
    [Sort(15)]
    public void ResetUserValues() {
      // Sends default values straight to AdManager (age 0, LAN connection, no interests, no IAP
      // activity, amount 0, session count 0). The locally stored fields keep their old values, and
      // no change notifications are raised.
      AdManager.Instance.SetUserAge(0);
      AdManager.Instance.SetUserConnectionType(NetworkReachability.ReachableViaLocalAreaNetwork);
      AdManager.Instance.SetUserInterests(new string[]{});
      AdManager.Instance.SetUserIapActivity(false);
      AdManager.Instance.SetUserIapAmount(0.0f);
      AdManager.Instance.SetUserSessionCount(0);
    }
    #endregion

    ///////////////////////
    /// FYBER TEST SUITE //
    ///////////////////////

    #region FyberTest
    [Category("Advertising - Fyber")]
    [DisplayName("Open Fyber Test Suite")]
    [Sort(17)]
    public void OpenFyberTestSuite() {
      FyberPlugin.IntegrationAnalyzer.ShowTestSuite();
    }
    #endregion
    /// <summary>
    /// For example, a list of "cars" and "music" becomes "cars, music", and an empty list gives an
    /// empty string.
    /// </summary>
    private string UserInterestsAsString() {
      //Turns userInterests list of strings into display string done by ',' delimination.
      return string.Join(", ", m_userInterests.ToArray());
    }

    private void AddNewUserInterest() {
      // Null or empty text is ignored. Repeated text is added again, so the list can hold
      // duplicates.
      if (m_addedInterest != null && m_addedInterest != string.Empty) { //Adds a new user interest to list of strings and is displayable via function.

        m_userInterests.Add(m_addedInterest);
        m_addedInterest = string.Empty;

        OnPropertyChanged(nameof(UserInterests));
        OnPropertyChanged(nameof(UserInterest));
      }
    }
    /////////////////////////
    /// Analytics Platform//
    ////////////////////////


    #region Analytics Platform
    [Category("Analytics")]
    [DisplayName("Set Test User Property")]
    [Sort(1)]
    public void SetTestUserProperty() {
      Analytics.Managers.AnalyticsManager.Instance.SetUserProperty("Test", "Tested");
    }
    
    [Category("Analytics")]
    [DisplayName("Log Custom 'progress' Event")]
    [Sort(2)]
    public void LogCustomEvent() {
      // Both parameter values are strings, so "0.4" is logged as text rather than as a number.
      var parameters = new Dictionary<string, object>() {{"ProgressItem", "Mission 1"}, {"ProgressAmount", "0.4"}};
      Analytics.Managers.AnalyticsManager.Instance.LogEvent("progress", parameters);
    }
    
    [Category("Analytics")]
    [DisplayName("Log Predefined 'level_up' Event")]
    [Sort(3)]
    public void LogPredefined() {
      var parameters = new Dictionary<string, object>() {{"ParameterLevel", "14"}, {"ParameterCharacter", "TestPlayer"}};
      // The event name comes from the PredefinedEvent constant, not a literal string as in
      // LogCustomEvent.
      Analytics.Managers.AnalyticsManager.Instance.LogEvent(Analytics.PredefinedEvent.EventLevelUp, parameters);
    }
    #endregion
    
    /////////////////////////
    /// Item Awarding //////
    /////////////////////////
    
    #region Item Awarding
    [Category("Items")]
    [DisplayName("Award All Cosmetic Items")]
    [Sort(0)]
    public void AwardCosmetics() {
      // The first argument picks a cosmetic type and the second a rarity. The calls in this region
      // pass NONE for whichever one the button does not narrow, and this call passes NONE for
      // both.
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.NONE);
    }
    
    [Category("Items")]
    [DisplayName("Award 1000 Coins")]
    [Sort(1)]
    public void Award1000Coins() {
      // The Give calls pass fixed amounts. The method name and the display name state the amount,
      // and the amounts in the calls are the values actually granted.
      AppMain.CurrentTransactionManager.GiveGold(1000);
    }

    [Category("Items")]
    [DisplayName("Award 5000 Coins")]
    [Sort(2)]
    public void Award5000Coins() {
      AppMain.CurrentTransactionManager.GiveGold(5000);
    }
    
    [Category("Items")]
    [DisplayName("Award 5 Gems")]
    [Sort(3)]
    public void Award5Gems() {
      AppMain.CurrentTransactionManager.GiveGems(5);
    }

    [Category("Items")]
    [DisplayName("Award 100 Gems")]
    [Sort(4)]
    public void Award20Gems() {
      AppMain.CurrentTransactionManager.GiveGems(100);
    }

    [Category("Items")]
    [DisplayName("Award 1 Engine Upgrade Token")]
    [Sort(7)]
    public void Award1EngineUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveEngineUpgradeToken(1);
    }
    
    [Category("Items")]
    [DisplayName("Award 5 Engine Upgrade Token")]
    [Sort(8)]
    public void Award5EngineUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveEngineUpgradeToken(5);
    }

    [Category("Items")]
    [DisplayName("Award 1 Grip Upgrade Token")]
    [Sort(9)]
    public void Award1GripUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveGripUpgradeToken(1);
    }

    [Category("Items")]
    [DisplayName("Award 5 Grip Upgrade Token")]
    [Sort(10)]
    public void Award5GripUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveGripUpgradeToken(5);
    }
    
    [Category("Items")]
    [DisplayName("Award 1 Suspension Upgrade Token")]
    [Sort(11)]
    public void Award1SuspensionUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveSuspensionUpgradeToken(1);
    }
    
    [Category("Items")]
    [DisplayName("Award 5 Suspension Upgrade Token")]
    [Sort(12)]
    public void Award5SuspensionUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveSuspensionUpgradeToken(5);
    }

    [Category("Items")]
    [DisplayName("Award 1 Handling Upgrade Token")]
    [Sort(13)]
    public void Award1HandlingUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveHandlingUpgradeToken(1);
    }

    [Category("Items")]
    [DisplayName("Award 5 Handling Upgrade Token")]
    [Sort(14)]
    public void Award5HandlingUpgradeToken() {
      AppMain.CurrentTransactionManager.GiveHandlingUpgradeToken(5);
    }

    [Category("Items")]
    [DisplayName("Award 1 BonusGold Token")]
    [Sort(19)]
    public void Award1BoosterToken() {
      AppMain.CurrentTransactionManager.GiveBoosterToken(1);
    }

    [Category("Items")]
    [DisplayName("Award All Skins")]
    [Sort(20)]
    public void AwardAllSkins() {
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.SKINS, Rarity.NONE);
    }

    [Category("Items")]
    [DisplayName("Award All Toppers")]
    [Sort(21)]
    public void AwardAllToppers() {
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.TOPPERS, Rarity.NONE);
    }

    [Category("Items")]
    [DisplayName("Award All Trails")]
    [Sort(22)]
    public void AwardAllTrails() {
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.TRAILS, Rarity.NONE);
    }
    
    [Category("Items")]
    [DisplayName("Award All Wheels")]
    [Sort(23)]
    public void AwardAllWheels() {
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.WHEELS, Rarity.NONE);
    }

    [Category("Items")]
    [DisplayName("Award All Common Cosmetics")]
    [Sort(24)]
    public void AwardAllCommonCosmetics() {
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.COMMON);
    }
    
    [Category("Items")]
    [DisplayName("Award All Rare Cosmetics")]
    [Sort(25)]
    public void AwardAllRareCosmetics() {
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.RARE);
    }
    
    [Category("Items")]
    [DisplayName("Award All Epic Cosmetics")]
    [Sort(26)]
    public void AwardAllEpicCosmetics() {
      AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.EPIC);
    }
    
    #endregion


    /////////////////////////
    /// Leaderboards ////////
    /////////////////////////
    
    #region Leaderboard
    [Category("Leaderboards")]
    [DisplayName("Post Test Score")]
    [Sort(0)]
    public void PostTestScore() {
      // Posts whatever TestScore currently holds. It is 0 until the TestScore property is edited.
      ScoreManager.Instance.LogScore(TestScore);
    }

    [Category("Leaderboards")]
    [DisplayName("Test Score")]
    [Sort(1)]
    public int TestScore { get; set; }

    #endregion

    #region INPC
    /// <summary>
    /// Returns the single instance created at type initialization. Code that edits values through
    /// it shares state with the panel.
    /// </summary>
    public static SROptions Current { get { return _current; } }

    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// The null check means that with no subscribers the call does nothing. Otherwise the handler
    /// receives this instance and the property name.
    /// </summary>
    public void OnPropertyChanged(string propertyName) {
      if (PropertyChanged != null) {
        PropertyChanged(this, propertyName);
      }
    }
    #endregion

    #region RemoteConfigManager
    
    [Category("Remote Config Testing")]
    [DisplayName("Config State")]
    [Sort(0)]
    public string RemoteConfigGetState {
      // Joins the last fetch status and the config state with a slash, giving text of the form
      // "<status>/<state>".
      get {
        var stateStatus = RemoteConfigManager.Instance.GetLastFetchStatus();
        stateStatus += "/" + RemoteConfigManager.Instance.GetConfigState().ToString();
        return stateStatus;
      }
    }

   
    [Category("Remote Config Testing")]
    [DisplayName("Config Value")]
    [Sort(1)]
    public ArraySelection RemoteConfigChooseKey {
      // A new ArraySelection is built on every read from the keys the manager returns at that
      // moment, paired with the stored index.
      get {
        return new ArraySelection() {
          array = RemoteConfigManager.Instance.GetConfigKeys().ToArray(),
          index = m_currentlySelectedKeyIndex
        };
      }
      // Only the index from the incoming selection is kept. The GetValue entry is then notified so
      // it re-reads using the new key.
      set {
        m_currentlySelectedKeyIndex = value.index;
        
        OnPropertyChanged(nameof(RemoteConfigTestGetValue));
      }
    }

    [Category("Remote Config Testing")]
    [DisplayName("GetValue")]
    [Sort(2)]
    public string RemoteConfigTestGetValue {
      get {
        // The stored index is applied to a key list fetched fresh on each read, so it selects
        // whichever key is at that position now.
        var keys = RemoteConfigManager.Instance.GetConfigKeys().ToArray();
        var key = keys[m_currentlySelectedKeyIndex];
        // This text is the starting content of the ref argument. If TryGetConfigValue does not
        // overwrite it, this text is what gets returned.
        var value = "RemoteConfigValue.Exception";
        
        RemoteConfigManager.Instance.TryGetConfigValue(new RemoteConfigValueManager.RemoteConfigValueDebug(key, value), ref value);
        return value;
      }
      // The assigned value is discarded. Setting only raises a change notification so the value is
      // fetched again.
      set { OnPropertyChanged(nameof(RemoteConfigTestGetValue));}
    }
    
    #endregion
    

    #region Sample Attribute Definitions
    /// <summary>
    /// Nested attribute holding a Min and Max pair for properties. No member in this class applies
    /// it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : System.Attribute {
      public readonly double Max;
      public readonly double Min;

      public NumberRangeAttribute(double min, double max) {
        this.Min = min;
        this.Max = max;
      }
    }

    /// <summary>
    /// Nested attribute holding a step size for properties. No member in this class applies it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : System.Attribute {
      public readonly double Increment;

      public IncrementAttribute(double increment) {
        this.Increment = increment;
      }
    }

    /// <summary>
    /// Within this class, [Sort] resolves to this nested type. Entries can share a priority, as the
    /// request and show pairs do.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class SortAttribute : System.Attribute {
      public readonly int SortPriority;

      public SortAttribute(int priority) {
        this.SortPriority = priority;
      }
    }

    /// <summary>
    /// Because nested types are found before names imported by using directives, [DisplayName] on
    /// members here binds to this class rather than System.ComponentModel.DisplayNameAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class DisplayNameAttribute : System.Attribute {
      public readonly string Name;

      public DisplayNameAttribute(string name) {
        this.Name = name;
      }
    }
    #endregion
  }
