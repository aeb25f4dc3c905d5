// Stand-in for the Unity engine's GameObject: components in the order added, the hierarchy
// lookups, activation and the scene-wide finds. Not the engine; see README.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.objects.Add(this);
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

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            // Switching off sends nothing here, while Unity calls OnDisable on the scripts that
            // were active and enabled.
            if (value)
            {
                foreach (MonoBehaviour script in GetComponentsInChildren<MonoBehaviour>())
                {
                    if (script.isActiveAndEnabled)
                    {
                        EngineHost.Send(script, "OnEnable");
                    }
                }
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            // Only OnEnable runs here, while Unity's AddComponent also calls Awake on a new script
            // at once.
            if (script != null && script.isActiveAndEnabled)
            {
                EngineHost.Send(script, "OnEnable");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        // This object first, then its children depth first; objects switched off, themselves or
        // through a parent, are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(each => each.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in transform.children)
            {
                foreach (GameObject each in child.gameObject.Tree(includeInactive))
                {
                    yield return each;
                }
            }
        }

        // Calls the method, private too, on each script of this object; an IEnumerator method
        // runs as a coroutine.
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                EngineHost.Send(script, methodName, args);
            }
        }

        public static GameObject Find(string name)
        {
            // Only the name is matched here, while Unity reads a name containing '/' as a path
            // through the hierarchy.
            return EngineHost.objects.FirstOrDefault(each => each.name == name && each.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, while Unity throws for a tag that is not
            // defined.
            return EngineHost.objects.Where(each => each.tag == tag && each.activeInHierarchy).ToArray();
        }
    }
}
