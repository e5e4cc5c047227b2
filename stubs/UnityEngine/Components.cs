// Stand-in for the Unity engine: sprites, sound, particles, the camera and the 2D point test.
// Nothing is drawn or heard: the components keep the values that the scripts set.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Play records that the clip plays; a new clip stops it.</summary>
    public class AudioSource : Behaviour
    {
        AudioClip current;
        public bool loop;
        public bool isPlaying { get; private set; }
        public AudioClip clip { get => current; set { current = value; isPlaying = false; } }
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        float duration = 5f, startLifetime = 5f;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) => this.system = system;
            public float duration { get => system.duration; set => system.duration = value; }
            public float startLifetimeMultiplier { get => system.startLifetime; set => system.startLifetime = value; }
        }
    }

    /// <summary>Screen and world are the same space.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of size centred on the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>A point test: the enabled collider of an active object whose box holds origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider2D>().FirstOrDefault(box =>
                box.enabled && System.Math.Abs(origin.x - box.transform.position.x) <= box.size.x / 2 && System.Math.Abs(origin.y - box.transform.position.y) <= box.size.y / 2)
        };
    }
}
