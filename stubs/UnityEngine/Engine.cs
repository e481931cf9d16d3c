// Stand-in for the Unity engine, written for this project: the scene, the frame loop and Unity's message order,
// Instantiate and Destroy. Its public members are the few entries the host (example/) drives it with.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float c_fFrameTime = 1f / 60f;

        private static List<GameObject> s_lstScene = new List<GameObject>();
        private static HashSet<long> s_setTouching = new HashSet<long>();
        private static Dictionary<string, MethodInfo> s_dicMessages = new Dictionary<string, MethodInfo>();

        #region HOST ENTRIES
        //>A new, empty level: frame 0, no objects, no input, a screen of the given size and a seeded Random.
        public static void Reset(int a_iScreenWidth, int a_iScreenHeight, int a_iSeed)
        {
            s_lstScene.Clear();
            s_setTouching.Clear();
            Input.s_dicAxes.Clear();
            Input.s_setHeld.Clear();
            Input.s_setHeldBefore.Clear();
            GUI.s_lstDrawn.Clear();
            Time.frameCount = 0;
            Time.timeSinceLevelLoad = 0f;
            Screen.width = a_iScreenWidth;
            Screen.height = a_iScreenHeight;
            Random.s_Generator = new System.Random(a_iSeed);
        }

        //>Puts an object built by the host, with its children, into the scene (Awake runs).
        public static void Add(GameObject a_Root)
        {
            foreach (GameObject l_GO in Hierarchy(a_Root)) l_GO.m_bBuiltByHost = true;
            Enter(a_Root);
        }

        //>The inputs held from now on: axes by name and value, buttons and keys by name.
        public static void SetInput(IDictionary<string, float> a_dicAxes, IEnumerable<string> a_lstHeld)
        {
            Input.s_dicAxes = new Dictionary<string, float>(a_dicAxes);
            Input.s_setHeld = new HashSet<string>(a_lstHeld);
        }

        //>The roots in the scene that the game spawned (not placed by the host).
        public static IEnumerable<GameObject> Spawned
        {
            get { return s_lstScene.Where(l_GO => l_GO.transform.parent == null && !l_GO.m_bBuiltByHost && !l_GO.m_bDestroyed).ToList(); }
        }

        //>What the GUI drew in the last frame.
        public static IReadOnlyList<GUIDrawn> Drawn { get { return GUI.s_lstDrawn; } }

        //>One frame, in Unity's order.
        public static void Frame()
        {
            Time.frameCount++;
            StartPending();
            // This stub runs exactly one FixedUpdate and one physics step per frame, whereas Unity
            // runs as many fixed steps as the elapsed time needs, possibly none or several.
            Broadcast("FixedUpdate");
            Physics2D.Step(Colliders(~0).ToList(), Live<Rigidbody2D>().ToList(), s_setTouching);
            StartPending();
            Broadcast("Update");
            GUI.s_lstDrawn.Clear();
            // Here OnGUI runs once per enabled behaviour per frame. Unity calls it for each GUI
            // event, at least layout and repaint, so it runs several times a frame there.
            foreach (MonoBehaviour l_Behaviour in Behaviours())
            {
                GUI.color = Color.white;
                Call(l_Behaviour, "OnGUI", null);
            }
            foreach (GameObject l_GO in s_lstScene.Where(l_GO => l_GO.m_bPendingDestroy).ToList()) Leave(l_GO);
            // Time advances by a fixed 1/60 s each frame, unlike Unity, where it follows real
            // elapsed time.
            Time.timeSinceLevelLoad += c_fFrameTime;
            Input.s_setHeldBefore = new HashSet<string>(Input.s_setHeld);
        }
        #endregion

        #region ENGINE INTERNALS
        internal static void Awake(Component a_Component)
        {
            MonoBehaviour l_Behaviour = a_Component as MonoBehaviour;
            if (l_Behaviour != null && !l_Behaviour.m_bAwoken)
            {
                l_Behaviour.m_bAwoken = true;
                Call(l_Behaviour, "Awake", null);
            }
        }

        internal static IEnumerable<Collider2D> Colliders(int a_iLayerMask)
        {
            return Live<Collider2D>().Where(l_C => l_C.enabled && (a_iLayerMask & (1 << l_C.gameObject.layer)) != 0).ToList();
        }

        //>Calls the message on every MonoBehaviour of the object.
        internal static void SendMessage(GameObject a_GO, string a_sMessage, object a_Argument)
        {
            // Nothing is reported when no script has the method, whereas Unity's SendMessage by
            // default logs an error for a missing receiver.
            if (a_GO.m_bDestroyed) return;
            foreach (MonoBehaviour l_Behaviour in a_GO.m_lstComponents.OfType<MonoBehaviour>().ToList())
            {
                Call(l_Behaviour, a_sMessage, a_Argument);
            }
        }

        //>Clones the object with its children and components; references into the original hierarchy point to the clones.
        internal static Object Instantiate(Object a_Original, Vector3 a_Position, Quaternion a_Rotation)
        {
            GameObject l_Source = a_Original as GameObject ?? ((Component)a_Original).gameObject;
            Dictionary<Object, Object> l_dicMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject l_Root = CloneTree(l_Source, null, l_dicMap);
            foreach (Object l_Clone in l_dicMap.Values.ToList())
            {
                if (l_Clone is Component) Remap(l_Clone, l_dicMap);
            }
            l_Root.name = l_Source.name + "(Clone)";
            l_Root.transform.position = a_Position;
            l_Root.transform.rotation = a_Rotation;
            Enter(l_Root);
            return l_dicMap[a_Original];
        }

        internal static void Destroy(Object a_Object)
        {
            GameObject l_GO = a_Object as GameObject;
            if (l_GO != null)
            {
                foreach (GameObject l_Part in Hierarchy(l_GO)) l_Part.m_bPendingDestroy = true;
            }
            else if (a_Object != null)
            {
                // A component is marked destroyed at once here. Unity delays destroying any
                // object, components included, until after the current update loop.
                a_Object.m_bDestroyed = true;
            }
        }
        #endregion

        #region HELPERS
        private static IEnumerable<GameObject> Hierarchy(GameObject a_Root)
        {
            yield return a_Root;
            foreach (Transform l_Child in a_Root.transform.m_lstChildren.ToList())
            {
                foreach (GameObject l_GO in Hierarchy(l_Child.gameObject)) yield return l_GO;
            }
        }

        private static void Enter(GameObject a_Root)
        {
            List<GameObject> l_lstObjects = Hierarchy(a_Root).ToList();
            foreach (GameObject l_GO in l_lstObjects)
            {
                l_GO.m_bInScene = true;
                s_lstScene.Add(l_GO);
            }
            foreach (GameObject l_GO in l_lstObjects)
            {
                foreach (Component l_Component in l_GO.m_lstComponents.ToList()) Awake(l_Component);
            }
        }

        private static void Leave(GameObject a_GO)
        {
            s_lstScene.Remove(a_GO);
            a_GO.m_bInScene = false;
            a_GO.m_bDestroyed = true;
            foreach (Component l_Component in a_GO.m_lstComponents) l_Component.m_bDestroyed = true;
            if (a_GO.transform.parent != null && !a_GO.transform.parent.gameObject.m_bPendingDestroy)
            {
                a_GO.transform.parent = null;
            }
        }

        private static IEnumerable<T> Live<T>() where T : Component
        {
            return s_lstScene.Where(l_GO => !l_GO.m_bDestroyed).SelectMany(l_GO => l_GO.m_lstComponents.OfType<T>())
                             .Where(l_C => !l_C.m_bDestroyed);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Live<MonoBehaviour>().Where(l_B => l_B.enabled).ToList();
        }

        //>Start, once, for every enabled behaviour that has not started; those it spawns start too.
        private static void StartPending()
        {
            List<MonoBehaviour> l_lstPending;
            while ((l_lstPending = Behaviours().Where(l_B => !l_B.m_bStarted).ToList()).Count > 0)
            {
                foreach (MonoBehaviour l_Behaviour in l_lstPending)
                {
                    l_Behaviour.m_bStarted = true;
                    Call(l_Behaviour, "Start", null);
                }
            }
        }

        private static void Broadcast(string a_sMessage)
        {
            foreach (MonoBehaviour l_Behaviour in Behaviours().Where(l_B => l_B.m_bStarted).ToList())
            {
                Call(l_Behaviour, a_sMessage, null);
            }
        }

        //>The message is found by name on the most derived class that declares it, whatever its visibility.
        private static void Call(MonoBehaviour a_Behaviour, string a_sMessage, object a_Argument)
        {
            Type l_Type = a_Behaviour.GetType();
            string l_sKey = l_Type.FullName + "." + a_sMessage;
            MethodInfo l_Method;
            if (!s_dicMessages.TryGetValue(l_sKey, out l_Method))
            {
                for (Type l_T = l_Type; l_T != null && l_Method == null; l_T = l_T.BaseType)
                {
                    l_Method = l_T.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                                  .FirstOrDefault(l_M => l_M.Name == a_sMessage);
                }
                s_dicMessages[l_sKey] = l_Method;
            }
            if (l_Method == null) return;
            try
            {
                l_Method.Invoke(a_Behaviour, l_Method.GetParameters().Length == 0 ? null : new object[] { a_Argument });
            }
            catch (TargetInvocationException l_Exception)
            {
                //>As in Unity: the exception is logged and the frame goes on.
                Console.WriteLine(l_Exception.InnerException);
            }
        }

        private static GameObject CloneTree(GameObject a_Source, Transform a_Parent, Dictionary<Object, Object> a_dicMap)
        {
            GameObject l_GO = (GameObject)a_Source.ShallowCopy();
            l_GO.m_lstComponents = new List<Component>();
            l_GO.m_bInScene = false;
            l_GO.m_bBuiltByHost = false;
            a_dicMap[a_Source] = l_GO;
            foreach (Component l_Component in a_Source.m_lstComponents)
            {
                Component l_Clone = (Component)l_Component.ShallowCopy();
                l_Clone.m_GameObject = l_GO;
                MonoBehaviour l_Behaviour = l_Clone as MonoBehaviour;
                if (l_Behaviour != null) l_Behaviour.m_bAwoken = l_Behaviour.m_bStarted = false;
                l_GO.m_lstComponents.Add(l_Clone);
                a_dicMap[l_Component] = l_Clone;
            }
            l_GO.transform.m_Parent = null;
            l_GO.transform.m_lstChildren = new List<Transform>();
            l_GO.transform.parent = a_Parent;
            foreach (Transform l_Child in a_Source.transform.m_lstChildren)
            {
                CloneTree(l_Child.gameObject, l_GO.transform, a_dicMap);
            }
            return l_GO;
        }

        //>Fields that point into the original hierarchy now point to the matching clone.
        private static void Remap(Object a_Clone, Dictionary<Object, Object> a_dicMap)
        {
            for (Type l_T = a_Clone.GetType(); l_T != typeof(Component); l_T = l_T.BaseType)
            {
                foreach (FieldInfo l_Field in l_T.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object l_Value = l_Field.GetValue(a_Clone) as Object;
                    Object l_Mapped;
                    if (!ReferenceEquals(l_Value, null) && a_dicMap.TryGetValue(l_Value, out l_Mapped))
                    {
                        l_Field.SetValue(a_Clone, l_Mapped);
                    }
                }
            }
        }
        #endregion
    }
}
