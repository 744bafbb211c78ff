using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;

/// <summary>
/// Handles displaying the changes in current level preview vs the upgraded version of the car.
/// </summary>
public class UpgradesCosmeticsPanel : MonoBehaviour
{
    /// <summary>
    /// Reference to the <see cref="Animator"/> component associated with this panel
    /// </summary>
    [SerializeField]
    private Animator m_animator;
    
    /// <summary>
    /// Reference to the <see cref="Animator"/> component associated with the vehicle swatch (child element)
    /// </summary>
    [SerializeField]
    private Animator m_vehicleAnimator;

    /// <summary>
    /// Reference to the <see cref="Animator"/> component associated with the 'share' button
    /// </summary>
    [SerializeField] 
    private Animator m_shareButtonAnimator;

    /// <summary>
    /// Reference to the VehicleUpgradeContainer's GameObject in order to set it actively
    /// </summary>
    [SerializeField]
    private GameObject m_vehicleUpgradeContainer;

    /// <summary>
    /// Reference to the VehicleCustomiseContainer's GameObject in order to set it actively
    /// </summary>
    [SerializeField]
    private GameObject m_vehicleCustomiseContainer;
    
    /// <summary>
    /// Represents the owned skin that the player has selected
    /// </summary>
    [SerializeField]
    private Image m_skin;
    
    /// <summary>
    /// Represents the owned front wheel that the player has selected
    /// </summary>
    [SerializeField]
    private Image m_frontWheel;
    
    /// <summary>
    /// Represents the owned back wheel that the player has selected
    /// </summary>
    [SerializeField]
    private Image m_backWheel;
    
    /// <summary>
    /// Represents the owned topper that the player has selected
    /// </summary>
    [SerializeField]
    private Image m_topper;

    /// <summary>
    /// Represents the owned interior that the player has selected
    /// </summary>
    [SerializeField]
    private Image m_interior;

    /// <summary>
    /// Represents the owned topper base that the player has selected
    /// </summary>
    [SerializeField]
    private Image m_topperBase;
    
    /// <summary>
    /// Represents the owned trail that the while has active
    /// </summary>
    [SerializeField]
    private GameObject m_trailContainer;

    /// <summary>
    /// Visual representation of the toolbox.
    /// </summary>
    [SerializeField] private Image m_toolBoxIcon;

    /// <summary>
    /// Visual representation of the paintbox
    /// </summary>
    [SerializeField] private Image m_paintBoxIcon;

    /// <summary>
    /// Reference to the <see cref="UpgradesPanel"/> 
    /// </summary>
    [SerializeField]
    private UpgradesPanel m_upgradesPanel;

    /// <summary>
    /// Reference to the Vehicle Upgrade Button
    /// </summary>
    [Header("Buttons")]
    [SerializeField]
    private Button m_GoToCustomiseButton;
    
    /// <summary>
    /// Reference to the Vehicle Customise Button
    /// </summary>
    [SerializeField]
    private Button m_BuyPartsButton;
    
    /// <summary>
    /// Reference to the Upgrade Button
    /// </summary>
    [SerializeField]
    private Button m_GoToUpgradeButton;

    /// <summary>
    /// Reference to the Buy Cosmetics Button
    /// </summary>
    [SerializeField]
    private Button m_BuyCosmeticsButton;
    
    /// <summary>
    /// specifies the <see cref="SideOfCar"/> that is currently visible by the player
    /// </summary>
    private SideOfCar m_currentSideOfCar;
    
    /// <summary>
    /// Mirrors the ParticleSystem component reference that has been instantiated when the player
    /// activates an upgrade
    /// </summary>
    private ParticleSystem m_particleSystem;

    #region TRIGGERS

    /// <summary>
    /// Reference to the trigger that is used to animate the panel to the upgrade view when the player
    /// switches to upgrades
    /// </summary>
    private readonly int m_gotoUpgradeTrigger = Animator.StringToHash("Goto Upgrade");
    
    /// <summary>
    /// Reference to the trigger that is used to animate the front end of the car when the player selects
    /// <see cref="SideOfCar.FRONT"/> option
    /// </summary>
    private readonly int m_gotoFrontEndTrigger = Animator.StringToHash("Goto FrontEnd");
    
    /// <summary>
    /// Reference to the trigger that is used to animate the rear end of the car when the player selects
    /// <see cref="SideOfCar.REAR"/> option
    /// </summary>
    private readonly int m_gotoRearEndTrigger = Animator.StringToHash("Goto RearEnd");
    
    /// <summary>
    /// The shake animation played when the player has upgraded part of the car
    /// </summary>
    private readonly int m_shakeTrigger = Animator.StringToHash("Shake");

    /// <summary>
    /// A bool parameter, not a trigger. Open, SwitchToCustomise and SwitchToUpgrades set it to true
    /// only on the cosmetics screen, so the share button shows only there.
    /// </summary>
    private readonly int m_isShareVisible = Animator.StringToHash("Show");

    #endregion

    /// <summary>
    /// CurrentScreen reports the upgrade screen until Open or one of the Switch methods changes it.
    /// </summary>
    private UpgradeCosmeticsScreen m_upgradeCosmeticsScreen = UpgradeCosmeticsScreen.VEHICLEUPGRADE;
    
    /// <summary>
    /// How long the shake animation takes to complete in seconds
    /// </summary>
    private float m_burstDuration = 2.0f;
    
    /// <summary>
    /// How many particles are we looking to play per second.
    /// </summary>
    private float m_rateOverTime = 100.0f;
    
    /// <summary>
    /// Reference to the UI Layer. Needed so the particles emit properly 
    /// </summary>
    private int m_uiLayer = 5;

    private CosmeticType m_currentlySelectedCosmeticType = CosmeticType.SKINS;

    /// <summary>
    /// Just to maintain consistency of carside types, we need to expose this to tell the rest of the game
    /// which side of the car we are in, so the narration or additional rendering can be set up per detect
    /// </summary>
    public UpgradeCosmeticsScreen CurrentScreen
    {
        get
        {
            return m_upgradeCosmeticsScreen;
        }
    }

    /// <summary>
    /// All four buttons are made interactable again, so buttons disabled by a Switch call before
    /// the panel was hidden are usable on the next open.
    /// </summary>
    private void OnEnable()
    {
        m_GoToCustomiseButton.interactable = true;
        m_BuyPartsButton.interactable = true;
        m_GoToUpgradeButton.interactable = true;
        m_BuyCosmeticsButton.interactable = true;
    }

    /// <summary>
    /// Returns all three animators to their default state, so the next enable doesn't resume a
    /// half-played transition, shake or share visibility.
    /// </summary>
    private void OnDisable()
    {
        m_vehicleAnimator.Rebind();
        m_animator.Rebind();
        m_shareButtonAnimator.Rebind();
    }

    /// <summary>
    /// Called when the share button is pressed
    /// </summary>
    public void NativeSharePressed()
    {
        NativeShareAction?.Invoke();
    }

    /// <summary>
    /// Called when the mechanic toolbox button is pressed
    /// </summary>
    public void MechanicToolboxPressed()
    {
        OpenMechanicToolbox?.Invoke();
    }

    /// <summary>
    /// Called when the decorators toolbox button is pressed
    /// </summary>
    public void DecoratorsToolboxPressed()
    {
        OpenDecoratorsToolbox?.Invoke();
    }

    /// <summary>
    /// Called when we want to switch to either customise or upgrade <see cref="UpgradeCosmeticsScreen"/>
    /// </summary>
    /// <param name="a_screenType">What screen we need to show</param>
    public void Open(UpgradeCosmeticsScreen a_screenType)
    {
        // Exactly one of the two containers is left active for the requested screen.
        m_vehicleUpgradeContainer.SetActive(a_screenType == UpgradeCosmeticsScreen.VEHICLEUPGRADE);
        m_vehicleCustomiseContainer.SetActive(a_screenType == UpgradeCosmeticsScreen.COSMETICS);

        m_shareButtonAnimator.SetBool(m_isShareVisible,
            a_screenType == UpgradeCosmeticsScreen.COSMETICS);
        
        m_upgradeCosmeticsScreen = a_screenType;
        
        //Update Screen for Analytics
        AnalyticsHelper.ScreenName currentScreen = a_screenType == UpgradeCosmeticsScreen.VEHICLEUPGRADE ? AnalyticsHelper.ScreenName.VEHICLE_UPGRADES : AnalyticsHelper.ScreenName.VEHICLE_COSMETICS;
        // The analytics screen name follows the same choice. Anything other than VEHICLEUPGRADE
        // counts as cosmetics.
        AnalyticsHelper.Instance.UpdateScreen(currentScreen);
        
        if (a_screenType == UpgradeCosmeticsScreen.VEHICLEUPGRADE)
        {
            m_animator.SetTrigger(m_gotoUpgradeTrigger);
        }
        else
        {
            // The cosmetics view reopens on whichever side SwitchToCorrectCarSide last stored. Any
            // side other than FRONT plays the rear trigger.
            if (m_currentSideOfCar == SideOfCar.FRONT)
            {
                m_animator.SetTrigger(m_gotoFrontEndTrigger);
            }
            else
            {
                m_animator.SetTrigger(m_gotoRearEndTrigger);
            }
        }
    }
    
    /// <summary>
    /// Switches the panel to the customise part of the UI
    /// </summary>
    public void SwitchToCustomise()
    {
        // Unlike Open, this only activates the customise container. The upgrade container keeps
        // whatever active state it had.
        m_vehicleCustomiseContainer.SetActive(true);
        m_upgradeCosmeticsScreen = UpgradeCosmeticsScreen.COSMETICS;

        // Only FRONT and REAR fire a trigger. Any other side value leaves the animator where it
        // is.
        switch (m_currentSideOfCar)
        {
            case SideOfCar.FRONT:
                m_animator.SetTrigger(m_gotoFrontEndTrigger);
                break;
            case SideOfCar.REAR:
                m_animator.SetTrigger(m_gotoRearEndTrigger);
                break;
        }

        // In the customise view, the buttons leading to customise and parts are disabled and the
        // upgrade-side ones enabled. SwitchToUpgrades applies the mirror image.
        m_GoToCustomiseButton.interactable = false;
        m_BuyPartsButton.interactable = false;
        m_GoToUpgradeButton.interactable = true;
        m_BuyCosmeticsButton.interactable = true;
        
        m_shareButtonAnimator.SetBool(m_isShareVisible, true);
        
        // The tip is hidden on the customise view and shown again by SwitchToUpgrades.
        ToggleTip?.Invoke(false);
        
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.VEHICLE_COSMETICS);
    }

    /// <summary>
    /// An event that can be subscribed to should we want to share our car customisation
    /// </summary>
    public event Action NativeShareAction;

    /// <summary>
    /// An event that can be subscribed to in order to open Mechanic Toolbox popup
    /// </summary>
    public event Action OpenMechanicToolbox;

    /// <summary>
    /// An event that can be subscribed to in order to open Decorators Toolbox popup
    /// </summary>
    public event Action OpenDecoratorsToolbox;

    /// <summary>
    /// Raised with false by SwitchToCustomise and with true by SwitchToUpgrades.
    /// </summary>
    public event Action<bool> ToggleTip;

    /// <summary>
    /// Switch the panel to show the front or rear end of the car depending on the 
    /// <see cref="SideOfCar"/> passed through
    /// </summary>
    /// <param name="a_newSideOfCar">Which part of the car the player selected</param>
    public void SwitchToCorrectCarSide(SideOfCar a_newSideOfCar)
    {
        // m_currentSideOfCar starts at the enum's default value. A first call with that value also
        // returns here and fires no trigger.
        if (a_newSideOfCar == m_currentSideOfCar)
        {
            return;
        }

        switch (a_newSideOfCar)
        {
            case SideOfCar.FRONT:
                m_animator.SetTrigger(m_gotoFrontEndTrigger);
                break;
            case SideOfCar.REAR:
                m_animator.SetTrigger(m_gotoRearEndTrigger);
                break;
        }
        
        // Stored after the trigger because Open and SwitchToCustomise read it later to pick the
        // front or rear animation.
        m_currentSideOfCar = a_newSideOfCar;
    }

    /// <summary>
    /// Switches the panel to the upgrades part of the UI
    /// </summary>
    public void SwitchToUpgrades()
    {
        m_vehicleUpgradeContainer.SetActive(true);
        m_upgradeCosmeticsScreen = UpgradeCosmeticsScreen.VEHICLEUPGRADE;
        // Refreshes the gold bar from the data item last passed to UpgradesPanel.SetItems.
        m_upgradesPanel.PopulateGoldBar();
        
        m_animator.SetTrigger(m_gotoUpgradeTrigger);
        
        ToggleTip?.Invoke(true);

        m_GoToCustomiseButton.interactable = true;
        m_BuyPartsButton.interactable = true;
        m_GoToUpgradeButton.interactable = false;
        m_BuyCosmeticsButton.interactable = false;
        
        m_shareButtonAnimator.SetBool(m_isShareVisible, false);
        
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.VEHICLE_UPGRADES);
    }

    /// <summary>
    /// Change the image of the <see cref="m_interior"/>
    /// </summary>
    /// <param name="a_sprite">Sprite that represents the interior of the car</param>
    public void SetInterior(Sprite a_sprite)
    {
        m_interior.sprite = a_sprite;
    }

    /// <summary>
    /// Change the image of the <see cref="m_topperBase"/>
    /// </summary>
    /// <param name="a_sprite">Sprite that represents the topper of the car</param>
    public void SetTopperBase(Sprite a_sprite)
    {
        m_topperBase.sprite = a_sprite;
    }
    
    /// <summary>
    /// Change the image of the <see cref="m_skin"/>
    /// </summary>
    /// <param name="a_previewSkin">Sprite that represents the skin of the car</param>
    public void SetSkin(Sprite a_previewSkin)
    {
        m_skin.sprite = a_previewSkin;
    }
    
    /// <summary>
    /// Change the image of the <see cref="m_topper"/>
    /// </summary>
    /// <param name="a_topper">Sprite that represents the topper of the car</param>
    public void SetTopper(Sprite a_topper)
    {
        m_topper.sprite = a_topper;
    }
    
    /// <summary>
    /// Change the image of the <see cref="m_frontWheel"/> and <see cref="m_backWheel"/>
    /// </summary>
    /// <param name="a_wheel">Sprite that represents the wheels on the car</param>
    public void SetWheel(Sprite a_wheel)
    {
        m_frontWheel.sprite = a_wheel;
        m_backWheel.sprite = a_wheel;
    }

    /// <summary>
    /// Change the <see cref="ParticleSystem"/> prefab used to display the trail of nitro the car
    /// is traveling with
    /// </summary>
    /// <param name="a_prefab">Prefab we need to instantiate</param>
    public void SetTrail(GameObject a_prefab)
    {
        // Destroy is deferred to the end of the frame, so the old trail still exists alongside the
        // new one until then.
        foreach (Transform child in m_trailContainer.transform)
        {
            Destroy(child.gameObject);
        }
        
        GameObject newTrail = Instantiate(a_prefab, m_trailContainer.transform);

        // Setting the layer does not recurse. Children of the prefab keep their own layer. 5 is
        // Unity's built-in UI layer.
        newTrail.layer = m_uiLayer;
        // ShakeOnUpgrade and InitParticleSystem use this reference, so SetTrail must run before
        // the first upgrade shake.
        m_particleSystem = newTrail.GetComponent<ParticleSystem>();
        InitParticleSystem();
    }

    /// <summary>
    /// Called when an upgrade is purchased to emit a particle, and play an animation
    /// </summary>
    public void ShakeOnUpgrade()
    {
        // Replays the non-looping burst configured in InitParticleSystem.
        m_particleSystem.Play();
        m_vehicleAnimator.SetTrigger(m_shakeTrigger);
        // The share button animator reuses the same "Shake" trigger name, so its controller needs
        // a parameter with that name.
        m_shareButtonAnimator.SetTrigger(m_shakeTrigger);
    }
    
    /// <summary>
    /// Sets the Toolbox Button's icon to the currently equipped Toolbox
    /// </summary>
    /// <param name="a_sprite">Sprite of the Toolbox</param>
    public void SetToolboxButton(Sprite a_sprite)
    {
        m_toolBoxIcon.sprite = a_sprite;
    }

    /// <summary>
    /// Sets the paintbox's button icon to the currently equipped paintbox
    /// </summary>
    /// <param name="a_sprite">Sprite of the paintbox</param>
    public void SetPaintboxButton(Sprite a_sprite)
    {
        m_paintBoxIcon.sprite = a_sprite;
    }

    /// <summary>
    /// Toggles both the trail and the upgrade button on UpgradesPanel together.
    /// </summary>
    public void ShowParticleSystems(bool a_shouldShow)
    {
        m_trailContainer.SetActive(a_shouldShow);
        m_upgradesPanel.ShowParticleSystems(a_shouldShow);
    }

    /// <summary>
    /// Sets up the <see cref="m_particleSystem"/> in order to make the effect look good for UI
    /// </summary>
    private void InitParticleSystem()
    {
        // The duration of a ParticleSystem can only be changed while it is stopped, so Stop must
        // come before the main module edit.
        m_particleSystem.Stop();
        
        var main = m_particleSystem.main;
        // One non-looping burst of 2 seconds at 100 particles per second gives about 200 particles
        // per play, within the system's max particle limit.
        main.loop = false;
        main.duration = m_burstDuration;
        
        var emission = m_particleSystem.emission;
        emission.rateOverTime = m_rateOverTime;
        
        // Plays once straight away, so a newly equipped trail is visible as soon as it is set.
        m_particleSystem.Play();
    }
}
