// A plain stand-in for the Unity engine, not Unity: only the members that the scripts call, plus the few
// that the host (example/) needs to build scenes, feed input and run frames with a plain physics step.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = (GameObject)source.MemberwiseClone();
            copy.name += "(Clone)";
            copy.components = source.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            foreach (Component c in copy.components)
            {
                foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value = field.GetValue(c);
                    int index = source.components.IndexOf(value as Component);
                    if (value == source)
                        field.SetValue(c, copy);
                    else if (index >= 0)
                        field.SetValue(c, copy.components[index]);
                }
            }
            copy.transform.position = position;
            Application.scene.Add(copy);
            return copy;
        }

        /// <summary>
        /// Marks and removes the object at once, unlike Unity, which delays destruction until after
        /// the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                Application.scene.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Application.scene.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A method that no behaviour defines is silently skipped here, unlike Unity, whose default
        /// SendMessage logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (this && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
                if (this)
                    behaviour.Call(methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Application.scene.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3(-Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)), Mathf.Atan2(d.x, d.z), 0);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 right => new Vector2(1, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            double r = Math.PI / 360;
            float cx = (float)Math.Cos(x * r), sx = (float)Math.Sin(x * r);
            float cy = (float)Math.Cos(y * r), sy = (float)Math.Sin(y * r);
            float cz = (float)Math.Cos(z * r), sz = (float)Math.Sin(z * r);
            return new Quaternion { x = cy * sx * cz + sy * cx * sz, y = sy * cx * cz - cy * sx * sz, z = cy * cx * sz - sy * sx * cz, w = cy * cx * cz + sy * sx * sz };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    public struct Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        public static float Sign(float f) => f >= 0 ? 1 : -1;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t) => Lerp(a, a + ((b - a) % 360 + 540) % 360 - 180, t);

        internal static float Atan2(float y, float x) => (float)(Math.Atan2(y, x) * 180 / Math.PI);
    }

    public class Time
    {
        public static float timeSinceLevelLoad;
        /// <summary>
        /// A fixed step of 0.02 s every frame, unlike Unity, where deltaTime follows the real frame
        /// time.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode
    {
        Mouse0,
        Mouse1
    }

    public class Input
    {
        public static Vector3 mousePosition;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> pressed = new HashSet<string>();
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public class HideInInspector : Attribute
    {
    }

    public class Animator : Component
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// Uses the .NET string hash, which can change between runs, unlike Unity, whose hash for a
        /// name is fixed.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => (bool)parameters.GetValueOrDefault(name, false);

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public int GetInteger(string name) => (int)parameters.GetValueOrDefault(name, 0);

        /// <summary>
        /// Always an empty state with hash 0, unlike Unity, which reports the state now playing.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float gravityScale = 1;

        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
    }

    public class Box : Component
    {
        public Vector2 size;

        internal bool Overlaps(Vector3 centre, Vector2 extent)
        {
            Vector3 p = transform.position;
            return Math.Abs(p.x - centre.x) * 2 < size.x + extent.x && Math.Abs(p.y - centre.y) * 2 < size.y + extent.y;
        }
    }

    public class Collider2D : Box
    {
    }

    public class Collider : Box
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound " + clip.name + " at " + position);
    }

    public class Camera : Component
    {
        /// <summary>
        /// Throws when no object is tagged MainCamera, unlike Unity, which returns null.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

        /// <summary>
        /// Screen x and y become world coordinates with no projection, unlike Unity, which casts
        /// from the camera through that pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Only tests whether the ray's origin lies inside a 3D box, ignoring direction, unlike
            // Unity, which casts along the ray.
            hitInfo = new RaycastHit { collider = Application.scene.SelectMany(g => g.components.OfType<Collider>()).FirstOrDefault(c => c.Overlaps(ray.origin, new Vector2())) };
            return hitInfo.collider;
        }
    }

    public class Application
    {
        public static string loadedLevelName;
        public static List<GameObject> scene = new List<GameObject>();
        public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static HashSet<(Box, Box)> touching = new HashSet<(Box, Box)>();

        public static void LoadLevel(string name)
        {
            scene.ToList().ForEach(Object.Destroy);
            Time.timeSinceLevelLoad = 0;
            loadedLevelName = name;
            levels[name]();
        }

        // One frame of Unity's player loop, one fixed step a frame.
        public static void Frame()
        {
            RaycastHit hit;
            if (Input.pressed.Contains("Mouse0") && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                hit.collider.gameObject.SendMessage("OnMouseDown");
            Send("FixedUpdate");
            Step();
            Send("Update");
            Send("LateUpdate");
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.pressed.Clear();
        }

        static void Send(string methodName) => scene.ToList().ForEach(g => g.SendMessage(methodName));

        static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b))
            {
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                body.velocity *= 1 - body.drag * dt;
                Transform t = body.transform;
                t.position += new Vector3(body.velocity.x, body.velocity.y, 0) * dt;
                // Every body stops at y 0 whatever colliders exist, unlike Unity, where only
                // colliders stop bodies.
                if (t.position.y < 0)
                {
                    t.position.y = 0;
                    body.velocity.y = 0;
                }
            }
            List<Box> boxes = scene.SelectMany(g => g.components.OfType<Box>()).ToList();
            HashSet<(Box, Box)> now = new HashSet<(Box, Box)>();
            foreach (Box a in boxes)
                foreach (Box b in boxes)
                    if (a.gameObject != b.gameObject && a.GetType() == b.GetType() && a.Overlaps(b.transform.position, b.size))
                        now.Add((a, b));
            foreach ((Box a, Box b) in now)
                a.gameObject.SendMessage((touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter") + (a is Collider2D ? "2D" : ""), b);
            foreach ((Box a, Box b) in touching.Except(now))
                a.gameObject.SendMessage("OnTriggerExit" + (a is Collider2D ? "2D" : ""), b);
            touching = now;
        }
    }
}
