/*
 * Makes the main orthographic camera follow the vehicle and zoom out as horizontal speed rises;
 * after a run completes it eases to a fixed close zoom. Reset reads the stack height once to raise
 * the minimum zoom for tall stacks, and SetRunComplete switches following to a mode that eases the
 * horizontal offset to zero. Each LateUpdate sets the zoom first and then the position.
 * CameraDisplacement exposes how far the camera lags behind its target.
 */
using UnityEngine;

public class CameraManager  : MonoBehaviour
{
    [SerializeField] private StackManager          m_stackManager;
    [SerializeField] private VehicleManager        m_vehicleManager;
    [SerializeField] private Transform             m_vehicleTransform;
    /// <summary>
    /// Added to the vehicle position to get the camera target; after the run completes, the x part
    /// is eased to zero.
    /// </summary>
    [SerializeField] private Vector2               m_vehicleOffset;
    [SerializeField] private Camera                m_mainOrthographicCamera;
    /// <summary>
    /// Zoom range for the main camera in orthographicSize units; speed maps linearly onto this
    /// range above the tall-stack offset.
    /// </summary>
    [SerializeField] private float                 m_mainMinZoom               = 3.8f;
    [SerializeField] private float                 m_mainMaxZoom               = 7.0f;
    [SerializeField] private float                 m_frontMinZoom              = 40.0f;
    [SerializeField] private float                 m_frontMaxZoom              = 60.0f;
    /// <summary>
    /// Smooth time passed to SmoothDamp; the small value keeps following close to rigid.
    /// </summary>
    [SerializeField] private float                 m_cameraDamp                = 0.0125f;
    /// <summary>
    /// SmoothDamp velocity state, which must persist between frames for the damping to stay
    /// continuous.
    /// </summary>
    private                  Vector3               m_velocity;
    private                  float                 m_vehicleSpeed;
    /// <summary>
    /// Speed at which the zoom percentage reaches 1. The ratio is not clamped, so at speed 15 the
    /// percentage is 1.5 and the target passes m_mainMaxZoom.
    /// </summary>
    private                  float                 m_maxVehicleSpeed;
    /// <summary>
    /// Multiplied by deltaTime to form the per-frame Lerp factor, so it acts as a rate rather than
    /// a duration.
    /// </summary>
    private                  float                 m_zoomSeconds;
    private                  float                 m_targetZoomPercentage;
    private                  float                 m_targetZoom;
    private                  bool                  m_isRunComplete;
    private                  float                 newVehicleOffset;
    /// <summary>
    /// Progress of easing the horizontal offset to zero after run completion; SetRunComplete resets
    /// it.
    /// </summary>
    private                  float                 m_lerpTime;
    private                  float                 m_runCompleteDamp;
    private                  float                 m_mainOffset;
    private                  float                 m_frontOffset;
    /// <summary>
    /// A camera x below this counts as being at the depot, which forces the zoom percentage to 0.
    /// </summary>
    private                  float                 m_distanceFromDepot;
    private                  float                 m_finishLineZoom;
    /// <summary>
    /// Stack heights between which the tall-stack offset ramps from 0 to 1.
    /// </summary>
    private                  float                 m_stackMinZoomHeight;
    private                  float                 m_stackMaxZoomHeight;
    private                  float                 m_twothirds;
    private                  Vector3               m_startPositionDressingSegment;
    private                  Vector2               m_cameraDisplacement;

    public Vector2 CameraDisplacement
    {
        get { return m_cameraDisplacement; }
        set { m_cameraDisplacement = value; }
    }

    private void Awake()
    {
        m_velocity                     = Vector3.zero;
        m_vehicleSpeed                 = 0.0f;
        m_maxVehicleSpeed              = 10.0f;
    
        m_zoomSeconds                  = 0.5f;
        m_targetZoomPercentage         = 0.0f;
        m_targetZoom                   = 0.0f;
    
        m_runCompleteDamp              = 0.5f;
        
        m_distanceFromDepot            = 1f;
        m_finishLineZoom               = 3.0f;
        m_stackMinZoomHeight           = 5.1f;
        m_stackMaxZoomHeight           = 7.6f;
        m_twothirds                    = 2.0f/3.0f;
        
        m_startPositionDressingSegment = new Vector3(-3.8f, 2.7f, 0.0f);
    }

    private void Start()
    {
        Application.targetFrameRate = 60;

        Reset();
    }

    /// <summary>
    /// The zoom offset is computed from the stack height at this moment, so the stack must already
    /// be set up when this is called.
    /// </summary>
    public void Reset()
    {
        CalculateZoomOffsetPercentage();
        m_isRunComplete = false;
    }
    
    public void SetRunComplete()
    {
        m_isRunComplete = true;
        // Restarts the offset easing, so x starts from the full m_vehicleOffset.x again.
        m_lerpTime      = 0.0f;
    }

    public void SetMaxZoom()
    {
        m_mainOrthographicCamera.orthographicSize = m_mainMaxZoom;
    }

    public void SetMinZoom()
    {
        m_mainOrthographicCamera.orthographicSize = m_mainMinZoom;
    }

    public void SetMidZoom()
    {
        // With the defaults, this is 3.8 + 3.2 × 0.5 = 5.4.
        m_mainOrthographicCamera.orthographicSize = m_mainMinZoom + ((m_mainMaxZoom-m_mainMinZoom) * 0.5f);
    }
    
    public void SetStartPosition()
    {
        transform.position = m_startPositionDressingSegment;
    }
    
    /// <summary>
    /// Sets the zoom offset from the stack height. For example, a height of 6.35 gives 1 − (7.6 −
    /// 6.35) / 2.5 = 0.5, so m_mainOffset = 3.2 × 2/3 × 0.5 ≈ 1.07. Heights at or below 5.1 give 0,
    /// and heights above 7.6 give more than 1 because nothing clamps the result.
    /// </summary>
    private void CalculateZoomOffsetPercentage()
    {
        float stackHeight       = m_stackManager.GetStackHeight();
        float tallStackOffset   = 0.0f;

        if (stackHeight > m_stackMinZoomHeight)
        {
            tallStackOffset = 1.0f - ((m_stackMaxZoomHeight - stackHeight) / (m_stackMaxZoomHeight - m_stackMinZoomHeight));    
        }
        
        m_mainOffset  = (m_mainMaxZoom  - m_mainMinZoom ) * m_twothirds * tallStackOffset;
        m_frontOffset = (m_frontMaxZoom - m_frontMinZoom) * m_twothirds * tallStackOffset;
    }

    private void LateUpdate()
    {
        UpdateZoom();
        UpdatePosition();
    }

    private void UpdateZoom()
    {
        // Only horizontal speed is used, and the sign is dropped, so reversing zooms out the same
        // as driving forward.
        m_vehicleSpeed = Mathf.Abs(m_vehicleManager.GetVelocity().x);
        
        // At exactly zero speed the previous percentage is kept, so a stopped vehicle holds its
        // last zoom target.
        if (m_vehicleSpeed > 0)
        {
            m_targetZoomPercentage =  m_vehicleSpeed / m_maxVehicleSpeed;
        }

        // At run end or near the depot, the target drops to the minimum zoom plus the tall-stack
        // offset.
        if (IsRunComplete() || IsAtDepot())
        {
            m_targetZoomPercentage = 0.0f;
        }

        // For example, with an offset of 1.07, main is 4.87; at speed 5 the percentage is 0.5,
        // giving 4.87 + (7 − 4.87) × 0.5 ≈ 5.93.
        float main = m_mainMinZoom + m_mainOffset;
        if (!IsRunComplete())
        {
            m_targetZoom = main + (m_mainMaxZoom - main) * m_targetZoomPercentage;
        }
        else
        {
            m_targetZoom = m_finishLineZoom;
        }
        
        // This closes a fraction deltaTime × 0.5 of the gap each frame (about 0.8% at 60 fps), so
        // zoom changes lag slowly behind speed.
        m_mainOrthographicCamera.orthographicSize = Mathf.Lerp(m_mainOrthographicCamera.orthographicSize, m_targetZoom, Time.deltaTime * m_zoomSeconds);
    }

    private void UpdatePosition()
    {
        Vector3 finalCameraPosition;
        if (IsRunComplete())
        {
            // Mathf.Lerp clamps t, so once m_lerpTime reaches 1 the offset stays at 0.
            newVehicleOffset = Mathf.Lerp(m_vehicleOffset.x, 0.0f, m_lerpTime);
            // This advances by fixedDeltaTime per LateUpdate, so progress counts frames rather
            // than seconds. With a fixedDeltaTime of 0.02, it takes 100 frames to reach 1.
            m_lerpTime += m_runCompleteDamp * Time.fixedDeltaTime;
            
            finalCameraPosition = new Vector3(m_vehicleTransform.position.x + newVehicleOffset, m_vehicleTransform.position.y + m_vehicleOffset.y, transform.position.z);
            // Slerp treats both positions as vectors from the origin, moving a fraction
            // fixedDeltaTime of the way each frame.
            transform.position = Vector3.Slerp(transform.position, finalCameraPosition, Time.fixedDeltaTime);
            m_cameraDisplacement = Vector2.zero;
        }
        else
        {
            finalCameraPosition = new Vector3(m_vehicleTransform.position.x + m_vehicleOffset.x, m_vehicleTransform.position.y + m_vehicleOffset.y, transform.position.z);
            transform.position = Vector3.SmoothDamp(transform.position, finalCameraPosition, ref m_velocity, m_cameraDamp);
            // Target minus actual position, which is how far the camera trails the vehicle target
            // this frame.
            m_cameraDisplacement = (Vector2)(finalCameraPosition - transform.position);
        }
    }
    
    private bool IsRunComplete()
    {
        return m_isRunComplete;
    }

    private bool IsAtDepot()
    {
        // Uses the camera's own x, not the vehicle's.
        return (transform.position.x < m_distanceFromDepot) ?  true : false;
    }
    
    public Vector2 GetVehicleOffset()
    {
        return m_vehicleOffset;
    }
}
