// Stand-in for Unity's UnityEngine.UI.Graphic, MaskableGraphic, Text and Image (UGUI), headless.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Filled
        }

        public Sprite sprite;

        public Type type = Type.Simple;

        [SerializeField]
        private float m_FillAmount = 1f;

        /// <summary>
        /// Kept within 0..1, as Unity does.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
