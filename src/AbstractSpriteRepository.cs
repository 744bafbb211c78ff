using UnityEngine;

/// <summary>
/// A source of sprites by name, registered with the SpriteRepositoryController. Each repository
/// belongs to the asset bundle group named in m_assetBundleGroupName.
/// </summary>
public abstract class AbstractSpriteRepository : MonoBehaviour
{
    [SerializeField]
    private string m_assetBundleGroupName;

    protected bool m_isInitialised;

    /// <summary>
    /// Prepares the repository; sets m_isInitialised.
    /// </summary>
    protected abstract void Init();

    /// <summary>
    /// The sprite named a_name, or null when the repository has none.
    /// </summary>
    public abstract Sprite GetSprite(string a_name);

    /// <summary>
    /// Makes the repository ready to serve sprites.
    /// </summary>
    public abstract void PopulateDataObjects();

    /// <summary>
    /// Name of the asset bundle group this repository serves.
    /// </summary>
    public string GetAssetBundleGroupName()
    {
        return m_assetBundleGroupName;
    }
}
