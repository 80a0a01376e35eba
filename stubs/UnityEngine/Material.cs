// Stand-in for Unity's Material: a colour plus named textures and texture offsets; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color { get; set; } = Color.white;

        /// <summary>
        /// Unity has no parameterless constructor; a Material there needs a Shader.
        /// </summary>
        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture texture;
            return textures.TryGetValue(name, out texture) ? texture : null;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }
    }
}
