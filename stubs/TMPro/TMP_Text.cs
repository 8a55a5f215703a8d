// Stand-in for TextMesh Pro's TMP_Text: it holds its string, how many characters are shown and its font material; it lays out and draws nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_text = string.Empty;
        [SerializeField] private int m_maxVisibleCharacters = 99999;
        [SerializeField] private Material m_fontMaterial;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public int maxVisibleCharacters
        {
            get { return m_maxVisibleCharacters; }
            set { m_maxVisibleCharacters = value; }
        }

        public virtual Material fontMaterial
        {
            get { return m_fontMaterial; }
            set { m_fontMaterial = value; }
        }
    }
}
