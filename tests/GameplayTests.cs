/*
 * Exercises run gameplay through a scene assembled in code. BuildRun creates the state machine,
 * vehicle, stack, camera and lost-package managers, wires them into GamePlayManager by setting
 * serialized fields through Make, and advances one frame before a test drives it. Tests act only
 * through public calls, time advanced with Frames, and the MessageService, then check states,
 * positions, zoom or recorded messages. Record returns a list that keeps growing after it is
 * returned, so assertions read it after the calls expected to send. Tests that need no run scene
 * create their components directly.
 */
using System.Collections.Generic;
using IxvoVia.PopupManager;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// Run flow, camera, driving, back button, screen history, delayed actions, level editor,
/// scrolling backgrounds and animation relays.
/// </summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// Set by BuildRun and left null in tests that never call it; Zoom and the run tests read them.
    /// </summary>
    private GameStateMachine m_states;
    private VehicleManager m_vehicle;
    private StackManager m_stack;
    private CameraManager m_camera;
    private LostPackageManager m_lost;
    private GamePlayManager m_play;

    // The run scene: the vehicle at x = -5 (the depot), the camera offset (2, 1).
    private void BuildRun()
    {
        StartGame();
        m_states = Create<GameStateMachine>();
        m_vehicle = Create<VehicleManager>(v => v.transform.position = new Vector3(-5f, 0f, 0f));
        m_stack = Make<StackManager>("m_stackData", LoadAsset<StackData>("stacks.json"));
        // With the vehicle at (-5, 0) this offset puts the camera at (-3, 1), the start position
        // the camera test asserts.
        m_camera = Make<CameraManager>("m_stackManager", m_stack, "m_vehicleManager", m_vehicle, "m_vehicleTransform", m_vehicle.transform,
            "m_vehicleOffset", new Vector2(2f, 1f), "m_mainOrthographicCamera", Create<Camera>());
        GameObject prefab = new GameObject("LostPackage");
        // An inactive template is not found by Object.FindObjectOfType, so only spawned copies
        // count as packages in the lost-package tests.
        prefab.SetActive(false);
        prefab.AddComponent<LostPackage>();
        m_lost = Make<LostPackageManager>("m_lostPackagePrefab", prefab);
        m_play = Make<GamePlayManager>("m_gameStateMachine", m_states, "m_vehicleManager", m_vehicle, "m_stackManager", m_stack,
            "m_cameraManager", m_camera, "m_lostPackageManager", m_lost);
        Frames(1);
    }

    // Create<T> with its serialized fields as name, value pairs.
    private static T Make<T>(params object[] a_fields) where T : Component
    {
        // a_fields alternates name and value, so i steps by two and each pair sets one field;
        // Make<StackManager>("m_stackData", data) sets a single field and needs an even-length
        // array.
        return Create<T>(c =>
        {
            for (int i = 0; i < a_fields.Length; i += 2)
            {
                SetField(c, (string)a_fields[i], a_fields[i + 1]);
            }
        });
    }

    private static List<string> Record(params string[] a_messages)
    {
        List<string> received = new List<string>();
        foreach (string message in a_messages)
        {
            // Each entry is the message name plus ":" and its first datum when there is one, so a
            // false flag records "SHOW_HIDE_HUD_ANIMATION:False" and a bare send records just the
            // name; handlers stay subscribed for the rest of the test.
            ServiceLocator.GetService<MessageService>().Subscribe(message, d => received.Add(message + (d.Length > 0 ? ":" + d[0] : "")));
        }

        return received;
    }

    private float Zoom
    {
        // Reads the camera injected into the camera manager by BuildRun, so it only works after
        // BuildRun.
        get { return GetField<Camera>(m_camera, "m_mainOrthographicCamera").orthographicSize; }
    }

    // The device's back key.
    private static void Back()
    {
        GCBackButtonMessenger.BackButtonPressed();
    }

    [Fact]
    public void FailsWaitThenEndThePlayOrRestartTheTutorial()
    {
        BuildRun();
        List<string> messages = Record("BRING_CAR_TO_A_STOP", "SHOW_HIDE_HUD_ANIMATION");
        m_play.CountdownComplete();
        // Presetting CRASH_FAIL shows that a timer expiry overwrites the recorded result with
        // TIME_FAIL.
        AnalyticsHelper.LastFailResult = RunResult.CRASH_FAIL;
        m_play.RunTimerExpired();
        Frames(2, 0.5f);
        m_play.LastPackageLost();
        Assert.Equal(RunResult.TIME_FAIL, AnalyticsHelper.LastFailResult);
        // Order matters: the HUD is hidden (data false) before the car is told to stop.
        Assert.Equal(new[] { "SHOW_HIDE_HUD_ANIMATION:False", "BRING_CAR_TO_A_STOP" }, messages);
        Frames(2, 0.5f);
        // Two seconds after the timer ran out the run is still in GAME_PLAY; the fail state
        // arrives within the third second.
        Assert.Equal(GameState.GAME_PLAY, m_states.CurrentState);
        Frames(2, 0.5f);
        Assert.Equal(GameState.GAME_FAIL, m_states.CurrentState);
        // Forcing play again and waiting three seconds shows the fail already handled does not
        // fire a second time.
        m_states.ChangeState(GameState.GAME_PLAY);
        Frames(6, 0.5f);
        Assert.Equal(GameState.GAME_PLAY, m_states.CurrentState);

        // A crash while a fail is pending still records itself.
        m_play.LastPackageLost();
        // A roof-rack crash while a package loss is pending replaces the result with CRASH_FAIL
        // and still ends in GAME_FAIL within three seconds.
        m_play.RoofRackHitGround();
        Assert.Equal(RunResult.CRASH_FAIL, AnalyticsHelper.LastFailResult);
        Frames(6, 0.5f);
        Assert.Equal(GameState.GAME_FAIL, m_states.CurrentState);

        // Reset thaws the stack, clears spawn points and takes the camera from the finish-line
        // zoom to the depot minimum, lifted by the 5.8-high stack it samples now.
        m_stack.SetupStack(m_stack.GetStackByID("stack_tall"), -1, true);
        // A spawn point exists before Reset, yet the manager's spawn-point list is empty
        // afterwards.
        new GameObject("SpawnPoint").AddComponent<LostPackageSpawnPoint>();
        m_camera.SetRunComplete();
        Frames(1, 2f);
        // The finish-line zoom is 3 after one two-second frame.
        Assert.Equal(3f, Zoom, 3);
        m_play.Reset();
        Assert.Empty(GetField<List<Vector3>>(m_lost, "m_spawnPoints"));
        Assert.False(GetField<bool>(m_stack, "m_isFrozen"));
        Frames(1, 2f);
        // 3.2 × 2/3 × 0.28 ≈ 0.597, so the zoom settles near 4.397 rather than the bare 3.8
        // minimum.
        Assert.Equal(3.8f + 3.2f * 2f / 3f * 0.28f, Zoom, 3);

        m_states.ChangeState(GameState.TUTORIAL_PLAY);
        List<GameState> entered = new List<GameState>();
        // Subscribed after entering TUTORIAL_PLAY, so only a re-entry caused by the crash lands in
        // the list.
        m_states.StateChanged += entered.Add;
        m_vehicle.Gas();
        Frames(5, 0.1f);
        m_play.RoofRackHitGround();
        float wreckedAt = m_vehicle.transform.position.x;
        Frames(4, 0.5f);
        // Wrecked: no movement until the restart resets the vehicle.
        Assert.True(wreckedAt > -5f && m_vehicle.transform.position.x == wreckedAt && entered.Count == 0);
        Frames(2, 0.5f);
        // By the third second the tutorial restarts by re-entering TUTORIAL_PLAY and the vehicle
        // is back at the depot, x = -5.
        Assert.Equal(new[] { GameState.TUTORIAL_PLAY }, entered);
        Assert.Equal(-5f, m_vehicle.transform.position.x);
    }

    [Fact]
    public void CameraFollowsZoomsWithSpeedAndEasesToTheFinishLine()
    {
        BuildRun();
        Frames(1, 2f);
        // Camera x = vehicle x -5 plus offset 2 = -3, and y = 0 + 1.
        Assert.Equal(-3f, m_camera.transform.position.x, 3);
        Assert.Equal(1f, m_camera.transform.position.y, 3);
        // 3.8 is the resting zoom with the vehicle stopped.
        Assert.Equal(3.8f, Zoom, 3);

        m_vehicle.Gas();
        Frames(40, 0.1f);
        Frames(1, 2f);
        // Four seconds of gas reach the full span: 3.8 + 3.2 = 7.
        Assert.Equal(7f, Zoom, 3);
        m_vehicle.ReleaseGas();
        Frames(1, 2f);
        // One coasting two-second frame leaves the zoom at 80% of the span: 3.8 + 2.56 = 6.36.
        Assert.Equal(3.8f + 3.2f * 0.8f, Zoom, 3);

        m_vehicle.Brake();
        Frames(1, 2f);
        m_camera.SetRunComplete();
        // 1200 frames at the default step let the zoom ease to the finish value 3 and the camera
        // settle on the vehicle's x with no offset, to one decimal.
        Frames(1200);
        Assert.Equal(3f, Zoom, 2);
        Assert.Equal(m_vehicle.transform.position.x, m_camera.transform.position.x, 1);
        m_camera.SetStartPosition();
        // SetStartPosition puts the camera at a fixed point, exactly (-3.8, 2.7, 0), wherever the
        // vehicle stopped.
        Assert.Equal(new Vector3(-3.8f, 2.7f, 0f), m_camera.transform.position);
    }

    [Fact]
    public void InputDrivesTheVehicleUntilItIsWrecked()
    {
        VehicleManager vehicle = Create<VehicleManager>();
        PlayerInput input = Make<PlayerInput>("vehicleManager", vehicle);
        input.GasDown();
        Frames(5, 0.1f);
        float speed = vehicle.GetVelocity().x;
        Frames(5, 0.1f);
        // The speed sampled after half a second is positive and lower than after a full second, so
        // the vehicle is still accelerating.
        Assert.True(speed > 0f && vehicle.GetVelocity().x > speed);
        input.GasRelease();
        input.BrakeDown();
        Frames(6, 0.1f);
        // 0.6 s of braking brings the speed exactly to 0, not just near it.
        Assert.Equal(0f, vehicle.GetVelocity().x);
        input.BrakeRelease();
        input.GasDown();
        // Wrecking while gas is held keeps the speed at 0 over the next half second.
        vehicle.WreckCar();
        Frames(5, 0.1f);
        Assert.Equal(0f, vehicle.GetVelocity().x);
    }

    [Fact]
    public void BackActsByGameState()
    {
        StartGame();
        m_states = Create<GameStateMachine>();
        LocalisationData texts = ScriptableObject.CreateInstance<LocalisationData>();
        TutorialManager tutorial = Make<TutorialManager>("m_localisationData", texts);
        BackButtonLogic back = Make<BackButtonLogic>("m_gameStateMachine", m_states, "m_popupConfiguration", Create<PopupConfiguration>(),
            "m_tutorialManager", tutorial, "m_localisationData", texts);
        MessageService service = ServiceLocator.GetService<MessageService>();
        List<string> messages = Record("PAUSE_TUTORIAL_ANIMATION", "RESUME_TUTORIAL_ANIMATION");
        bool quit = false;
        // The popup's quit choice is observed through Application.quitting.
        Application.quitting += () => quit = true;

        // The intro asks to quit once, however often back is pressed; staying resumes it.
        m_states.ChangeState(GameState.TUTORIAL_INTRO);
        Back();
        Back();
        Assert.Equal("Quit game?", PopUpManager.Instance.CurrentPopUp.TitleText);
        PopUpManager.Instance.PressFirstButton();
        Assert.Null(PopUpManager.Instance.CurrentPopUp);
        // Every press sends a pause message with "INTRO", though only one popup opens; choosing to
        // stay sends a single resume.
        Assert.Equal(new[] { "PAUSE_TUTORIAL_ANIMATION:INTRO", "PAUSE_TUTORIAL_ANIMATION:INTRO", "RESUME_TUTORIAL_ANIMATION:INTRO" }, messages);
        Back();
        // The second button is the quit choice.
        PopUpManager.Instance.PressSecondButton();
        Assert.True(quit);

        messages = Record("HIDE_PAUSE_PANEL", "ON_CHANGE_WORKORDER_SELECT_STATE");
        m_states.ChangeState(GameState.GAME_PLAY);
        Back();
        Assert.Equal(GameState.GAME_PAUSE, m_states.CurrentState);
        Back();
        Assert.Equal(GameState.GAME_PLAY, m_states.CurrentState);
        tutorial.IsRetryFromTutorial = true;
        m_states.ChangeState(GameState.GAME_PAUSE);
        Back();
        // With IsRetryFromTutorial set, leaving the pause returns to TUTORIAL_PLAY instead of
        // GAME_PLAY.
        Assert.Equal(GameState.TUTORIAL_PLAY, m_states.CurrentState);
        m_states.ChangeState(GameState.GAME_FAIL);
        Back();
        // Each of the two presses that left GAME_PAUSE hid the pause panel; the press in GAME_FAIL
        // sent neither recorded message.
        Assert.Equal(new[] { "HIDE_PAUSE_PANEL", "HIDE_PAUSE_PANEL" }, messages);

        tutorial.IsRetryFromTutorial = false;
        messages.Clear();
        Back();
        m_states.ChangeState(GameState.MENU_SHOP);
        Back();
        service.Send("SET_TOP_CONTAINER", SettingsBackState.BACK);
        Back();
        service.Send("HIDE_TOP_CONTAINER");
        Back();
        service.Send("SHOW_TOP_CONTAINER");
        Back();
        service.Send("SET_TOP_CONTAINER", SettingsBackState.NONE);
        service.Send("SHOW_TOP_CONTAINER");
        Back();
        // Across these six presses in GAME_FAIL, MENU_SHOP and the various top-container states,
        // three of the recorded messages are sent in total.
        Assert.Equal(3, messages.Count);

        // With its object inactive the back logic ignores the key, so GAME_PLAY is not paused.
        back.gameObject.SetActive(false);
        m_states.ChangeState(GameState.GAME_PLAY);
        Back();
        Assert.Equal(GameState.GAME_PLAY, m_states.CurrentState);
    }

    [Fact]
    public void ScreenHistoryHoldsEachMenuOnceAndGoesBack()
    {
        StartGame();
        ScreensManager screens = new ScreensManager();
        // SHOP_PANEL is shown twice in six messages.
        foreach (string message in new[] { "SHOW_WORKORDERS", "SHOW_SHOP_PANEL", "SHOW_SETTINGS_PANEL", "SHOW_SHOP_PANEL", "SHOW_LEADERBOARD_DATA", "SHOW_VEHICLE_PANEL" })
        {
            ServiceLocator.GetService<MessageService>().Send(message);
        }

        // Five entries, because the repeated shop screen is not pushed again.
        Assert.Equal(5, screens.StackOfVisitedScreens.Count);
        Assert.Equal(GameState.MENU_VEHICLE_UPGRADE, screens.GetLatestScreenFromStack().m_gameState);
        // Going back pops the top entry and returns the new top, so the vehicle screen is dropped
        // and the leaderboard returned.
        Assert.Equal(GameState.MENU_LEADERBOARD, screens.GetPreviousScreenFromStack().m_gameState);
        Assert.Equal(GameState.MENU_LEADERBOARD, screens.RemoveScreenFromStack().m_gameState);
        // SETTINGS, not SHOP, is now on top, so the second shop visit left the first entry where
        // it was.
        Assert.Equal(GameState.MENU_SETTINGS, screens.GetLatestScreenFromStack().m_gameState);

        // Back from the last screen: it stays and is returned.
        while (screens.StackOfVisitedScreens.Count > 1)
        {
            // Goes back until one screen is left.
            screens.GetPreviousScreenFromStack();
        }

        Assert.Equal(screens.StackOfVisitedScreens.Peek().m_gameState, screens.GetPreviousScreenFromStack().m_gameState);
        Assert.Single(screens.StackOfVisitedScreens);

        // Back with no screen visited: no state to go to.
        Assert.Equal(GameState.NONE, new ScreensManager().GetPreviousScreenFromStack().m_gameState);
    }

    [Fact]
    public void DelayedActionsFireAfterTheirDelayUnlessHeldRemovedOrDisabled()
    {
        DelayedAction delayed = Create<DelayedAction>();
        List<GameState> fired = new List<GameState>();
        foreach (GameState key in new[] { GameState.GAME_PLAY, GameState.GAME_PAUSE, GameState.GAME_FAIL })
        {
            DelayedAction.Add(key, 0.1f, () => fired.Add(key));
        }

        // A second Add with an existing key is ignored: NONE never appears in fired.
        DelayedAction.Add(GameState.GAME_PLAY, 0f, () => fired.Add(GameState.NONE));
        DelayedAction.Pause(GameState.GAME_PAUSE);
        DelayedAction.Remove(GameState.GAME_FAIL);
        Frames(3, 0.04f);
        // After three 0.04 s frames (0.12 s) nothing has fired yet.
        Assert.Empty(fired);
        Frames(1, 0.04f);
        // GAME_PLAY fires on the fourth frame; GAME_PAUSE is held and GAME_FAIL was removed.
        Assert.Equal(new[] { GameState.GAME_PLAY }, fired);
        DelayedAction.PauseAll();
        // Resuming one key does not override PauseAll: GAME_PAUSE still waits.
        DelayedAction.Resume(GameState.GAME_PAUSE);
        Frames(5, 0.04f);
        Assert.Single(fired);
        DelayedAction.ResumeAll();
        Frames(5, 0.04f);
        // ResumeAll lets the held GAME_PAUSE fire; GAME_FAIL stays gone.
        Assert.Equal(new[] { GameState.GAME_PLAY, GameState.GAME_PAUSE }, fired);

        DelayedAction.Add(GameState.VIP, 0f, () => fired.Add(GameState.VIP));
        // Disabling and re-enabling the object drops the pending VIP action, so the count stays at
        // 2.
        delayed.gameObject.SetActive(false);
        delayed.gameObject.SetActive(true);
        Frames(3, 0.04f);
        Assert.Equal(2, fired.Count);

        // A second instance destroys itself and leaves the singleton's pending actions alone.
        DelayedAction.Add(GameState.VIP, 0.1f, () => fired.Add(GameState.VIP));
        // Created after the VIP action is queued; the action still fires within four frames, as
        // fired[2].
        Create<DelayedAction>();
        Frames(4, 0.04f);
        Assert.Equal(GameState.VIP, fired[2]);
    }

    [Fact]
    public void LevelEditorDispatchLoadsTheOrderAndResetsTheRun()
    {
        // Used in order as the top, background and midground materials of the city data.
        Material[] mats = { new Material(), new Material(), new Material() };
        EnvironmentData city = new EnvironmentData { EnvironmentType = EnvironmentType.CITY };
        city.ScrollingBackgroundsData.Add(new EnvironmentData.ScrollingBackgroundData());
        city.ScrollingBackgroundsData.Add(new EnvironmentData.ScrollingBackgroundData());

        LevelEditorWorkOrderDispatcher dispatcher = Create<LevelEditorWorkOrderDispatcher>(d =>
        {
            d.m_vehicleManager = Create<VehicleManager>();
            d.m_stackManager = Create<StackManager>();
            d.m_mapGenerator = Create<MapGenerator>();
            d.m_environmentRepository = ScriptableObject.CreateInstance<EnvironmentRepository>();
            d.m_environmentRepository.m_environments.Add(city);
            d.m_mapRepository = ScriptableObject.CreateInstance<MapDataRepository>();
            d.m_mapRepository.m_maps.Add(new MapData { ID = "map_1" });
            d.m_stackRepository = LoadAsset<StackData>("stacks.json");
            d.m_levelEditorMatRepository = ScriptableObject.CreateInstance<LevelEditorMatRepository>();
            d.m_levelEditorMatRepository.m_materials.Add(new LevelEditorMatData { EnvironmentType = EnvironmentType.CITY, TopMaterial = mats[0], BackgroundMaterial = mats[1], MidgroundMaterial = mats[2] });
            d.m_characterData = LoadAsset<CharacterData>("characters.json");
        });
        VehicleManager vehicle = dispatcher.m_vehicleManager;
        MapGenerator map = dispatcher.m_mapGenerator;
        map.gameObject.SetActive(false);
        // A null order leaves the map generator inactive.
        dispatcher.Dispatch(null);
        Assert.False(map.gameObject.activeSelf);

        dispatcher.Dispatch(new WorkOrderData { MapID = "map_1", EnvironmentType = EnvironmentType.CITY, CharacterName = "Baker", StackID = "stack_tall", CarEngineLevel = 2 });
        Assert.True(map.gameObject.activeSelf);
        Assert.Same(city, GetField<EnvironmentData>(map, "m_environmentData"));
        Assert.Equal("map_1", GetField<MapData>(map, "m_mapData").ID);
        // The top material goes to TopMaterial, and the background and midground materials to the
        // first and second scrolling backgrounds.
        Assert.True(city.TopMaterial == mats[0] && city.ScrollingBackgroundsData[0].Material == mats[1] && city.ScrollingBackgroundsData[1].Material == mats[2]);
        // The order's stack_tall is set up, 5.8 high.
        Assert.Equal(5.8f, dispatcher.m_stackManager.GetStackHeight(), 3);

        // Engine level 2 raises the top speed from 10 to 12; Reset re-dispatches the order.
        vehicle.Gas();
        Frames(100, 0.1f);
        // Ten seconds of gas reach the raised top speed of 12.
        Assert.Equal(12f, vehicle.GetVelocity().x, 3);
        dispatcher.Reset();
        // After Reset the vehicle stands at the origin again.
        Assert.Equal(Vector3.zero, vehicle.transform.position);
    }

    [Fact]
    public void ScrollingTextureMovesItsMaterialOffset()
    {
        Material material = new Material();
        ScrollingTexture scrolling = Create<ScrollingTexture>(s => s.gameObject.AddComponent<MeshRenderer>().sharedMaterial = material);
        // One frame passes before any scroll call.
        Frames(1, 0.02f);
        scrolling.SetSpeed(0.5f);
        scrolling.UpdateBackgroundScrolling(new Vector2(2f, 0f), 0.3f);
        scrolling.UpdateBackgroundScrolling(new Vector2(2f, 0f), 0.1f);
        // After two updates with direction (2, 0) and steps 0.3 and 0.1 at speed 0.5, the offset
        // reads (0.04, 0.1).
        Assert.Equal(0.04f, material.GetTextureOffset("_MainTex").x, 5);
        Assert.Equal(0.1f, material.GetTextureOffset("_MainTex").y, 5);

        Material other = new Material();
        scrolling.SetMaterial(other);
        scrolling.UpdateBackgroundScrolling(new Vector2(2f, 0f), 0f);
        // The accumulated offset carries over to the new material, reaching 0.06, while the old
        // material keeps its last 0.04.
        Assert.Equal(0.06f, other.GetTextureOffset("_MainTex").x, 5);
        Assert.Equal(0.04f, material.GetTextureOffset("_MainTex").x, 5);
    }

    [Fact]
    public void AnimationRelaysPassTheirCallsOn()
    {
        List<string> calls = new List<string>();
        AnimationEventRelay relay = Create<AnimationEventRelay>(r => r.m_event = new UnityEvent());
        relay.m_event.AddListener(() => calls.Add("event"));
        relay.InvokeRelayEvent();

        AnimationCompleteStateBehaviour behaviour = ScriptableObject.CreateInstance<AnimationCompleteStateBehaviour>();
        Animator animator = Create<Animator>();
        // The handler records the layer index and whether the animator passed on is the one given.
        behaviour.StateEntered += (a, s, l) => calls.Add("enter " + l + (a == animator));
        behaviour.StateExited += (a, s, l) => calls.Add("exit " + l);
        behaviour.OnStateEnter(animator, new AnimatorStateInfo(), 1);
        behaviour.OnStateExit(animator, new AnimatorStateInfo(), 2);
        // Relay event first, then entry on layer 1 and exit on layer 2, each passed through once.
        Assert.Equal(new[] { "event", "enter 1True", "exit 2" }, calls);
    }
}
