// Stand-in for the studio's ad-network wrapper: the kinds of advert.

namespace IxvoVia.Adverts
{
    /// <summary>
    /// The kinds of advert.
    /// </summary>
    public enum AdvertTypeEnum
    {
        INTERSTITIAL,
        REWARDED_VIDEO,
    }
}
