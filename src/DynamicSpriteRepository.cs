using AssetBundleManagement;
using UnityEngine;

/// <summary>
/// Serves sprites loaded at run time from the asset bundles (loot boxes, loot tools, VIP reward
/// icons), through the AssetVendor, which it resolves on first use.
/// </summary>
public class DynamicSpriteRepository : AbstractSpriteRepository
{
    private AssetVendor m_assetVendor;

    protected override void Init()
    {
        m_assetVendor = ServiceLocator.GetService<AssetVendor>();

        m_isInitialised = true;
    }

    /// <summary>
    /// The sprite named a_name from the loaded bundles, or null when none holds it.
    /// </summary>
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
