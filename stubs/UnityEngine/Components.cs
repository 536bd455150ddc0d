// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public Bounds bounds => new Bounds(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, 0));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && value is bool set && set;
        public void SetTrigger(string name) => parameters[name] = true;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Empty in this stub, so nothing is emitted; Unity's Play starts the particle effect.
        /// </summary>
        public void Play() { }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the first enabled camera on an active object whatever its tag, unlike Unity, which
        /// returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => World.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2f * orthographicSize * aspect, centre.y + (position.y - 0.5f) * 2f * orthographicSize, position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            float minX = Mathf.Min(pointA.x, pointB.x), maxX = Mathf.Max(pointA.x, pointB.x);
            float minY = Mathf.Min(pointA.y, pointB.y), maxY = Mathf.Max(pointA.y, pointB.y);
            foreach (var go in World.SceneObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var collider in go.components.OfType<Collider2D>())
                {
                    if (!collider.enabled) continue;
                    Vector3 centre = go.transform.position;
                    float halfX = collider.size.x / 2, halfY = collider.size.y / 2;
                    // In this stub every collider is a box of its size field centred on the
                    // object's position, ignoring scale, offset and polygon shape. Unity tests
                    // each collider's real shape.
                    if (centre.x - halfX <= maxX && centre.x + halfX >= minX && centre.y - halfY <= maxY && centre.y + halfY >= minY)
                        return collider;
                }
            }
            return null;
        }
    }
}
