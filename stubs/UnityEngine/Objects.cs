// Stand-in for the Unity engine, written for this project: objects, components and the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_iNextID = 1;

        internal int m_iID = s_iNextID++;
        internal bool m_bPendingDestroy;
        internal bool m_bDestroyed; //>Left the scene: compares equal to null from then on.
        private string m_sName = "";

        public virtual string name { get { return m_sName; } set { m_sName = value; } }

        public int GetInstanceID() { return m_iID; }

        public static Object Instantiate(Object a_Original, Vector3 a_Position, Quaternion a_Rotation)
        {
            return Engine.Instantiate(a_Original, a_Position, a_Rotation);
        }

        //>Marks the object; it leaves the scene at the end of the frame.
        public static void Destroy(Object a_Object)
        {
            Engine.Destroy(a_Object);
        }

        //>A copy of every field; the engine points references into the copied hierarchy afterwards.
        internal Object ShallowCopy()
        {
            Object l_Copy = (Object)MemberwiseClone();
            l_Copy.m_iID = s_iNextID++;
            l_Copy.m_bPendingDestroy = false;
            return l_Copy;
        }

        private static bool IsNull(Object a_Object) { return ReferenceEquals(a_Object, null) || a_Object.m_bDestroyed; }

        public static implicit operator bool(Object a_Object) { return !IsNull(a_Object); }
        public static bool operator ==(Object a_A, Object a_B)
        {
            if (IsNull(a_A) || IsNull(a_B))
            {
                return IsNull(a_A) && IsNull(a_B);
            }
            return ReferenceEquals(a_A, a_B);
        }
        public static bool operator !=(Object a_A, Object a_B) { return !(a_A == a_B); }
        /// <summary>
        /// Compares references only, so a destroyed object is not Equals(null) here, unlike Unity,
        /// where Equals goes through the same null check as ==.
        /// </summary>
        public override bool Equals(object a_Other) { return ReferenceEquals(this, a_Other); }
        public override int GetHashCode() { return m_iID; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_lstComponents = new List<Component>();
        internal bool m_bInScene;
        internal bool m_bBuiltByHost; //>Placed by the host (scene), not spawned by the game.

        public string tag = "Untagged";
        public int layer;

        public GameObject(string a_sName)
        {
            name = a_sName;
            AddComponent<Transform>();
        }

        public Transform transform { get { return (Transform)m_lstComponents[0]; } }

        //>First component assignable to T.
        public T GetComponent<T>() where T : Component
        {
            foreach (Component l_Component in m_lstComponents)
            {
                if (l_Component is T && !l_Component.m_bDestroyed)
                {
                    return (T)l_Component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T l_Component = (T)System.Activator.CreateInstance(typeof(T), true);
            l_Component.m_GameObject = this;
            m_lstComponents.Add(l_Component);
            if (m_bInScene)
            {
                Engine.Awake(l_Component);
            }
            return l_Component;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }

        //>Unity 4 shortcuts.
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_bAwoken;
        internal bool m_bStarted;
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_lstChildren = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                // Keeps localPosition, so the world position jumps to follow the new parent,
                // unlike Unity, where setting parent keeps the world position and changes the
                // local one.
                if (m_Parent != null) m_Parent.m_lstChildren.Remove(this);
                m_Parent = value;
                if (value != null) value.m_lstChildren.Add(this);
            }
        }

        internal Vector3 lossyScale
        {
            get { return m_Parent == null ? localScale : Scale(m_Parent.lossyScale, localScale); }
        }

        //>World position: follows the parent's position and scale.
        public Vector3 position
        {
            // The parent's rotation is not applied, and rotation is never combined with the
            // parent's, unlike Unity, where a child's world position and rotation turn with its
            // parent.
            get { return m_Parent == null ? localPosition : m_Parent.position + Scale(m_Parent.lossyScale, localPosition); }
            set
            {
                if (m_Parent == null)
                {
                    localPosition = value;
                }
                else
                {
                    Vector3 l_Scale = m_Parent.lossyScale;
                    Vector3 l_Offset = value - m_Parent.position;
                    localPosition = new Vector3(l_Offset.x / l_Scale.x, l_Offset.y / l_Scale.y, l_Offset.z / l_Scale.z);
                }
            }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void RotateAround(Vector3 a_Point, Vector3 a_Axis, float a_fAngle)
        {
            Quaternion l_Turn = Quaternion.AngleAxis(a_fAngle, a_Axis);
            position = a_Point + l_Turn * (position - a_Point);
            rotation = l_Turn * rotation;
        }

        private static Vector3 Scale(Vector3 a_A, Vector3 a_B) { return new Vector3(a_A.x * a_B.x, a_A.y * a_B.y, a_A.z * a_B.z); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    //>State only: the values the scripts set.
    public class Animator : Behaviour
    {
        internal Dictionary<string, object> m_dicValues = new Dictionary<string, object>();

        public void SetBool(string a_sName, bool a_bValue) { m_dicValues[a_sName] = a_bValue; }
        public void SetFloat(string a_sName, float a_fValue) { m_dicValues[a_sName] = a_fValue; }
        public void SetTrigger(string a_sName) { m_dicValues[a_sName] = true; }
    }

    //>State only: no sound is made.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false once the clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public bool isReadyToPlay { get { return true; } }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Font : Object { }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        //>Orthographic: (0,0) bottom left, (1,1) top right of the screen.
        public Vector3 WorldToViewportPoint(Vector3 a_Position)
        {
            Vector3 l_Offset = a_Position - transform.position;
            float l_fAspect = (float)Screen.width / Screen.height;
            return new Vector3(l_Offset.x / (2f * orthographicSize * l_fAspect) + 0.5f,
                               l_Offset.y / (2f * orthographicSize) + 0.5f, l_Offset.z);
        }
    }

    public static class Resources
    {
        //>No resources ship with the scripts: a missing resource is null, as in Unity.
        public static Object Load(string a_sPath) { return null; }
    }

    public static class Debug
    {
        public static void Log(object a_Message) { System.Console.WriteLine(a_Message); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 600;
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
        /// <summary>
        /// The same fixed step every frame, unlike Unity, where it is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.c_fFrameTime; } }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    //>Fed by the host, by name, once a frame.
    public static class Input
    {
        internal static Dictionary<string, float> s_dicAxes = new Dictionary<string, float>();
        internal static HashSet<string> s_setHeld = new HashSet<string>();
        internal static HashSet<string> s_setHeldBefore = new HashSet<string>();

        public static float GetAxisRaw(string a_sName)
        {
            float l_fValue;
            return s_dicAxes.TryGetValue(a_sName, out l_fValue) ? l_fValue : 0f;
        }

        public static bool GetButton(string a_sName) { return s_setHeld.Contains(a_sName); }
        public static bool GetButtonDown(string a_sName) { return s_setHeld.Contains(a_sName) && !s_setHeldBefore.Contains(a_sName); }
        /// <summary>
        /// Looks the key's name up among the host's button names, unlike Unity, where keys and
        /// virtual buttons are read separately.
        /// </summary>
        public static bool GetKeyDown(KeyCode a_Key) { return GetButtonDown(a_Key.ToString()); }
    }
}
