// Stand-in for the object model of the Unity engine (namespace UnityEngine): game objects,
// components, transforms, rigidbodies, colliders, the camera, sounds and textures, with only the
// members the game's scripts call. EnginePlayer.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Base of every engine object; like the engine's, a destroyed object compares equal to null.</summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>A new active object in the level with copies of the original's components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
                copy.Attach((Component)component.MemberwiseClone());
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) EnginePlayer.destroyQueue.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool isActive = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EnginePlayer.scene.Add(this);
        }

        public bool active
        {
            get { return isActive; }
            // Activating sends no OnEnable, unlike Unity, which does; only deactivation sends a
            // message here.
            set
            {
                bool wasActive = isActive;
                isActive = value;
                if (wasActive && !value)
                    foreach (Component c in components.ToList()) EnginePlayer.Send(c, "OnDisable");
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            EnginePlayer.Send(component, "Awake");
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public static GameObject Find(string name) { return EnginePlayer.scene.FirstOrDefault(g => g.active && g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return EnginePlayer.scene.FirstOrDefault(g => g.active && g.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends neither OnEnable nor OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield; EnginePlayer resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine, owner = this };
            coroutine.Step();
            if (!coroutine.done) EnginePlayer.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    /// <summary>Position and scale; a child's position follows its parent.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 p = position; parentTransform = value; position = p; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public void Translate(float x, float y, float z) { position = position + new Vector3(x, y, z); }
        public void Rotate(Vector3 axis, float angle) { eulerAngles = eulerAngles + axis * angle; }

        internal bool IsRelatedTo(Transform other)
        {
            for (Transform t = parentTransform; t != null; t = t.parentTransform) if (t == other) return true;
            for (Transform t = other.parentTransform; t != null; t = t.parentTransform) if (t == this) return true;
            return false;
        }
    }

    /// <summary>AddForce adds force x 0.02 / mass to the velocity (the default fixed step, no gravity).</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public void AddForce(Vector3 force) { velocity = velocity + force * (0.02f / mass); }
    }

    public class Collider : Component
    {
        public virtual Bounds bounds { get { return new Bounds { center = transform.position }; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds { center = transform.position, size = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) };
            }
        }
    }

    /// <summary>Orthographic: orthographicSize is half the view height in world units; it looks along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
    }

    public static class Physics
    {
        /// <summary>The nearest box collider that a ray along +z crosses; every object is on layer 0.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            if ((layerMask & 1) == 0) return false;
            foreach (BoxCollider box in EnginePlayer.ActiveComponents<BoxCollider>())
            {
                Bounds b = box.bounds;
                float near = b.center.z - b.size.z / 2 - ray.origin.z;
                if (Math.Abs(ray.origin.x - b.center.x) <= b.size.x / 2 && Math.Abs(ray.origin.y - b.center.y) <= b.size.y / 2
                    && b.center.z + b.size.z / 2 >= ray.origin.z && Math.Max(near, 0) <= distance && Math.Max(near, 0) < hit.distance)
                    hit = new RaycastHit { transform = box.transform, distance = Math.Max(near, 0) };
            }
            return hit.transform != null;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// It is never cleared when a sound ends, unlike Unity; only Stop resets it.
        /// </summary>
        public bool isPlaying;
        public void Play() { isPlaying = true; EnginePlayer.Event("sound played: " + name); }
        public void Stop() { isPlaying = false; EnginePlayer.Event("sound stopped: " + name); }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] bytes;
    }

    public class Material : Object { }

    /// <summary>Waits for a coroutine, a game-time delay, a download or one frame.</summary>
    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        object waitingOn;
        int frameYielded;

        internal bool Ready
        {
            get
            {
                if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
                if (waitingOn is WaitForSeconds) return Time.time >= ((WaitForSeconds)waitingOn).until;
                if (waitingOn is WWW) return ((WWW)waitingOn).isDone;
                return EnginePlayer.frameCount > frameYielded;
            }
        }

        internal void Step()
        {
            done = !routine.MoveNext();
            waitingOn = done ? null : routine.Current;
            frameYielded = EnginePlayer.frameCount;
        }
    }

    public class WaitForSeconds
    {
        internal float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    /// <summary>Fetches the URL for real, with a short time-out.</summary>
    public class WWW
    {
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        readonly System.Threading.Tasks.Task<byte[]> download;
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
            download = client.GetByteArrayAsync(url);
        }

        public bool isDone { get { return download.IsCompleted; } }
        public string error { get { return download.IsFaulted || download.IsCanceled ? (download.Exception == null ? "timed out" : download.Exception.GetBaseException().Message) : null; } }
        public Texture2D texture { get { return new Texture2D { name = url, bytes = download.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? download.Result : null }; } }
    }
}
