// Stand-in for the studio's interstitial advert request of the ad network: it keeps the delays it
// is given (readable by a test) for the interstitial timers.

namespace IxvoVia.Adverts.AdvertRequests
{
    /// <summary>
    /// The game's interstitial advert request.
    /// </summary>
    public class BeanInterstitialAdvertRequest
    {
        /// <summary>
        /// Seconds between two interstitials.
        /// </summary>
        public static float FrequencySeconds { get; private set; }

        /// <summary>
        /// Seconds into a session before the first interstitial.
        /// </summary>
        public static float SessionDelaySeconds { get; private set; }

        /// <summary>
        /// Sets the seconds between interstitials and before the first one of a session.
        /// </summary>
        public static void SetInterstitialAdDelays(float a_frequencySeconds, float a_sessionDelaySeconds)
        {
            FrequencySeconds = a_frequencySeconds;
            SessionDelaySeconds = a_sessionDelaySeconds;
        }
    }
}
