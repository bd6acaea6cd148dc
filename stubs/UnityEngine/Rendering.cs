// Stand-in for the Unity engine: Camera, AudioSource, Renderer, Projector, Material and textures,
// plain holders of their values; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Projector : Behaviour
    {
        public Material material;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }
    }

    public class Texture : Object
    {
    }

    /// <summary>Art is a blank placeholder here.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }
}
