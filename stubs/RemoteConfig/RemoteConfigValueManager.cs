// Stand-in for the studio's remote config wrapper: the remote config values the game asks for,
// each a key with its default.

namespace PriraRen.Skeleton.Analytics.Managers
{
    /// <summary>
    /// Hosts the remote config value types.
    /// </summary>
    public static class RemoteConfigValueManager
    {
        /// <summary>
        /// A remote config value: its key and the default the game uses when the server has none.
        /// </summary>
        public class RemoteConfigValue
        {
            /// <summary>
            /// The value's key on the server.
            /// </summary>
            public string Key { get; }

            /// <summary>
            /// The value the game uses when the server has none.
            /// </summary>
            public string DefaultValue { get; }

            /// <summary>
            /// A value under a_key with the default a_defaultValue.
            /// </summary>
            public RemoteConfigValue(string a_key, string a_defaultValue)
            {
                Key = a_key;
                DefaultValue = a_defaultValue;
            }
        }

        /// <summary>
        /// A value looked up from the debug panel; its lookups are written to the log.
        /// </summary>
        public class RemoteConfigValueDebug : RemoteConfigValue
        {
            /// <summary>
            /// A debug value under a_key with the default a_defaultValue.
            /// </summary>
            public RemoteConfigValueDebug(string a_key, string a_defaultValue) : base(a_key, a_defaultValue)
            {
            }
        }
    }
}
