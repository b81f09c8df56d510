// Stand-in for Unity's built-in components (UnityEngine): physics as data with the trigger contact that
// host/ calls, renderers and materials, assets (blank textures, sprites, clips), audio state, Animator,
// Camera, Canvas, CanvasGroup and ParticleSystem.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        /// <summary>
        /// Velocity is only stored and nothing here moves the body, while Unity's physics
        /// integrates it every physics step.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {    }

    public static class Physics
    {
        public static void Touch(GameObject a, GameObject b) => Contact(a, b, "OnTriggerEnter");
        public static void Leave(GameObject a, GameObject b) => Contact(a, b, "OnTriggerExit");

        static void Contact(GameObject a, GameObject b, string message)
        {
            var ca = a.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
            var cb = b.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
            // Neither isTrigger nor a Rigidbody is checked here, while Unity sends trigger
            // messages only when one of the colliders is a trigger and one of the objects has a
            // Rigidbody.
            if (ca == null || cb == null || !a.activeInHierarchy || !b.activeInHierarchy) return;
            Engine.Send(a, message, cb);
            Engine.Send(b, message, ca);
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Renderer : Component
    {
        Material _material;
        bool own;
        public bool enabled = true;
        public Material material
        {
            get
            {
                if (!own) { _material = _material == null ? new Material() : new Material(_material); own = true; }
                return _material;
            }
            set { _material = value; own = true; }
        }
        internal override void OnCloned() => own = false;
    }

    public class MeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => Debug.Log(name + " plays " + (clip ? clip.name : "nothing"));
    }

    public class Animator : Behaviour { }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }
}

namespace UnityEngine.AI { }
namespace UnityEngine.Advertisements { }
namespace UnityEngine.EventSystems { }
