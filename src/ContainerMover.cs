using UnityEngine;

/// <summary>
/// In charge of moving the container that holds all <see cref="AbstractRewardItemDisplay"/>  elements
/// </summary>
public class ContainerMover : MonoBehaviour
{
    /// <summary>
    /// Reference to the container itself as a <see cref="RectTransform"/> is it
    /// a UI object
    /// </summary>
    [SerializeField] private RectTransform m_container;

    /// <summary>
    /// Single width of a single reward element
    /// </summary>
    [SerializeField] private float m_singleItemWidth;

    /// <summary>
    /// Width of the depot element, for now set to exactly 0 after testing, if this changes
    /// we should throughly test again. Single reward element and Depot elements share the same
    /// width
    /// </summary>
    [SerializeField] private float m_depotWidth;

    /// <summary>
    /// Multiplier that controls how long we need the change of time to be, when we are
    /// moving to target, should it be the case that the player has unlocked
    /// a vast amount of loot levels
    /// </summary>
    [SerializeField] private float m_moveToTargetTimeMultiplier = 0.01f;

    /// <summary>
    /// Base offset of the container, this is the minimum we need the container to
    /// travel, when we can't travel at all. Needs to be tested thouroughy
    /// </summary>
    [SerializeField] private float m_startOffsetX = 696;

    [Header("Animation Curve For Container")]
    [SerializeField] private AnimationCurve m_animationCurve;

    /// <summary>
    /// First 4 levels are not moveable
    /// </summary>
    private int m_minimumLevel = 4;
    
    /// <summary>
    /// Need a base transition time that allows us to travel safely
    /// should we be travelling by a single item
    /// </summary>
    private float m_baseTransitionTime = 0.4f;
    
    /// <summary>
    /// Where to move to from this position
    /// </summary>
    private float m_targetX;

    /// <summary>
    /// How long do we need to move for until we are done
    /// </summary>
    private float m_transitionTime;
    
    /// <summary>
    /// Just to denote if we are currently moving
    /// </summary>
    private bool m_isMoving;
    
    /// <summary>
    /// Calculated amount of time we have done whilst traveling
    /// </summary>
    private float m_currentTime;
    /// <summary>
    /// Each loot panel has a same origin position, therefore, we want to re-set this back to
    /// that when the panel is enabled so we always start in the same position.
    /// </summary>
    private float m_startXPosition = -118;

    /// <summary>
    /// How many loot levels do we have gotten
    /// </summary>
    private int m_amountOfItemsInContainer = -1;

    /// <summary>
    /// Snaps back to the shared origin on every enable. m_isMoving and m_currentTime are not reset
    /// here, so a move interrupted by disabling continues with its old elapsed time.
    /// </summary>
    private void OnEnable()
    {
        m_container.anchoredPosition = new Vector2(m_startXPosition, m_container.anchoredPosition.y);
    }

    private void Update()
    {
        if (!m_isMoving)
        {
            return;
        }

        MoveToTarget();
    }

    /// <summary>
    /// Takes into account all levels that the player has completed and repositions
    /// the <see cref="m_container"/> according based on the amount of levels
    /// </summary>
    /// <param name="a_currentLevel">Current highest level the player has</param>
    public void PositionContainer(int a_currentLevel)
    {
        // Counted only on the first call and cached afterwards. GetComponentsInChildren skips
        // inactive children by default. For example, 34 active displays give 30 movable items.
        if (m_amountOfItemsInContainer == -1)
        {
            m_amountOfItemsInContainer =
                m_container.GetComponentsInChildren<AbstractRewardItemDisplay>().Length - m_minimumLevel;
        }

        SetContainerTargetPosition(a_currentLevel);
        // Every move starts from m_startXPosition, not from the current position, because
        // MoveToTarget lerps from the origin.
        m_isMoving = true;
    }

    /// <summary>
    /// Reads Player Level prop and repositions the container
    /// that holds all levels
    /// </summary>
    private void SetContainerTargetPosition(int a_playerLevel)
    {
        int direction = -1;

        int depotBlockLevel = 10;
        
        // The level is clamped to the movable item count, so levels past the end stop at the last
        // item.
        a_playerLevel =
            Mathf.Clamp(a_playerLevel, 0, m_amountOfItemsInContainer);
        // For example, level 20 gives 0.4 + 20 × 0.01 = 0.6 seconds. Longer jumps take longer.
        m_transitionTime = m_baseTransitionTime + a_playerLevel * m_moveToTargetTimeMultiplier;

        m_targetX = m_startXPosition;
        // Levels below 4 keep the target at the origin. The move still runs but doesn't travel.
        if (a_playerLevel < m_minimumLevel)
        {
            return;
        }

        // For example, level 20 with an item width of 100 gives 696 + 16 × 100 = 2296.
        m_targetX = m_startOffsetX + (a_playerLevel - m_minimumLevel) * m_singleItemWidth;
        
        // Integer division already floors. A depot at exactly the player's level is not counted:
        // level 25 gives 2, level 20 gives 1 and level 10 gives 0.
        float depotsInVisibleSpace =  Mathf.Floor(a_playerLevel / depotBlockLevel);
        if (a_playerLevel % depotBlockLevel == 0)
        {
            depotsInVisibleSpace -= 1;
        }
        
        m_targetX += depotsInVisibleSpace * m_depotWidth;
        // Negated so the container slides left as the level rises. The earlier example becomes
        // -2296.
        m_targetX *= direction;
    }

    /// <summary>
    /// Takes the container to a target X position based on the offset curve passed in 
    /// from the editor
    /// </summary>
    private void MoveToTarget()
    {
        // The move stops on the first frame past 99% of the transition time. The last position
        // applied is the curve at that frame's time, so the curve should reach 1 by then to land
        // on the target.
        float timeOffset = 0.99f;
        
        m_currentTime += Time.deltaTime;
        float normalisedTime = m_currentTime / m_transitionTime;
        float evaluatedCurve = m_animationCurve.Evaluate(normalisedTime);

        // Unclamped, so curve values outside 0 to 1 can overshoot past the target or the origin.
        float positionX = Mathf.LerpUnclamped(m_startXPosition, m_targetX, evaluatedCurve);
        m_container.anchoredPosition = new Vector2(positionX, m_container.anchoredPosition.y);

        if (normalisedTime > timeOffset)
        {
            m_isMoving = false;
            // Reset so the next PositionContainer call starts timing from zero.
            m_currentTime = 0;
        }
    }
}
