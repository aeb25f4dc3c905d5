// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, Behaviour,
// MonoBehaviour): only the members the game's scripts call. Not the engine; see README.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // The scripts test objects with "if (x)" and "&&": an object counts as true when it is set.
        public static implicit operator bool(Object value)
        {
            return !ReferenceEquals(value, null);
        }

        // Gives "name (UnityEngine.SphereCollider)": the scripts look for the type name in it.
        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object value)
        {
            GameObject gameObject = value as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.parent = null;
                foreach (GameObject each in gameObject.Tree(true))
                {
                    EngineHost.objects.Remove(each);
                }
            }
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

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        // Switching a script on while its object is active runs its OnEnable.
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (value && this is MonoBehaviour && isActiveAndEnabled)
                {
                    EngineHost.Send((MonoBehaviour)this, "OnEnable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            EngineHost.StartCoroutine(this, routine);
        }
    }
}
