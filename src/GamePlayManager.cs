/*
 * Coordinates a run: it stores the per-run results and the active work order, resets the vehicle,
 * stack, camera and lost-package managers together, and turns three fail events into a delayed
 * state change. Each fail path records an analytics result and starts WaitBeforeGameFailState.
 * That coroutine raises m_gameOverTriggered so later timer or package fails are ignored until the
 * wait ends. It then restarts the tutorial or moves to GAME_FAIL.
 */
using System.Collections;

using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    [SerializeField] private GameStateMachine    m_gameStateMachine;
    [SerializeField] private VehicleManager      m_vehicleManager;
    [SerializeField] private StackManager        m_stackManager;
    [SerializeField] private CameraManager       m_cameraManager;
    [SerializeField] private LostPackageManager  m_lostPackageManager;
    
    [Header("Timers For Different Fail Conditions")]
    [SerializeField] private float m_timeToWaitAfterLostLastPackageInSeconds  = 2.5f;
    [SerializeField] private float m_timeToWaitAfterRoofRackHitGroundInSeconds = 2.5f;
    [SerializeField] private float m_timeToWaitAfterTimerRanOutInSeconds       = 2.5f;
    
    private MessageService  m_messageService;
    /// <summary>
    /// True only while a fail wait is running; it stops a second wait coroutine from starting.
    /// </summary>
    private bool            m_gameOverTriggered;
    private bool            m_isLostPackageFound;
    private bool            m_hasSpecialPackage;
    private bool            m_isSpecialPackageDelivered;
    private int             m_packagesDeliveredAmount;
    private WorkOrderData   m_activeWorkOrder;
    private int             m_coinsEarnedAmount;
    private bool            m_isExtraCoinsActive;           //if results in extra coins at end of run

    public bool IsLostPackageFound
    {
        get { return m_isLostPackageFound; }
        set { m_isLostPackageFound = value; }
    }
    
    public bool HasSpecialPackage
    {
        get { return m_hasSpecialPackage; }
        set { m_hasSpecialPackage = value; }
    }
    
    public bool IsSpecialPackageDelivered
    {
        get { return m_isSpecialPackageDelivered; }
        set { m_isSpecialPackageDelivered = value; }
    }
    
    public int PackagesDeliveredAmount
    {
        get { return m_packagesDeliveredAmount; }
        set { m_packagesDeliveredAmount = value; }
    }
    
    public int CoinsEarnedAmount
    {
        get { return m_coinsEarnedAmount; }
        set { m_coinsEarnedAmount = value; }
    }
    
    public bool IsExtraCoinsActive
    {
        get { return m_isExtraCoinsActive; }
        set { m_isExtraCoinsActive = value; }
    }

    public bool IsGameOverTriggered  {
        get { return m_gameOverTriggered; }
        set { m_gameOverTriggered = value; }
    }

    public void SetActiveWorkOrder(WorkOrderData a_workOrderData)
    {
        m_activeWorkOrder = a_workOrderData;
    }

    public WorkOrderData GetActiveWorkOrder()
    {
        return m_activeWorkOrder;
    }

    public int GetTimeLimit()
    {
        return m_activeWorkOrder.TimeLimit;
    }
    
    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
    }
    
    public void Reset()
    {
        // CancelInvoke cancels every pending Invoke on the stack manager before it is thawed and
        // reset, so no scheduled call runs against the reset stack.
        m_stackManager.CancelInvoke();
        m_stackManager.ThawStack(m_vehicleManager);

        m_vehicleManager.Reset();
        // Camera Reset reads the stack height, so it runs after the stack reset.
        m_stackManager.Reset();
        m_cameraManager.Reset();
        m_lostPackageManager.Reset();
    }

    public void CountdownComplete()
    {
        m_gameStateMachine.ChangeState(GameState.GAME_PLAY); 
    }
    
    public void RunTimerExpired()
    {
        if (!m_gameOverTriggered)
        {
            AnalyticsHelper.LastFailResult = RunResult.TIME_FAIL;
            StartCoroutine(WaitBeforeGameFailState(m_timeToWaitAfterTimerRanOutInSeconds));
            m_messageService.Send("BRING_CAR_TO_A_STOP");    
        }
    }

    public void LastPackageLost()
    {
        if (!m_gameOverTriggered)
        {
            AnalyticsHelper.LastFailResult = RunResult.PACKAGE_FAIL;
            StartCoroutine(WaitBeforeGameFailState(m_timeToWaitAfterLostLastPackageInSeconds));
            m_messageService.Send("BRING_CAR_TO_A_STOP");    
        }
    }
    
    /// <summary>
    /// Unlike the other fail paths, this sets CRASH_FAIL and wrecks the car even during an existing
    /// fail wait, overwriting an earlier fail result.
    /// </summary>
    public void RoofRackHitGround()
    {
        AnalyticsHelper.LastFailResult = RunResult.CRASH_FAIL;
        m_vehicleManager.WreckCar();
        if (!m_gameOverTriggered)
        {
            StartCoroutine(WaitBeforeGameFailState(m_timeToWaitAfterRoofRackHitGroundInSeconds));
        }
         
    }

    private IEnumerator WaitBeforeGameFailState(float a_timeToWait)
    {
        // Set before the first yield; StartCoroutine runs up to that point at once, so a second
        // fail event in the same frame already sees the flag.
        m_gameOverTriggered = true;
        
        bool gameCompleted = false;
        m_messageService.Send("SHOW_HIDE_HUD_ANIMATION", gameCompleted);
        
        yield return new WaitForSeconds(a_timeToWait);

        // The state is checked after the wait. If it is neither tutorial nor game play, no state
        // change happens, but the flag is still cleared.
        if (m_gameStateMachine.CurrentState == GameState.TUTORIAL_PLAY)
        {
            m_vehicleManager.Reset();
            m_stackManager.Reset();

            // Re-enters the current tutorial state, passing true as the second argument, after
            // resetting the vehicle and stack.
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_PLAY, true);
        }
        else if (m_gameStateMachine.CurrentState == GameState.GAME_PLAY)
        {
            m_gameStateMachine.ChangeState(GameState.GAME_FAIL);
        }

        m_gameOverTriggered = false;
    }
}
