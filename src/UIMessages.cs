/// <summary>
/// Holds the string keys for UI-related messages as fields on one class, which names itself as the
/// type argument of AbstractMessageConfig. Code elsewhere refers to a key by its field name, but
/// any comparison between keys sees only the string value. A field's name and its value can
/// therefore differ, and several do here. Blank lines split the keys into loose groups: screen
/// states, panel show and hide requests, HUD and booster events, timers, button presses, audio,
/// tutorial, social and VIP items. The class declares no methods or mutable state of its own.
/// </summary>
public class UIMessages : AbstractMessageConfig<UIMessages> {
    /// <summary>
    /// These keys are const, as most in this class are. The compiler copies each const's text into
    /// every assembly that uses it, so a changed value only reaches callers after they are rebuilt.
    /// </summary>
    public const string UI_START_GAME = "UI_START_GAME";
    public const string RESTART_RUN = "RESTART_RUN";
    public const string RETURN_TO_MAIN_MENU = "RETURN_TO_MAIN_MENU";

    /// <summary>
    /// This group holds the screen-state keys. MENU_STATE is the first case where the field name
    /// and the value differ: code written against MENU_STATE sends and matches "MENU_SELECT_STATE",
    /// so a text search for the field name will not find the value.
    /// </summary>
    public const string MENU_STATE = "MENU_SELECT_STATE";
    public const string UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL = "UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL";
    /// <summary>
    /// This value's text differs from the field name at its end. Anything that builds or compares
    /// this key as literal text must use the value exactly as written, character for character.
    /// </summary>
    public const string UPDATE_UPGRADE_ITEMS_FOR_DELIVERY_SUCCESS = "UPDATE_UPGRADE_ITEMS_FOR_DELIVERY_SUCCES_";
    public const string MENU_COSMETICS_STATE = "MENU_COSMETICS_STATE";
    public const string BOOSTER_MACHINE_STATE = "BOOSTER_MACHINE_STATE";
    public const string WORKORDER_SELECT_STATE = "WORKORDER_SELECT_STATE";
    public const string SHOP_STATE = "SHOP_STATE";
    public const string SETTINGS_STATE = "SETTINGS_STATE";
    public const string UPDATE_SETTINGS = "UPDATE_SETTINGS";
    public const string COUNTDOWN_STATE = "COUNTDOWN_STATE";
    public const string GAME_PLAY_STATE = "GAME_PLAY_STATE";
    public const string GAME_PAUSE_STATE = "GAME_PAUSE_STATE";
    public const string GAME_FAIL_STATE = "GAME_FAIL_STATE";
    public const string GAME_COMPLETE_STATE = "GAME_COMPLETE_STATE";
    public const string MENU_SUMMARY_STATE = "MENU_SUMMARY_STATE";

    /// <summary>
    /// Unlike the const fields around them, these two are static readonly. Their values are read at
    /// run time rather than copied into callers, so a change reaches callers without a rebuild.
    /// They cannot be used as switch case labels or as attribute arguments.
    /// </summary>
    public static readonly string UI_OPEN_PANEL = "UI_OPEN_PANEL";
    public static readonly string UI_CLOSE_PANEL = "UI_CLOSE_PANEL";

    /// <summary>
    /// This group holds the request keys. WORK_ORDER_DESTROY_REQUEST carries the text
    /// "RUN_REFRESH_REQUEST", and AREA_PURCHASE_REQUEST puts its words in the other order. A log
    /// that prints raw key text will show these values, not the field names.
    /// </summary>
    public const string AREA_PURCHASE_REQUEST = "PURCHASE_AREA_REQUEST";
    public const string AREA_SELECT_REQUEST = "AREA_SELECT_REQUEST";
    public const string WORK_ORDER_DESTROY_REQUEST = "RUN_REFRESH_REQUEST";
    public const string RUN_PLAY_REQUEST = "RUN_PLAY_REQUEST";
    public const string RUN_PLAY_RESULT = "RUN_PLAY_RESULT";
    public const string VEHICLE_UPGRADE_REQUEST = "VEHICLE_UPGRADE_REQUEST";

    /// <summary>
    /// These two values include a MAIN_MENU segment that the field names leave out. Code that
    /// matches by text must include it.
    /// </summary>
    public const string SHOW_AREAS = "SHOW_MAIN_MENU_AREAS";
    public const string SHOW_ROUTES = "SHOW_MAIN_MENU_ROUTES";

    /// <summary>
    /// This pair is not symmetric in its text: the show value is "SHOW_WORKORDERS" and the hide
    /// value is "HIDE_MAIN_MENU". Matching show to hide by swapping the first word of the value
    /// fails, so pair them by field name instead.
    /// </summary>
    public const string SHOW_ORDER_BOARD_MENU = "SHOW_WORKORDERS";
    public const string HIDE_ORDER_BOARD_MENU = "HIDE_MAIN_MENU";

    /// <summary>
    /// This group holds the HUD keys. REQUEST_HUD_PACKAGE_TARGET and SEND_HUD_PACKAGE_TARGET read
    /// as a request and reply pair, but they are two separate strings, and nothing in this class
    /// links them. UPDATE_LOST_PACKAGE_AMOUNT uses DROPPED rather than LOST in its value.
    /// </summary>
    public const string SHOW_HUD = "SHOW_HUD_PANEL";
    public const string SHOW_PAUSE = "SHOW_PAUSE";
    public const string SHOW_HUD_PEDALS = "SHOW_HUD_PEDALS";
    public const string SHOW_HUD_BOOSTERS = "SHOW_HUD_BOOSTERS";
    public const string HIDE_HUD = "HIDE_HUD_PANEL";
    public const string SHOW_HIDE_HUD_ANIMATION = "SHOW_HIDE_HUD_ANIMATION";
    public const string REQUEST_HUD_PACKAGE_TARGET = "REQUEST_HUD_PACKAGE_TARGET";
    public const string SEND_HUD_PACKAGE_TARGET = "SEND_HUD_PACKAGE_TARGET";
    public const string SHOW_DROPPED_PACKAGE = "SHOW_DROPPED_PACKAGE";
    public const string UPDATE_LOST_PACKAGE_AMOUNT = "UPDATE_DROPPED_PACKAGE_AMOUNT";
    public const string SHOW_GAME_OVER_PANEL = "SHOW_GAME_OVER_PANEL";
    public const string HIDE_GAME_OVER_PANEL = "HIDE_GAME_OVER_PANEL";
    public const string SET_TOP_CONTAINER = "SET_TOP_CONTAINER";
    public const string SHOW_TOP_CONTAINER = "SHOW_TOP_CONTAINER";
    public const string HIDE_TOP_CONTAINER = "HIDE_TOP_CONTAINER";
    public const string SHOW_BOOSTER_MACHINE_PANEL = "SHOW_BOOSTER_MACHINE_PANEL";
    public const string HIDE_BOOSTER_MACHINE_PANEL = "HIDE_BOOSTER_MACHINE_PANEL";
    public const string ON_GET_BOOSTER_ICON_ANIMATION_TRIGGER = "ON_GET_BOOSTER_ICON_ANIMATION_TRIGGER";
    public const string ON_GET_BOOSTER_BUTTON_ANIMATION_TRIGGER = "ON_GET_BOOSTER_BUTTON_ANIMATION_TRIGGER";
    public const string BLOCK_UI_INTERACTION = "BLOCK_UI_INTERACTION";
    public const string CRAFT_POWER_UP_PURCHASE_REQUEST = "CRAFT_POWER_UP_PURCHASE_REQUEST";
    public const string CRAFT_BOOSTER_MACHINE_CONSUMABLE_PURCHASE_REQUEST = "CRAFT_BOOSTER_MACHINE_CONSUMABLE_PURCHASE_REQUEST";
    /// <summary>
    /// BOOSTER_MACHINE_PURCHASE_RESULT has the value "CRAFT_POWER_UP_PURCHASE_RESULT", which
    /// follows the naming of CRAFT_POWER_UP_PURCHASE_REQUEST rather than its own field name.
    /// Renaming either field leaves the text unchanged.
    /// </summary>
    public const string BOOSTER_MACHINE_PURCHASE_RESULT = "CRAFT_POWER_UP_PURCHASE_RESULT";
    public const string START_BOOSTER_BUTTON_FILL = "START_BOOSTER_BUTTON_FILL";

    /// <summary>
    /// Here the show and hide keys mirror each other in both name and value. The two data keys are
    /// separate strings, so a listener on one does not receive the other.
    /// </summary>
    public const string SHOW_LEADERBOARD = "SHOW_LEADERBOARD";
    public const string HIDE_LEADERBOARD = "HIDE_LEADERBOARD";
    public const string SHOW_LEADERBOARD_DATA = "SHOW_LEADERBOARD_DATA";
    public const string SHOW_LEADERBOARD_DATA_STATUS = "SHOW_LEADERBOARD_DATA_STATUS";

    public const string SHOW_SETTINGS_PANEL = "SHOW_SETTINGS_PANEL";
    public const string HIDE_SETTINGS_PANEL = "HIDE_SETTINGS_PANEL";

    public const string SHOW_PAUSE_PANEL = "SHOW_PAUSE_PANEL";
    public const string HIDE_PAUSE_PANEL = "HIDE_PAUSE_PANEL";

    public const string SHOW_SHOP_PANEL = "SHOW_SHOP_PANEL";
    public const string HIDE_SHOP_PANEL = "HIDE_SHOP_PANEL";

    public const string SHOW_TUTORIAL_TIP = "SHOW_TUTORIAL_TIP";
    public const string HIDE_TUTORIAL_TIP = "HIDE_TUTORIAL_TIP";
    public const string SET_LEVEL_UP_TIP_ACTIVE = "SET_LEVEL_UP_TIP_ACTIVE";

    /// <summary>
    /// LOADING_CLOSE_FINISHED, LOADING_COMPLETE and HIDE_LOADING_PANEL are three distinct strings.
    /// This class does not order them or tie one to another.
    /// </summary>
    public const string SHOW_LOOT_BOX_PANEL = "SHOW_LOOT_BOX_PANEL";
    public const string HIDE_LOOT_BOX_PANEL = "HIDE_LOOT_BOX_PANEL";
    public const string SHOW_LOADING_PANEL = "SHOW_LOADING_PANEL";
    public const string LOADING_CLOSE_FINISHED = "LOADING_CLOSE_FINISHED";
    public const string LOADING_COMPLETE = "LOADING_COMPLETE";
    public const string HIDE_LOADING_PANEL = "HIDE_LOADING_PANEL";
    public const string SHOW_SKIP_TIME_PANEL = "SHOW_SKIP_TIME_PANEL";
    public const string HIDE_SKIP_TIME_PANEL = "HIDE_SKIP_TIME_PANEL";

    /// <summary>
    /// These slot and special-package keys keep their field names as values. Each is its own
    /// string, so buying a slot with gems and pressing the buy-gems button are separate keys.
    /// </summary>
    public const string SHOW_UNLOCK_SLOT_PANEL = "SHOW_UNLOCK_SLOT_PANEL";
    public const string SHOW_SLOTS_FULL_PANEL = "SHOW_SLOTS_FULL_PANEL";
    public const string SHOW_NOT_ENOUGH_GEMS_PANEL = "SHOW_NOT_ENOUGH_GEMS_PANEL";
    public const string ON_BUY_GEMS_FOR_SLOT_PRESSED = "ON_BUY_GEMS_FOR_SLOT_PRESSED";
    public const string HIDE_CURRENT_SPECIAL_PACKAGE_PANEL = "HIDE_CURRENT_SPECIAL_PACKAGE_PANEL";
    public const string HIGHLIGHT_SPECIAL_PACKAGE_SLOT = "HIGHLIGHT_SPECIAL_PACKAGE_SLOT";
    public const string HIDE_SPECIAL_PACKAGE_HIGHLIGHT = "HIDE_SPECIAL_PACKAGE_HIGHLIGHT";
    public const string BUY_SLOT_WITH_GEMS = "BUY_SLOT_WITH_GEMS";
    public const string SKIP_LOOT_BOX_TIMER_GEMS = "SKIP_LOOT_BOX_TIMER_GEMS";
    public const string SKIP_LOOT_BOX_TIMER_ADVERT = "SKIP_LOOT_BOX_TIMER_ADVERT";
    public const string START_LOOT_BOX_TIMER = "START_LOOT_BOX_TIMER";

    /// <summary>
    /// The field names speak of upgrades and cosmetics, but the values use VEHICLE. Raw text
    /// "SHOW_VEHICLE_PANEL" therefore maps back to SHOW_UPGRADES_COSMETICS_PANEL.
    /// </summary>
    public const string SHOW_UPGRADES_COSMETICS_PANEL = "SHOW_VEHICLE_PANEL";
    public const string HIDE_UPGRADES_COSMETICS_PANEL = "HIDE_VEHICLE_PANEL";
    public const string SET_COSMETICS = "SET_COSMETICS";
    public const string SET_PREVIEW_COSMETICS = "SET_PREVIEW_COSMETICS";
    public const string UPDATE_COSMETIC_PANEL = "UPDATE_COSMETIC_PANEL";
    public const string ON_TAP_TO_UNLOCK_BONUS_COSMETIC_PRESSED = "ON_TAP_TO_UNLOCK_BONUS_COSMETIC_PRESSED";

    public const string SET_DELIVERY_SUCCESS_UPGRADES_PANEL = "SET_DELIVERY_SUCCESS_UPGRADES_PANEL";
    public const string SET_UPGRADE_SCREEN_UPGRADES_PANEL = "SET_UPGRADE_SCREEN_UPGRADES_PANEL";

    public const string REPLACE_WHEEL = "REPLACE_WHEEL";
    public const string REPLACE_TOPPER = "REPLACE_TOPPER";
    public const string REPLACE_TRAIL = "REPLACE_TRAIL";

    /// <summary>
    /// UPDATE_LEVEL has the value "UPDATE_XP", while the other update keys in this group keep name
    /// and value equal. A search for "UPDATE_LEVEL" in logged key text will not match.
    /// </summary>
    public const string UPDATE_LEVEL = "UPDATE_XP";
    public const string UPDATE_GOLD = "UPDATE_GOLD";
    public const string UPDATE_GEMS = "UPDATE_GEMS";
    public const string UPDATE_LOST_BOX_TIME = "UPDATE_LOST_BOX_TIME";
    public const string UPDATE_DISTANCE = "UPDATE_DISTANCE";
    public const string UPDATE_SPECIAL_PACKAGE_UI = "UPDATE_SPECIAL_PACKAGE_UI";

    /// <summary>
    /// ORDER_BOARD_SLOT_SELECTED carries the text "WORK_ORDER_SELECTED". The other order board keys
    /// in this group use their own names as values.
    /// </summary>
    public const string ORDER_BOARD_SLOT_SELECTED = "WORK_ORDER_SELECTED";
    public const string UPDATE_ORDER_BOARD_RIGHT_PANEL = "UPDATE_ORDER_BOARD_RIGHT_PANEL";
    public const string UPDATE_ORDER_BOARD_SELECTED_SLOT = "UPDATE_ORDER_BOARD_SELECTED_SLOT";
    public const string UPDATE_ORDER_BOARD_SLOT_BOUGHT = "UPDATE_ORDER_BOARD_SLOT_BOUGHT";
    public const string FINISH_ORDER_BOARD_SLOT_TIMER = "FINISH_ORDER_BOARD_SLOT_TIMER";
    public const string DESTROY_WORK_ORDER = "DESTROY_WORK_ORDER";
    public const string WORK_ORDER_COMPLETE_ANIMATION_FINISHED = "WORK_ORDER_COMPLETE_ANIMATION_FINISHED";
    public const string WATCH_ADVERT_TO_FINISH_WORK_ORDER = "WATCH_ADVERT_TO_FINISH_WORK_ORDER";
    public const string TOGGLE_DELETE_BUTTON = "TOGGLE_DELETE_BUTTON";

    public const string UPDATE_TIMERS = "UPDATE_TIMERS";
    public const string UPDATE_WORK_ORDER_TIMERS = "UPDATE_WORK_ORDER_TIMERS";
    public const string UPDATE_BOOSTER_TOKEN_TIMERS = "UPDATE_BOOSTER_TOKEN_TIMERS";
    /// <summary>
    /// SPECIAL_PACKAGE_TIMER_COMPLETE drops the TIMER word from its value, which is
    /// "SPECIAL_PACKAGE_COMPLETE".
    /// </summary>
    public const string SPECIAL_PACKAGE_TIMER_COMPLETE = "SPECIAL_PACKAGE_COMPLETE";
    public const string SPECIAL_PACKAGE_PANEL_CLOSED = "SPECIAL_PACKAGE_PANEL_CLOSED";
    public const string EXTRA_SPECIAL_PACKAGE_AVAILABLE = "EXTRA_SPECIAL_PACKAGE_AVAILABLE";

    /// <summary>
    /// LOST_PACKAGE_LOOT_REQUEST has the short value "LOOT_REQUEST". A new key should not reuse
    /// that text, since two fields with equal strings compare equal and cannot be told apart.
    /// </summary>
    public const string LOST_PACKAGE_LOOT_REQUEST = "LOOT_REQUEST";
    public const string SHOW_DELIVERY_SUCCESS_PANEL = "SHOW_DELIVERY_SUCCESS_PANEL";
    public const string HIDE_DELIVERY_SUCCESS_PANEL = "HIDE_DELIVERY_SUCCESS_PANEL";

    /// <summary>
    /// This group holds the input and button-press keys, mostly ON_ followed by the control.
    /// Several values differ from their names. ON_PAUSE_PRESSED is "ON_HUD_PAUSE_PRESSED", and
    /// CHANGE_WORKORDER_SELECT_STATE gains an ON_ prefix. The two ON_GAMEOVER_WATCH_AD fields lose
    /// GAMEOVER, ON_UPGRADE_PURCHASE_PRESSED is "ON_UPGRADE_ITEM_PRESSED", and
    /// ON_ANDROID_LOGINOUT_PRESSED is "ON_ANDROID_LOGIN".
    /// </summary>
    public const string ON_GAS_DOWN = "ON_GAS_DOWN";
    public const string ON_GAS_UP = "ON_GAS_UP";
    public const string ON_BRAKE_DOWN = "ON_BRAKE_DOWN";
    public const string ON_BRAKE_UP = "ON_BRAKE_UP";
    public const string ON_BACK_PRESSED = "ON_BACK_PRESSED";
    public const string ON_BOOSTER_MACHINE_GO = "ON_BOOSTER_MACHINE_GO";
    public const string ON_RESUME_PRESSED = "ON_RESUME_PRESSED";
    public const string ON_PAUSE_PRESSED = "ON_HUD_PAUSE_PRESSED";
    public const string ON_VEHICLE_PRESSED = "ON_VEHICLE_PRESSED";
    public const string CHANGE_WORKORDER_SELECT_STATE = "ON_CHANGE_WORKORDER_SELECT_STATE";
    public const string ON_RETRY_PRESSED = "ON_RETRY_PRESSED";
    public const string ON_GAMEOVER_DONT_CONTINUE_PRESSED = "ON_GAMEOVER_DONT_CONTINUE_PRESSED";
    public const string ON_SUCCESS_CONTINUE_PRESSED = "ON_SUCCESS_CONTINUE_PRESSED";
    public const string ON_GAMEOVER_WATCH_AD_TO_SAVE_POWERUPS_PRESSED = "ON_WATCH_AD_TO_SAVE_POWERUPS_PRESSED";
    public const string ON_GAMEOVER_WATCH_AD_TO_HAVE_NEW_RUN_PRESSED = "ON_WATCH_AD_TO_HAVE_NEW_RUN_PRESSED";
    public const string ON_HOME_PRESSED_DELIVERY_SUCCESS = "ON_HOME_PRESSED_DELIVERY_SUCCESS";
    public const string ON_SHARE_PRESSED = "ON_SHARE_PRESSED";
    public const string ON_SHOP_PRESSED = "ON_SHOP_PRESSED";
    public const string ON_SHOP_BUY_PRESSED = "ON_SHOP_BUY_PRESSED";
    public const string ON_SHOP_TAB_PRESSED = "ON_SHOP_TAB_PRESSED";
    public const string ON_SHOP_ENABLE_PURCHASE = "ON_SHOP_ENABLE_PURCHASE";
    public const string ON_SETTINGS_PRESSED = "ON_SETTINGS_PRESSED";
    public const string ON_LEADERBOARD_PRESSED = "ON_LEADERBOARD_PRESSED";
    public const string ON_COSMETIC_TAB_PRESSED = "ON_COSMETIC_TAB_PRESSED";
    public const string ON_COSMETIC_ITEM_PRESSED = "ON_COSMETIC_ITEM_PRESSED";
    public const string ON_UPGRADE_PURCHASE_PRESSED = "ON_UPGRADE_ITEM_PRESSED";
    public const string ON_OPEN_LOOT_BOX_PRESSED = "ON_OPEN_LOOT_BOX_PRESSED";
    public const string ON_NATIVE_SHARE_PRESSED = "ON_NATIVE_SHARE_PRESSED";
    public const string ON_LOCKED_SLOT_ITEM_PRESSED = "ON_LOCKED_SLOT_ITEM_PRESSED";
    public const string ON_FACEBOOK_LOGINOUT_PRESSED = "ON_FACEBOOK_LOGINOUT_PRESSED";
    public const string ON_MUSIC_TOGGLE_PRESSED = "ON_MUSIC_TOGGLE_PRESSED";
    public const string ON_SOUND_TOGGLE_PRESSED = "ON_SOUND_TOGGLE_PRESSED";
    public const string ON_LOOT_BOX_REWARDED_AD_PRESSED = "ON_LOOT_BOX_REWARDED_AD_PRESSED";
    /// <summary>
    /// The pressed and complete keys for the loot box rewarded ad are separate strings. A listener
    /// for the result must use the COMPLETE key, not the PRESSED one.
    /// </summary>
    public const string ON_LOOT_BOX_REWARDED_AD_COMPLETE = "ON_LOOT_BOX_REWARDED_AD_COMPLETE";
    public const string ON_FAQ_PRESSED = "ON_FAQ_PRESSED";
    public const string ON_EMAIL_SUPPORT = "ON_EMAIL_SUPPORT";
    public const string ON_EMAIL_FEEDBACK = "ON_EMAIL_FEEDBACK";
    public const string ON_PRIVACY_POLICY = "ON_PRIVACY_POLICY";
    public const string ON_RESTORE_PURCHASE = "ON_RESTORE_PURCHASE";
    public const string ON_MORE_GAMES = "ON_MORE_GAMES";
    public const string ON_ANDROID_LOGINOUT_PRESSED = "ON_ANDROID_LOGIN";
    public const string ON_SOCIAL_MANAGER_INITIALISED = "ON_SOCIAL_MANAGER_INITIALISED";
    public const string ON_EMAIL_SUBSCRIBE = "ON_EMAIL_SUBSCRIBE";
    public const string ON_FACEBOOK_LIKE_BEAN = "ON_FACEBOOK_LIKE_BEAN";
    public const string ON_FACEBOOK_LIKE_DALMETOR = "ON_FACEBOOK_LIKE_DALMETOR";
    public const string ON_TWITTER_FOLLOW = "ON_TWITTER_FOLLOW";
    public const string ON_NEWSLETTER_SIGNUP = "ON_NEWSLETTER_SIGNUP";
    public const string ON_WORK_ORDER_TIMER_FINISHED = "ON_WORK_ORDER_TIMER_FINISHED";
    public const string ON_GAMEOVER_PAY_GEMS_TO_SAVE_POWERUPS_PRESSED = "ON_GAMEOVER_PAY_GEMS_TO_SAVE_POWERUPS_PRESSED";
    public const string FINISHED_ORDER_BOARD_TIMER_ANIMATION = "FINISHED_ORDER_BOARD_TIMER_ANIMATION";
    public const string ON_LAUNCH_BOOSTER_PRESSED = "ON_LAUNCH_BOOSTER_PRESSED";
    public const string TUTORIAL_ANIMATION_COMPLETE = "TUTORIAL_ANIMATION_COMPLETE";
    public const string GAME_FAILED_ADD_BUTTON_LISTENER = "GAME_FAILED_ADD_BUTTON_LISTENER";
    public const string GAME_CONTINUE_ADD_BUTTON_LISTENER = "GAME_CONTINUE_ADD_BUTTON_LISTENER";
    public const string SET_UPGRADE_UI_ITEM_BUILDER = "SET_UPGRADE_UI_ITEM_BUILDER";

    /// <summary>
    /// These audio and unlock-sound keys are distinct strings from the sound and music toggle
    /// button keys above. A handler for a mute key therefore does not match a toggle press.
    /// </summary>
    public const string SFX_MUTE = "SFX_MUTE";
    public const string MUSIC_MUTE = "MUSIC_MUTE";
    public const string AD_AUDIO_ACTIVE = "AD_AUDIO_ACTIVE";
    public const string PLAY_NEW_AREA_UNLOCK = "PLAY_NEW_AREA_UNLOCK";
    public const string PLAY_NEW_ROUTE_UNLOCK = "PLAY_NEW_ROUTE_UNLOCK";
    public const string SFX_PLAY_PURCHASE = "SFX_PLAY_PURCHASE";
    public const string SFX_PLAY_EXPAND_TAB = "SFX_PLAY_EXPAND_TAB";
    public const string ON_HERO_SOUND_PLAYED = "ON_HERO_SOUND_PLAYED";

    /// <summary>
    /// This is the second static readonly pair. TUTORIAL_OVERLAY_OPEN carries
    /// "OPEN_TUTORIAL_OVERLAY" with the verb first, while its partner keeps the name order.
    /// </summary>
    public static readonly string TUTORIAL_OVERLAY_OPEN = "OPEN_TUTORIAL_OVERLAY";
    public static readonly string TUTORIAL_OVERLAY_COMPLETE = "TUTORIAL_OVERLAY_COMPLETE";

    public const string ON_TUTORIAL_STATE = "ON_TUTORIAL_STATE";

    /// <summary>
    /// Intro and outro each have their own show key and finished key. The pause and resume keys are
    /// shared by both, since no key here is split by animation.
    /// </summary>
    public const string SHOW_TUTORIAL_INTRO = "SHOW_TUTORIAL_INTRO";
    public const string SHOW_TUTORIAL_OUTRO = "SHOW_TUTORIAL_OUTRO";
    public const string PAUSE_TUTORIAL_ANIMATION = "PAUSE_TUTORIAL_ANIMATION";
    public const string RESUME_TUTORIAL_ANIMATION = "RESUME_TUTORIAL_ANIMATION";
    public const string ON_INTRO_ANIMATION_FINISHED = "ON_INTRO_ANIMATION_FINISHED";
    public const string ON_OUTRO_ANIMATION_FINISHED = "ON_OUTRO_ANIMATION_FINISHED";
    public const string ON_BACK_ACTIVE_TOGGLE = "ON_BACK_ACTIVE_TOGGLE";

    /// <summary>
    /// These three keys sit apart from the wallet and lost-package update keys in the earlier
    /// groups. For example, UPDATE_WALLET is a different string from UPDATE_GOLD and UPDATE_GEMS.
    /// </summary>
    public const string CHECK_LEVEL_UP = "CHECK_LEVEL_UP";
    public const string UPDATE_WALLET = "UPDATE_WALLET";
    public const string UPDATE_LOST_PACKAGE_UI = "UPDATE_LOST_PACKAGE_UI";

    public const string HIDE_OPEN_MENU_PANELS = "HIDE_OPEN_MENU_PANELS";

    /// <summary>
    /// These are booster machine keys used after the show and hide panel keys near the HUD group.
    /// WATCH_ADVERT_TO_GET_POWERUP is a separate string from the game-over watch-ad button keys.
    /// </summary>
    public const string UPDATE_BOOSTER_ICONS = "UPDATE_BOOSTER_ICONS";
    public const string START_BOOSTER_MACHINE = "START_BOOSTER_MACHINE";
    public const string TURN_ON_DELIVERED_BOOSTER = "TURN_ON_DELIVERED_BOOSTER";
    public const string ENABLE_BOOSTER_INTERACTION = "ENABLE_BOOSTER_INTERACTION";
    public const string WATCH_ADVERT_TO_GET_POWERUP = "WATCH_ADVERT_TO_GET_POWERUP";
    public const string CHECK_IF_ALL_SLOTS_ARE_UNAVAILABLE = "CHECK_IF_ALL_SLOTS_ARE_UNAVAILABLE";

    /// <summary>
    /// Two skip panels are keyed under different strings: SHOW_TIMER_SKIP_PANEL in this group and
    /// SHOW_SKIP_TIME_PANEL with the loot box keys. They are not interchangeable.
    /// </summary>
    public const string SHOW_TIMER_SKIP_PANEL = "SHOW_TIMER_SKIP_PANEL";
    public const string TIMER_SKIP_PANEL_BUTTON_PRESSED = "TIMER_SKIP_PANEL_BUTTON_PRESSED";
    public const string TOGGLE_TIMER_SKIP_PANEL_BUTTONS = "TOGGLE_TIMER_SKIP_PANEL_BUTTONS";
    public const string CLOSE_TIMER_SKIP_PANEL = "CLOSE_TIMER_SKIP_PANEL";
    public const string PASS_SLOT_DATA_TO_TIMER_SKIP_PANEL = "PASS_SLOT_DATA_TO_TIMER_SKIP_PANEL";

    public const string OPEN_BEAN_LOVE_POPUP = "OPEN_BEAN_LOVE_POPUP";

    /// <summary>
    /// Each of these single-key lines is its own string. Nothing in the class relates them to the
    /// booster or upgrade groups elsewhere.
    /// </summary>
    public const string SHOW_BOOSTER_TOKEN_IN_BOOSTER_SCREEN = "SHOW_BOOSTER_TOKEN_IN_BOOSTER_SCREEN";

    public const string TURN_BOOSTER_SCREEN_BUTTONS_ON = "TURN_BOOSTER_SCREEN_BUTTONS_ON";

    public const string CHECK_UPGRADE_NOTIFICATION = "CHECK_UPGRADE_NOTIFICATION";

    public const string OPEN_BOOSTER_TOKEN_PANEL = "OPEN_BOOSTER_TOKEN_PANEL";
    public const string OPEN_UNREADY_LOST_BOXES_PANEL = "OPEN_UNREADY_LOST_BOXES_PANEL";

    /// <summary>
    /// These popup and slot keys keep their field names as values.
    /// CLOSE_INSUFFICIENT_CURRENCY_POPUP is a different string from PLAYER_HAS_INSUFFICIENT_GEMS,
    /// so opening and closing must each be sent explicitly.
    /// </summary>
    public const string SET_WORK_ORDER_TO_TIMER = "SET_WORK_ORDER_TO_TIMER";
    public const string BRING_CAR_TO_A_STOP = "BRING_CAR_TO_A_STOP";
    public const string PRESSED_FREE_BOX_BUTTON = "PRESSED_FREE_BOX_BUTTON";
    public const string PLAYER_HAS_INSUFFICIENT_GEMS = "PLAYER_HAS_INSUFFICIENT_GEMS";
    public const string POPULATE_SINGLE_GEM_PURCHASE_BUTTON = "POPULATE_SINGLE_GEM_PURCHASE_BUTTON";
    public const string CLOSE_INSUFFICIENT_CURRENCY_POPUP = "CLOSE_INSUFFICIENT_CURRENCY_POPUP";
    public const string UPDATE_ITEM_BOUGHT_ICON = "UPDATE_ITEM_BOUGHT_ICON";
    public const string PLAY_SLOT_COMPLETED_ANIMATION = "PLAY_SLOT_COMPLETED_ANIMATION";

    public const string OPEN_PRIVACY_POLICY_POPUP = "OPEN_PRIVACY_POLICY_POPUP";

    /// <summary>
    /// OPEN_SOCIAL_PROMPT_OR_NOT is a separate string from OPEN_SOCIAL_PROMPT_POPUP, so a listener
    /// on one does not receive the other. The same holds for the DETERMINE and UPDATE engagement
    /// button keys.
    /// </summary>
    public const string OPEN_SOCIAL_PROMPT_OR_NOT = "OPEN_SOCIAL_PROMPT_OR_NOT";
    public const string OPEN_SOCIAL_PROMPT_POPUP = "OPEN_SOCIAL_PROMPT_POPUP";
    public const string OPEN_SOCIAL_REWARD_POPUP = "OPEN_SOCIAL_REWARD_POPUP";
    public const string DETERMINE_SOCIAL_ENGAGEMENT_BUTTON = "DETERMINE_SOCIAL_ENGAGEMENT_BUTTON";
    public const string CHECK_FB_CONNECT_REWARD = "CHECK_FB_CONNECT_REWARD";
    public const string GIVE_SOCIAL_REWARD = "GIVE_SOCIAL_REWARD";
    public const string UPDATE_SOCIAL_ENGAGEMENT_BUTTON = "UPDATE_SOCIAL_ENGAGEMENT_BUTTON";

    /// <summary>
    /// This group holds the VIP keys. CLAIM_VIP_REWARD has the generic value "REWARD_CLAIMED" with
    /// no VIP in the text, so any other field given that same string would collide with it.
    /// </summary>
    public const string UPDATE_VIP_REWARD_DATA = "UPDATE_VIP_REWARD_DATA";
    public const string CLAIM_VIP_REWARD = "REWARD_CLAIMED";
    public const string SET_VIP_REWARD_PANEL_DATA = "SET_VIP_REWARD_PANEL_DATA";
    public const string VIP_STATE = "VIP_STATE";
    public const string SHOW_VIP_PANEL = "SHOW_VIP_PANEL";
    public const string HIDE_VIP_PANEL = "HIDE_VIP_PANEL";
    public const string NO_ITEM_PRODUCT_DATA = "NO_ITEM_PRODUCT_DATA";
    /// <summary>
    /// CLEAR_SHOP_NON_CONSUMABLE_ITEMS and NO_ITEM_PRODUCT_DATA sit with the VIP keys but are plain
    /// strings. Placing them in this group does not tie them to VIP handling.
    /// </summary>
    public const string CLEAR_SHOP_NON_CONSUMABLE_ITEMS = "CLEAR_SHOP_NON_CONSUMABLE_ITEMS";
    public const string OPEN_VIP_PASS_PURCHASE_PROMPT_POPUP = "OPEN_VIP_PASS_PURCHASE_PROMPT_POPUP";
    public const string VIP_PASS_BUTTON_PRESSED = "VIP_PASS_BUTTON_PRESSED";
}
