// Stand-in for Unity's UnityEngine.Renderer, Material, Sprite and Light, headless: plain values, nothing drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Material source)
        {
            color = source.color;
            name = source.name;
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        [SerializeField]
        private Material m_Material;

        [System.NonSerialized]
        private bool ownMaterial;

        /// <summary>
        /// The first read gives this renderer its own copy of the material, so changing it does
        /// not change other objects sharing the original.
        /// </summary>
        public Material material
        {
            get
            {
                if (!ownMaterial && m_Material != null)
                {
                    m_Material = new Material(m_Material);
                    ownMaterial = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                ownMaterial = true;
            }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }
}
