// Plain stand-in for the Unity engine, not Unity itself: the objects, components and messages that the
// game's scripts call, behaving as Unity behaves for them. Nothing renders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Engine.suspend++;
            // Only a GameObject can be copied, since the cast throws for a component, and the
            // rotation argument is ignored. Unity clones components too and applies the rotation.
            GameObject go = Engine.Clone((GameObject)original, null);
            Engine.suspend--;
            go.transform.localPosition = position;
            Engine.Wake(go);
            return go;
        }

        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }

        internal Object Copy()
        {
            Object copy = (Object)MemberwiseClone();
            MonoBehaviour mb = copy as MonoBehaviour;
            if (mb != null)
            {
                mb.awoken = mb.started = false;
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool inScene = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            // A message that no script answers is dropped silently, unlike Unity's default
            // SendMessage, which logs an error.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(mb, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Find(name, false);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName, object value = null)
        {
            Engine.StartCoroutine(this, Engine.Call(this, methodName, value) as System.Collections.IEnumerator);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, next = Engine.now + time, rate = repeatRate });
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        internal List<Transform> children = new List<Transform>();
        Transform mParent;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                // Reparenting keeps the local values, so the object moves with its new parent,
                // unlike Unity's parent setter, which keeps the world position.
                if (mParent != null)
                {
                    mParent.children.Remove(this);
                }
                mParent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }
    }
}
