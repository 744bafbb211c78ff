// Stand-in for TextMesh Pro's TMPro.TMP_Text and TMPro.TextMeshProUGUI: UI text holding its string
// and colour; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Base of TextMesh Pro texts.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = string.Empty;

        /// <summary>The text shown.</summary>
        public string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }

    /// <summary>
    /// A TextMesh Pro text on a UI canvas.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
