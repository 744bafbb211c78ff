/*
 * Serves sprites directly from the AssetVendor service by name, fetching the vendor on first use.
 */
using AssetBundleManagement;
using UnityEngine;

public class StandaloneSpriteRepository : AbstractSpriteRepository
{
    private AssetVendor m_assetVendor;

    protected override void Init()
    {
        m_assetVendor = ServiceLocator.GetService<AssetVendor>();

        // Set after the lookup, so GetSprite and PopulateDataObjects may run in either order.
        m_isInitialised = true;
    }

    public override Sprite GetSprite(string a_name)
    {
        if (!m_isInitialised)
        {
            Init();
        }

        return m_assetVendor.Get<Sprite>(a_name);
    }

    public override void PopulateDataObjects()
    {
        if (!m_isInitialised)
        {
            Init();
        }
    }
}
