// Stand-in for the Unity engine: GameObject, Component, Behaviour and MonoBehaviour.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public string tag = "Untagged";

        internal bool activeSelfValue = true;
        internal bool activeShown;          // activeInHierarchy as the messages last saw it
        internal bool inScene = true;       // for a root: part of the scene, not a prefab
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public GameObject() : this("New Game Object")
        {
        }

        // Of the component types, only RectTransform is taken: it replaces the Transform.
        public GameObject(string name, params System.Type[] components) : this(System.Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform(), name)
        {
            Engine.addRoot(this);
        }

        internal GameObject(Transform transform, string name)
        {
            this.name = name;
            this.transform = transform;
            transform.gameObject = this;
            components.Add(transform);
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transform.parentValue is null ? inScene : transform.parentValue.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            Engine.refresh(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed)
                    return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)System.Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (activeShown)
                Engine.wake(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                    Engine.send(component, methodName, value);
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

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Calls the method of that name (private ones too) after the delay, enabled or not, unless destroyed.
        public void Invoke(string methodName, float time)
        {
            Engine.invoke(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Engine.cancelInvoke(this);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.isInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
