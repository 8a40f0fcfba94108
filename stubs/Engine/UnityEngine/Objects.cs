// Stand-in for Unity's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): only the members that the scripts, the other stand-ins and the host call.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }

        /// <summary>Clones the object with its children: fresh components, public fields copied and
        /// references into the cloned tree (also inside lists) pointed at the clones.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            // Only a GameObject can be cloned here, and the cast throws for anything else. Unity
            // also accepts a component and returns the component's copy.
            GameObject clone = ((GameObject)original).CloneTree(map);
            foreach (var pair in map.Where(p => p.Key is Component))
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
            clone.name = original.name + "(Clone)";
            clone.transform.localPosition = position;
            if (Player.running) Player.Wake(clone);
            return clone;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value is Object && map.TryGetValue(value, out object mapped) ? mapped : value;
        }

        public static void Destroy(Object obj)
        {
            // Removal is immediate here, whereas Unity destroys objects at the end of the current
            // frame. Destroying a component does nothing here, whereas Unity removes it.
            if (obj is GameObject gameObject) gameObject.Remove();
            else if (obj is Texture texture) texture.pixels = null;
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Player.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Player.objects.Add(this);
        }

        /// <summary>
        /// Only a whole-name match works here, whereas Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && Player.running) Player.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (Player.running) Player.Wake(this);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, public or private, on every behaviour.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Player.Method(behaviour, methodName);
                if (method == null) continue;
                received = true;
                Player.Call(behaviour, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = clone;
            map[transform] = clone.transform;
            foreach (Component component in components.Skip(1))
                map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(map).transform.parent = clone.transform;
            return clone;
        }

        internal void Remove()
        {
            activeSelf = false;
            transform.parent = null;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
            Player.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    /// <summary>Position and scale only (no rotation); position is in world space.</summary>
    public sealed class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 lossyScale => m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition);
            set => localPosition = m_parent == null ? value : Vector3.Divide(value - m_parent.position, m_parent.lossyScale);
        }

        /// <summary>Setting the parent keeps the world position and scale.</summary>
        public Transform parent
        {
            get => m_parent;
            set
            {
                Vector3 worldPosition = position, worldScale = lossyScale;
                m_parent?.children.Remove(this);
                m_parent = value;
                m_parent?.children.Add(this);
                localScale = m_parent == null ? worldScale : Vector3.Divide(worldScale, m_parent.lossyScale);
                position = worldPosition;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool woke, started;

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Player.Call(this, Player.Method(this, methodName), null));
        /// <summary>
        /// This returns nothing, unlike Unity, which returns a Coroutine that StopCoroutine can
        /// take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Player.StartCoroutine(routine);
        public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Time.time + time));
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class WaitForEndOfFrame { }
}
