// A stand-in for the Unity engine, which is not on these machines: objects, components and
// their hierarchy, with only the members that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's objects
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object exists)
        {
            return exists is not null && !exists.destroyed;
        }

        /// <summary>
        /// Destroys the object: it tests as false from then on
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
        }

        /// <summary>
        /// Clones the whole hierarchy of the original under the parent, and awakens the clone
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace = false)
        {
            return Engine.Clone(original, parent);
        }
    }

    /// <summary>
    /// An object of a scene, or of the assets when made before the first scene loads
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal readonly Engine.SceneData scene;
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = new Transform();
            this.transform.gameObject = this;
            this.components.Add(this.transform);
            this.scene = Engine.Scene;
            this.scene?.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Engine.Scene?.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Scene?.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray() ?? new GameObject[0];
        }

        public void SetActive(bool value)
        {
            var wasActive = this.activeInHierarchy;
            this.active = value;
            if (value)
            {
                Engine.Activate(this);
            }
            else if (wasActive)
            {
                Engine.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            this.components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Wake(behaviour);
            }

            return component;
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return this.GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.components.OfType<T>()
                .Concat(this.transform.children.Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.gameObject.GetComponentsInChildren<T>()))
                .ToArray();
        }
    }

    /// <summary>
    /// A part of a game object
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return this.gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return this.gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = this.transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }

            return default;
        }

        /// <summary>
        /// Calls the method on every script of this object and of each parent
        /// </summary>
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            for (var t = this.transform; t != null; t = t.parent)
            {
                foreach (var behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Call(behaviour, methodName, value);
                }
            }
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled
    /// </summary>
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => this.isEnabled;
            set
            {
                this.isEnabled = value;
                if (this is MonoBehaviour behaviour)
                {
                    Engine.EnabledChanged(behaviour);
                }
            }
        }

        public bool isActiveAndEnabled => this.isEnabled && this.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// A script, whose life cycle methods the engine finds by name
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;
        internal bool onEnableCalled;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Position in the hierarchy: the parent's position plus the local one
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get => this.parentTransform;
            set
            {
                this.parentTransform?.children.Remove(this);
                this.parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => this.parent == null ? this.localPosition : this.parent.position + this.localPosition;
            set => this.localPosition = this.parent == null ? value : value - this.parent.position;
        }
    }

    /// <summary>
    /// A data asset
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }

        public int order { get; set; }
    }
}
