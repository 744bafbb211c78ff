// Stand-in for the studio's ad-network wrapper. There is no ad network here: every request, show,
// banner and segmentation call is recorded (RecordedCalls) so a test can read it, and the
// segmentation values sent are kept for the user summary.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace PriraRen.Skeleton
{
    /// <summary>
    /// Requests and shows adverts and sends the user's segmentation values to the ad network.
    /// </summary>
    public class AdManager
    {
        private static AdManager s_instance;

        private readonly List<string> m_recordedCalls = new List<string>();

        private int m_userAge;
        private NetworkReachability m_userConnectionType;
        private string[] m_userInterests = new string[0];
        private bool m_userIapActivity;
        private float m_userIapAmount;
        private int m_userSessionCount;
        private readonly Dictionary<string, string> m_customSegmentationValues = new Dictionary<string, string>();

        /// <summary>
        /// The one ad manager, made on first use.
        /// </summary>
        public static AdManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AdManager();
                }

                return s_instance;
            }
        }

        /// <summary>
        /// Every call made to the ad network, oldest first, e.g. "RequestInterstitialAd(zone)".
        /// </summary>
        public IReadOnlyList<string> RecordedCalls
        {
            get { return m_recordedCalls; }
        }

        #region Adverts
        /// <summary>
        /// Requests a rewarded video for a_placementId.
        /// </summary>
        public void RequestRewardedVideoAd(string a_placementId)
        {
            Record("RequestRewardedVideoAd(" + a_placementId + ")");
        }

        /// <summary>
        /// Shows the requested rewarded video.
        /// </summary>
        public void StartRewardedVideoAd()
        {
            Record("StartRewardedVideoAd()");
        }

        /// <summary>
        /// Requests an interstitial for a_placementId.
        /// </summary>
        public void RequestInterstitialAd(string a_placementId)
        {
            Record("RequestInterstitialAd(" + a_placementId + ")");
        }

        /// <summary>
        /// Shows the requested interstitial.
        /// </summary>
        public void StartInterstitialAd()
        {
            Record("StartInterstitialAd()");
        }

        /// <summary>
        /// Requests an offer wall for a_placementId.
        /// </summary>
        public void RequestOfferWallAd(string a_placementId)
        {
            Record("RequestOfferWallAd(" + a_placementId + ")");
        }

        /// <summary>
        /// Shows the requested offer wall.
        /// </summary>
        public void StartOfferWallAd()
        {
            Record("StartOfferWallAd()");
        }

        /// <summary>
        /// Requests a banner of a_size for a_placementId.
        /// </summary>
        public void RequestBannerAd(string a_placementId, FyberPlugin.NetworkBannerSize a_size)
        {
            Record("RequestBannerAd(" + a_placementId + ", " + a_size + ")");
        }

        /// <summary>
        /// Shows the requested banner at the top of the screen.
        /// </summary>
        public void StartBannerAdTop()
        {
            Record("StartBannerAdTop()");
        }

        /// <summary>
        /// Shows the requested banner at the bottom of the screen.
        /// </summary>
        public void StartBannerAdBottom()
        {
            Record("StartBannerAdBottom()");
        }

        /// <summary>
        /// Removes the banner.
        /// </summary>
        public void RemoveBannerAd()
        {
            Record("RemoveBannerAd()");
        }
        #endregion

        #region User Segmentation
        /// <summary>
        /// A report of the segmentation values sent so far. a_user is not read: the values are
        /// those of this device's user.
        /// </summary>
        public string GetUserSummary(object a_user)
        {
            StringBuilder summary = new StringBuilder("User summary:");
            summary.Append(" age=").Append(m_userAge);
            summary.Append(" connection=").Append(m_userConnectionType);
            summary.Append(" interests=[").Append(string.Join(", ", m_userInterests)).Append("]");
            summary.Append(" iapActivity=").Append(m_userIapActivity);
            summary.Append(" iapAmount=").Append(m_userIapAmount);
            summary.Append(" sessionCount=").Append(m_userSessionCount);

            foreach (KeyValuePair<string, string> customValue in m_customSegmentationValues)
            {
                summary.Append(" ").Append(customValue.Key).Append("=").Append(customValue.Value);
            }

            return summary.ToString();
        }

        /// <summary>
        /// Sends the user's age.
        /// </summary>
        public void SetUserAge(int a_age)
        {
            m_userAge = a_age;
            Record("SetUserAge(" + a_age + ")");
        }

        /// <summary>
        /// Sends the user's connection type.
        /// </summary>
        public void SetUserConnectionType(NetworkReachability a_connectionType)
        {
            m_userConnectionType = a_connectionType;
            Record("SetUserConnectionType(" + a_connectionType + ")");
        }

        /// <summary>
        /// Sends the user's interests, replacing those sent before.
        /// </summary>
        public void SetUserInterests(string[] a_interests)
        {
            m_userInterests = (string[])a_interests.Clone();
            Record("SetUserInterests(" + string.Join(", ", a_interests) + ")");
        }

        /// <summary>
        /// Sends whether the user has bought in-app items.
        /// </summary>
        public void SetUserIapActivity(bool a_isIapBuyer)
        {
            m_userIapActivity = a_isIapBuyer;
            Record("SetUserIapActivity(" + a_isIapBuyer + ")");
        }

        /// <summary>
        /// Sends how much the user has spent on in-app items.
        /// </summary>
        public void SetUserIapAmount(float a_amount)
        {
            m_userIapAmount = a_amount;
            Record("SetUserIapAmount(" + a_amount + ")");
        }

        /// <summary>
        /// Sends the user's session count.
        /// </summary>
        public void SetUserSessionCount(int a_sessionCount)
        {
            m_userSessionCount = a_sessionCount;
            Record("SetUserSessionCount(" + a_sessionCount + ")");
        }

        /// <summary>
        /// Sends a custom segmentation value a_value under a_key.
        /// </summary>
        public void SetCustomUserSegmentationValue(string a_key, string a_value)
        {
            m_customSegmentationValues[a_key] = a_value;
            Record("SetCustomUserSegmentationValue(" + a_key + ", " + a_value + ")");
        }
        #endregion

        private void Record(string a_call)
        {
            m_recordedCalls.Add(a_call);
            Debug.Log("AdManager - " + a_call);
        }
    }
}
