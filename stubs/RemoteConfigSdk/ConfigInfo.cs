// Stand-in for the remote config SDK: what is known about the last fetch.
using System;

namespace Firebase.RemoteConfig
{
    /// <summary>
    /// The status and time of the last fetch.
    /// </summary>
    public sealed class ConfigInfo
    {
        private readonly DateTime? m_fetchTime;

        /// <summary>
        /// An info for a fetch that ended with a_status; a_fetchTime is null when it did not
        /// succeed.
        /// </summary>
        internal ConfigInfo(LastFetchStatus a_status, DateTime? a_fetchTime)
        {
            LastFetchStatus = a_status;
            m_fetchTime = a_fetchTime;
        }

        /// <summary>
        /// How the last fetch ended.
        /// </summary>
        public LastFetchStatus LastFetchStatus { get; }

        /// <summary>
        /// When the config was last fetched (UTC). Throws when the last fetch did not succeed.
        /// </summary>
        public DateTime FetchTime
        {
            get
            {
                if (m_fetchTime == null)
                {
                    throw new InvalidOperationException("Remote config has not been fetched.");
                }

                return m_fetchTime.Value;
            }
        }
    }
}
