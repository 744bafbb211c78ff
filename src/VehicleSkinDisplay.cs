using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Vehicle preview built from a CosmeticConfig.
/// </summary>
public class VehicleSkinDisplay : MonoBehaviour
{
    [Header("Car Parts")]
    [SerializeField]
    private Image m_skin;

    [SerializeField]
    private Image m_frontWheel;

    [SerializeField]
    private Image m_backWheel;

    [SerializeField]
    private Image m_topper;

    [SerializeField]
    private Image m_interior;

    [SerializeField]
    private Image m_topperBase;

    [SerializeField]
    private Image m_beanHead;

    [SerializeField]
    private GameObject m_trailContainer;

    [Header("Vehicle Animator")]
    [SerializeField]
    private Animator m_vehicleAnimator;

    private ParticleSystem m_particleSystem;

    private int m_renderLayer;
    private GameObject m_trailGameObject;
    private readonly int m_shakeTrigger = Animator.StringToHash("Shake");
    private float m_burstDuration = 2.0f;
    private float m_rateOverTime = 100.0f;
    /// <summary>
    /// Layer 5 is Unity's built-in UI layer.
    /// </summary>
    private int m_uiLayer = 5;

    #region API
    public void ReskinVehicle(CosmeticConfig a_cosmeticConfig,
                              int a_renderLayer)
    {
        // This runs first because it replaces m_trailGameObject and sets it to the UI layer. The
        // assignments below then override that layer.
        ReskinVehicle(a_cosmeticConfig);

        // Changing a layer doesn't carry down to children, so each part is set one by one.
        gameObject.layer = a_renderLayer;
        m_skin.gameObject.layer = a_renderLayer;
        m_frontWheel.gameObject.layer = a_renderLayer;
        m_backWheel.gameObject.layer = a_renderLayer;
        m_topper.gameObject.layer = a_renderLayer;
        m_interior.gameObject.layer = a_renderLayer;
        m_topperBase.gameObject.layer = a_renderLayer;
        m_beanHead.gameObject.layer = a_renderLayer;
        m_trailGameObject.layer = a_renderLayer;
    }

    public void ReskinVehicle(CosmeticConfig a_cosmeticConfig)
    {
        m_skin.sprite = a_cosmeticConfig.Skin;
        m_frontWheel.sprite = a_cosmeticConfig.Wheel;
        m_backWheel.sprite = a_cosmeticConfig.Wheel; //one wheel only for animals
        m_topper.sprite = a_cosmeticConfig.Topper;
        m_interior.sprite = a_cosmeticConfig.Cabin;
        m_topperBase.sprite = a_cosmeticConfig.Arial;
        m_beanHead.sprite = a_cosmeticConfig.BeanHead;
        SetTrail(a_cosmeticConfig.Trail);

        //as this is a prefab with a subchild which is the particle system - childed to it
        //It seems that the particle system overides the layer set above...
        m_trailGameObject.layer = m_uiLayer;
    }

    public void Shake()
    {
        m_vehicleAnimator.SetTrigger(m_shakeTrigger);
    }

    public void ShowTrail()
    {
        m_particleSystem.Play();
    }

    public void SetTrailState(bool a_state)
    {
        m_particleSystem.gameObject.SetActive(a_state);
    }
    #endregion API

    #region Private Methods
    private void SetTrail(GameObject a_prefab)
    {
        //Destroy trail if there is one
        foreach (Transform t in m_trailContainer.transform) {
            // Destroy takes effect at the end of the frame, so removing children while looping
            // over them is allowed.
            Destroy(t.gameObject);
        }

        //Instantiate prefab trail
        m_trailGameObject = Instantiate(a_prefab, m_trailContainer.transform);

        //Get particle system
        m_particleSystem = m_trailGameObject.GetComponent<ParticleSystem>();

        InitParticleSystem();
    }

    private void InitParticleSystem()
    {
        //Normally this wouuld be done with an animator, but
        //animators are awful for particle systems.

        //Stop the particle system
        m_particleSystem.Stop();

        //Turn off loop and set duration
        var main = m_particleSystem.main;
        main.loop = false;
        main.duration = m_burstDuration;

        //Emission
        var emission = m_particleSystem.emission;
        // With no loop, each Play gives one burst: 2 s at 100 per second, about 200 particles.
        emission.rateOverTime = m_rateOverTime;
    }
    #endregion Private Methods
}
