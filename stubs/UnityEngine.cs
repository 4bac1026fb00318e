// Stand-in for UnityEngine, the Unity engine (a host, not rebuilt): the objects, components and
// transforms that the game's scripts use, Instantiate and Destroy, and the frame loop that calls
// Awake, Start, Update and the coroutines. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (Gone(a) && Gone(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool Gone(Object o)
        {
            return o is null || o.destroyed;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(null, copies);
            copy.name = original.name + "(Clone)";
            foreach (Object part in copies.Values)
            {
                if (part is MonoBehaviour behaviour)
                {
                    behaviour.Remap(copies);
                }
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at once here, while Unity destroys the object only after the current
        /// frame's Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                Engine.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        /// <summary>
        /// Only sets a flag here. The cast fails for a Component, which Unity accepts, and Unity's
        /// rule that only root objects are kept is not checked.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Awake waits for the next frame here, whereas Unity calls Awake on a component added to
        /// an active object before AddComponent returns.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Matches whole names only; Unity also treats a name containing "/" as a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>
        /// Unlike Unity, the value is converted to the receiver's parameter type, so a string "3"
        /// can reach an int parameter. A missing receiver is only logged, where Unity reports an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, Engine.Any);
                if (method != null)
                {
                    received = true;
                    ParameterInfo[] parameters = method.GetParameters();
                    Engine.Invoke(component, method, parameters.Length == 0 ? null : new[] { Engine.Convert(value, parameters[0].ParameterType) });
                }
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components)
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    // Copies wait for the next frame's Awaken here, whereas Unity calls Awake on
                    // an active copy before Instantiate returns.
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        internal void Remap(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Engine.Any | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is Object part && copies.TryGetValue(part, out Object copy))
                    {
                        field.SetValue(this, copy);
                    }
                    else if (value is Object[] parts)
                    {
                        Object[] remapped = (Object[])parts.Clone();
                        for (int i = 0; i < parts.Length; i++)
                        {
                            if (parts[i] is Object item && copies.TryGetValue(item, out copy))
                            {
                                remapped[i] = copy;
                            }
                        }
                        field.SetValue(this, remapped);
                    }
                }
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Adds local positions only, ignoring parent rotation and scale, which Unity applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 scale = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            position = world;
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.Find(child => child.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }
    }

    //-----------------------------------------
    // The host's side: the scene, the assets and the frame loop
    //-----------------------------------------
    public static class Engine
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static Action buildScene;
        internal static bool sceneToLoad;
        public static int frameCount;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float time;
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Remove(go);
            }
            assets.Clear();
            routines.Clear();
            Input.pressed.Clear();
            frameCount = 0;
            sceneToLoad = false;
        }

        public static void Load(Action build)
        {
            buildScene = build;
            build();
        }

        public static GameObject Prefab(GameObject asset, string path = null)
        {
            Unlist(asset);
            if (path != null)
            {
                assets[path] = asset;
            }
            return asset;
        }

        public static void Press(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        public static void Frame()
        {
            frameCount++;
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();
            Awaken();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Live(behaviour) && behaviour.awoken && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Live(behaviour) && behaviour.started)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!Live(routine.owner))
                {
                    routines.Remove(routine);
                }
                else if (frameCount >= routine.frame && Time.time >= routine.time)
                {
                    Step(routine);
                }
            }
            if (sceneToLoad)
            {
                sceneToLoad = false;
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null && !go.kept)
                    {
                        Object.Destroy(go);
                    }
                }
                buildScene();
                Awaken();
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
            {
                behaviours.AddRange(go.components.OfType<MonoBehaviour>());
            }
            return behaviours;
        }

        private static void Awaken()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour) && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.frame = frameCount + 1;
            routine.time = wait == null ? 0 : Time.time + wait.seconds;
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, Any, null, Type.EmptyTypes, null);
            if (found != null)
            {
                Invoke(behaviour, found, null);
            }
        }

        internal static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value.ToString());
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        internal static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        private static void Unlist(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Unlist(child.gameObject);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            // The index is ignored, and the stored build runs again at the end of the current
            // frame, whereas Unity loads the scene with that build index.
            Engine.sceneToLoad = true;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Empty here, unlike Unity's interface, which declares members such as id and
    /// percentCompleted.
    /// </summary>
    public interface IAchievement
    {
    }
}
