// Stand-in for the ad SDK's banner sizes of one ad network: named sizes passed with a
// banner request.

namespace FyberPlugin
{
    /// <summary>
    /// A banner size, in density-independent pixels.
    /// </summary>
    public sealed class NetworkBannerSize
    {
        /// <summary>
        /// The size's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Width of the banner.
        /// </summary>
        public int Width { get; }

        /// <summary>
        /// Height of the banner.
        /// </summary>
        public int Height { get; }

        /// <summary>
        /// A size named a_name of a_width by a_height.
        /// </summary>
        public NetworkBannerSize(string a_name, int a_width, int a_height)
        {
            Name = a_name;
            Width = a_width;
            Height = a_height;
        }

        /// <summary>
        /// For example "BANNER (320x50)".
        /// </summary>
        public override string ToString()
        {
            return Name + " (" + Width + "x" + Height + ")";
        }
    }

    /// <summary>
    /// The banner sizes of that ad network.
    /// </summary>
    public static class AdMobNetworkBannerSizes
    {
        /// <summary>
        /// The standard phone banner.
        /// </summary>
        public static readonly NetworkBannerSize BANNER = new NetworkBannerSize("BANNER", 320, 50);
    }
}
