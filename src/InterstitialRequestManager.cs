using PriraRen.Skeleton.Analytics.Managers;
using PriraRen.Skeleton;

using IxvoVia.Adverts.AdvertRequests;


/// <summary>
/// Modifies the time delays for the interstitial ad timers
/// based on Firebase Remote Config values
/// </summary>
public class InterstitialRequestManager : AbstractBootInstance
{
    /// <summary>
    /// The remote config key for the frequency in seconds of interstitial adverts being shown
    /// </summary>
    private static PriraRen.Skeleton.Analytics.Managers.RemoteConfigValueManager.RemoteConfigValue s_advertInterstitialFrequency =
        new PriraRen.Skeleton.Analytics.Managers.RemoteConfigValueManager.RemoteConfigValue("Advert_Interstitial_Frequency", c_defaultInterstitialAdFrequency.ToString());
    
    /// <summary>
    /// The remote config key for the delay in seconds of the initial interstitial ad
    /// </summary>
    private static PriraRen.Skeleton.Analytics.Managers.RemoteConfigValueManager.RemoteConfigValue s_advertInterstitialSessionDelay =
    new PriraRen.Skeleton.Analytics.Managers.RemoteConfigValueManager.RemoteConfigValue("Advert_Interstitial_Session_Delay", c_defaultInterstitialAdSessionDelay.ToString());

    /// <summary>
    /// Defaults in seconds: 120 between ads and 150 before the first. Their ToString values become
    /// the remote config defaults.
    /// </summary>
    private const double c_defaultInterstitialAdFrequency = 120;
    private const double c_defaultInterstitialAdSessionDelay = 150;
    
    /// <summary>
    /// Initialise the managers time delays
    /// </summary>
    public override void Init()
    {
        // Without a RemoteConfigManager no delays are passed here at all, and the request keeps
        // whatever it already had.
        if (RemoteConfigManager.Instance != null)
        {
            //Retrieve the timer values
            double interstitialAdFrequency = GetInterstitialAdFrequency();
            double interstitialAdSessionDelay = GetInterstitialAdSessionDelay();
        
            //Then give those values to the request
            BeanInterstitialAdvertRequest.SetInterstitialAdDelays((float)interstitialAdFrequency, (float)interstitialAdSessionDelay);
        }

        // Set on every path so boot never waits on remote config.
        IsBootFinished = true;
    }

    /// <summary>
    /// Returns the time in seconds between interstitial ads
    /// </summary>
    /// <returns>frequency value</returns>
    private double GetInterstitialAdFrequency()
    {
        double interstitialAdFrequency = c_defaultInterstitialAdFrequency;
        // The value starts at the default, so the default is returned if the lookup leaves it
        // unchanged.
        RemoteConfigManager.Instance.TryGetConfigValue(s_advertInterstitialFrequency, ref interstitialAdFrequency);

        return interstitialAdFrequency;
    }

    /// <summary>
    /// Returns the time in seconds for the delay of the first interstitial ad
    /// </summary>
    /// <returns>delay value</returns>
    private double GetInterstitialAdSessionDelay()
    {
        double interstitialAdDelay = c_defaultInterstitialAdSessionDelay;
        // Same pattern as the frequency: the default of 150 stands unless the lookup replaces it.
        RemoteConfigManager.Instance.TryGetConfigValue(s_advertInterstitialSessionDelay, ref interstitialAdDelay);

        return interstitialAdDelay;
    }
}
