/*
 * Serves sprites by name from the tutorial SpriteAtlas, which is loaded from the AssetVendor the
 * first time PopulateDataObjects or GetSprite runs.
 */
using UnityEngine;
using UnityEngine.U2D;

public class TutorialSpriteRepository : AbstractSpriteRepository
{
    private SpriteAtlas m_tutorialSpriteAtlas = null;

    protected override void Init()
    {
        AssetBundleManagement.AssetVendor assetVendor = ServiceLocator.GetService<AssetBundleManagement.AssetVendor>();

        m_tutorialSpriteAtlas = assetVendor.Get<SpriteAtlas>(GameConstants.TUTORIAL_SPRITE_ATLAS);

        // Set after loading, so later calls reuse the atlas instead of fetching it again.
        m_isInitialised = true;
    }

    public override Sprite GetSprite(string a_name)
    {
        if (!m_isInitialised)
        {
            Init();
        }
        return m_tutorialSpriteAtlas.GetSprite(a_name);
    }

    public override void PopulateDataObjects()
    {
        if (!m_isInitialised)
        {
            Init();
        }
    }
}
