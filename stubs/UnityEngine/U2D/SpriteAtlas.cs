// Stand-in for Unity's UnityEngine.U2D.SpriteAtlas: an atlas holds sprites by name. Its serialized
// content is the list of sprite names (in a bundle: {"m_spriteNames":["a","b"]}); each name gives one
// blank sprite of that name.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    /// <summary>
    /// Sprites packed together, found by name.
    /// </summary>
    public class SpriteAtlas : Object
    {
        [SerializeField] private List<string> m_spriteNames = new List<string>();
        private readonly Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// The sprite of that name, or null when the atlas has none.
        /// </summary>
        public Sprite GetSprite(string a_name)
        {
            if (m_spriteNames == null || !m_spriteNames.Contains(a_name))
            {
                return null;
            }
            if (!m_sprites.TryGetValue(a_name, out Sprite sprite) || sprite == null)
            {
                sprite = Sprite.Create(null, new Rect(0f, 0f, 0f, 0f), Vector2.zero);
                sprite.name = a_name;
                m_sprites[a_name] = sprite;
            }
            return sprite;
        }
    }
}
