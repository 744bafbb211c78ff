/*
 * Gives program-wide access, through Instance, to the sprite repositories assigned in the
 * Inspector. Awake indexes them by concrete type and then asks each one to populate itself.
 * GetSprite<T> finds a repository by that exact type, while the string overload takes the first
 * whose asset bundle group name matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteRepositoryController : MonoBehaviour
{
    [SerializeField]
    List<AbstractSpriteRepository> m_spriteRepository = null;
    Dictionary<Type, AbstractSpriteRepository> m_spriteDictionary = new Dictionary<Type, AbstractSpriteRepository>();

    public static SpriteRepositoryController Instance { get; private set; }

    void Awake()
    {
        // Every Awake overwrites Instance, so it refers to the last instance that woke.
        Instance = this;

        CreateDictionaryOfSprites();
        PopulateDataObjects();
    }

    public Sprite GetSprite<T>(string a_name) where T : AbstractSpriteRepository
    {
        // Throws KeyNotFoundException when no repository of exactly type T is registered; a
        // subclass of T does not match.
        return m_spriteDictionary[typeof(T)].GetSprite(a_name);
    }

    public Sprite GetSprite(string a_assetbundleGroupName, string a_name)
    {
        foreach (AbstractSpriteRepository abstractSpriteRepository in m_spriteRepository)
        {
            if (a_assetbundleGroupName.Equals(abstractSpriteRepository.GetAssetBundleGroupName()))
            {
                return abstractSpriteRepository.GetSprite(a_name);
            }
        }

        // Returns null when no repository's group name matches.
        return null;
    }

    private void PopulateDataObjects()
    {
        foreach (AbstractSpriteRepository abstractSpriteRepository in m_spriteRepository)
        {
            abstractSpriteRepository.PopulateDataObjects();
        }
    }

    private void CreateDictionaryOfSprites()
    {
        foreach (AbstractSpriteRepository abstractSpriteRepository in m_spriteRepository)
        {
            // Two repositories of the same concrete type make Add throw ArgumentException.
            m_spriteDictionary.Add(abstractSpriteRepository.GetType(), abstractSpriteRepository);
        }
    }
}
