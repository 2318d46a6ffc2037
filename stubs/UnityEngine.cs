// Stand-in for the Unity engine: the scene, its objects and components, input, time and the GUI,
// only as far as the scripts in src/ and the host's part (example/, tests/) call them. There is no
// physics step and no renderer: the host hands on collisions and reads the GUI from standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            clone.transform.position = position;
            List<Component> copies = source.components.Where(c => !(c is Transform)).Select(c => c.Copy()).ToList();
            foreach (Component c in copies) clone.Add(c);
            foreach (Component c in copies) Component.CallAwake(c);
            return original is GameObject ? clone : clone.transform;
        }

        /// <summary>
        /// Only a GameObject is destroyed here, and at once; a component passed in is left in
        /// place. Unity would remove that component and would finish any destruction at the end of
        /// the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject == null) return;
            gameObject.transform.parent = null;
            Remove(gameObject);
        }

        static void Remove(GameObject gameObject)
        {
            GameObject.scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) Remove(child.gameObject);
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(Vivo(a), Vivo(b)); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static Object Vivo(Object o)
        {
            GameObject gameObject = o as GameObject ?? (o as Component)?.gameObject;
            return gameObject is not null && GameObject.scene.Contains(gameObject) ? o : null;
        }

        // Host's part: every live component of type T, the way the engine finds what to send messages to.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(g => g.name == name);
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Add(new T());
            Component.CallAwake(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Camera camera { get { return gameObject.camera; } }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }

        internal static void CallAwake(Component component)
        {
            MethodInfo awake = component.GetType().GetMethod("Awake", Type.EmptyTypes);
            if (awake != null) awake.Invoke(component, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // A clone of a script is a new instance with the public fields copied, as the engine serialises them.
        internal override Component Copy()
        {
            Component copy = (Component)Activator.CreateInstance(GetType());
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(copy, field.GetValue(this));
            return copy;
        }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localEulerAngles;
        /// <summary>
        /// forward is a plain field that localEulerAngles never changes, while Unity derives both
        /// from the rotation.
        /// </summary>
        public Vector3 forward = new Vector3(0, 0, 1);

        /// <summary>
        /// Children move by the same offset, with none of the parent's rotation or scale applied,
        /// both of which Unity's Transform would apply.
        /// </summary>
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 moved = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position = child.position + moved;
            }
        }

        public Vector3 localPosition
        {
            get { return parentTransform == null ? worldPosition : worldPosition - parentTransform.worldPosition; }
            set { position = parentTransform == null ? value : parentTransform.worldPosition + value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    [Flags]
    public enum RigidbodyConstraints { FreezeAll = 63 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        // A force over one fixed step of 0.02 s on a mass of 1.
        public void AddForce(Vector3 force)
        {
            // Velocity changes at once here, where Unity applies the force in its next physics
            // step.
            velocity = velocity + force * 0.02F;
        }

        internal override Component Copy()
        {
            Rigidbody copy = (Rigidbody)base.Copy();
            copy.velocity = Vector3.zero;
            return copy;
        }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;
        public Matrix4x4 worldToCameraMatrix = Matrix4x4.identity;

        // Back to the projection of the camera's lens, here the engine's default one: 60 degrees high,
        // near 0.3, far 1000, on the screen's aspect.
        public void ResetProjectionMatrix()
        {
            float f = 1 / (float)Math.Tan(Math.PI / 6), near = 0.3F, far = 1000;
            projectionMatrix = Matrix4x4.identity;
            projectionMatrix[0] = f * Screen.height / Screen.width;
            projectionMatrix[5] = f;
            projectionMatrix[10] = (near + far) / (near - far);
            projectionMatrix[11] = -1;
            projectionMatrix[14] = 2 * near * far / (near - far);
            projectionMatrix[15] = 0;
        }
    }

    public class ContactPoint
    {
        public readonly Vector3 normal;

        public ContactPoint(Vector3 normal)
        {
            this.normal = normal;
        }
    }

    public class Collision
    {
        public readonly Transform transform;
        public readonly ContactPoint[] contacts;

        public Collision(Transform transform, params ContactPoint[] contacts)
        {
            this.transform = transform;
            this.contacts = contacts;
        }
    }

    public static class Time
    {
        /// <summary>
        /// This is settable and fixed by the host, where Unity's is read-only and measured.
        /// </summary>
        public static float deltaTime;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81F, 0);
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed, settable 800 by 600, where Unity reports the real window size as
        /// read-only.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    // The keyboard and the tilt sensor: what the host's part sets is what the scripts read.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration;

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis never set reads 0 here, where Unity throws for an axis name missing from its
            // input settings.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }
    }

    public class Texture2D
    {
    }

    public class GUISkin
    {
    }

    public class GUIContent
    {
        public readonly string text;
        public readonly Texture2D image;

        public GUIContent(string text, Texture2D image)
        {
            this.text = text;
            this.image = image;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + width + ", " + height + ")";
        }
    }

    // The screen: each control drawn is one line on standard output.
    public static class GUI
    {
        public static GUISkin skin;

        public static void Box(Rect position, GUIContent content)
        {
            Console.WriteLine("Box   " + position + " " + content.text + (content.image != null ? "[icon]" : ""));
        }

        public static void Label(Rect position, string text)
        {
            Console.WriteLine("Label " + position + " " + text);
        }

        public static void Label(Rect position, string text, string style)
        {
            Console.WriteLine("Label " + position + " " + text + "  <" + style + ">");
        }
    }
}
