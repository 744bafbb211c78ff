using UnityEngine;

/// <summary>
/// The delivery vehicle. Each frame its speed rises while the gas is held, falls while the brake
/// is held and runs down slowly when neither is, between zero and its top speed, and the vehicle
/// moves along x by it. A wrecked vehicle stands still until Reset. Engine upgrades raise the top
/// speed and grip upgrades the acceleration.
/// </summary>
public class VehicleManager : MonoBehaviour
{
    [SerializeField] private float m_acceleration               = 4.0f;
    [SerializeField] private float m_accelerationPerGripLevel   = 0.5f;
    [SerializeField] private float m_brakeDeceleration          = 12.0f;
    [SerializeField] private float m_rollingDeceleration        = 1.0f;
    [SerializeField] private float m_maxSpeed                   = 10.0f;
    [SerializeField] private float m_maxSpeedPerEngineLevel     = 1.0f;

    private Vector3 m_startPosition;
    private Vector2 m_velocity;
    private bool    m_isGasHeld;
    private bool    m_isBrakeHeld;
    private bool    m_isWrecked;
    private int     m_engineLevel;
    private int     m_gripLevel;
    private int     m_handlingLevel;
    private int     m_suspensionLevel;

    private void Awake()
    {
        m_startPosition = transform.position;
    }

    private void Update()
    {
        if (m_isWrecked)
        {
            m_velocity = Vector2.zero;
            return;
        }

        float speed = m_velocity.x;
        if (m_isGasHeld)
        {
            speed += (m_acceleration + m_accelerationPerGripLevel * m_gripLevel) * Time.deltaTime;
        }
        if (m_isBrakeHeld)
        {
            speed -= m_brakeDeceleration * Time.deltaTime;
        }
        if (!m_isGasHeld && !m_isBrakeHeld)
        {
            speed -= m_rollingDeceleration * Time.deltaTime;
        }

        float maxSpeed = m_maxSpeed + m_maxSpeedPerEngineLevel * m_engineLevel;
        if (speed > maxSpeed)
        {
            speed = maxSpeed;
        }
        if (speed < 0.0f)
        {
            speed = 0.0f;
        }

        m_velocity = new Vector2(speed, 0.0f);

        Vector3 position = transform.position;
        transform.position = new Vector3(position.x + speed * Time.deltaTime, position.y, position.z);
    }

    public void Gas()
    {
        m_isGasHeld = true;
    }

    public void ReleaseGas()
    {
        m_isGasHeld = false;
    }

    public void Brake()
    {
        m_isBrakeHeld = true;
    }

    public void ReleaseBrake()
    {
        m_isBrakeHeld = false;
    }

    /// <summary>
    /// Stops the vehicle where it is; it stays stopped until Reset.
    /// </summary>
    public void WreckCar()
    {
        m_isWrecked = true;
        m_velocity = Vector2.zero;
    }

    /// <summary>
    /// Back to the start of a run: at the position it had when it woke, standing, not wrecked,
    /// gas and brake released.
    /// </summary>
    public void Reset()
    {
        m_isWrecked = false;
        m_isGasHeld = false;
        m_isBrakeHeld = false;
        m_velocity = Vector2.zero;
        transform.position = m_startPosition;
    }

    /// <summary>
    /// The vehicle's velocity this frame (x along the track).
    /// </summary>
    public Vector2 GetVelocity()
    {
        return m_velocity;
    }

    public void SetEngineUpgradeLevel(int a_level)
    {
        m_engineLevel = a_level;
    }

    public void SetGripUpgradeLevel(int a_level)
    {
        m_gripLevel = a_level;
    }

    /// <summary>
    /// Kept for the vehicle's handling; no physics uses it here.
    /// </summary>
    public void SetHandlingUpgradeLevel(int a_level)
    {
        m_handlingLevel = a_level;
    }

    /// <summary>
    /// Kept for the vehicle's suspension; no physics uses it here.
    /// </summary>
    public void SetSuspensionUpgradeLevel(int a_level)
    {
        m_suspensionLevel = a_level;
    }
}
