// Stand-in for Unity's Renderer: holds the material; `material` makes the renderer's own copy on first use, as Unity does.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        Material m_SharedMaterial;
        [System.NonSerialized]
        Material instance;

        public Material sharedMaterial
        {
            get { return m_SharedMaterial; }
            set { m_SharedMaterial = value; }
        }

        public Material material
        {
            get
            {
                if (m_SharedMaterial == null)
                {
                    return null;
                }
                if (instance == null || m_SharedMaterial != instance)
                {
                    instance = new Material(m_SharedMaterial);
                    instance.name = m_SharedMaterial.name + " (Instance)";
                    m_SharedMaterial = instance;
                }
                return instance;
            }
            set
            {
                m_SharedMaterial = value;
                instance = value;
            }
        }
    }
}
