// Stand-in for the Unity engine's objects: game objects, their components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool _destroyed;

        // A destroyed object reads as null, as in Unity.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = original.Clone(null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Awaken(clone);
            return clone;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.s_destroys.Add((obj, Time.s_time + t));
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool _active = true;
        internal readonly List<Component> _components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Engine.s_objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return _active; }
        }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _active = value;
            Engine.Awaken(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!_components.Any(required._type.IsInstanceOfType))
                {
                    AddComponent(required._type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            _components.Add(component);
            Engine.Send(component, "Reset");
            Engine.Awaken(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.s_objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.s_objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        // A copy with its children and its components' field values; Awake waits for the caller.
        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(parent == null ? name + "(Clone)" : name);
            clone.tag = tag;
            clone._active = _active;
            clone.transform.position = transform.position;
            clone.transform.rotation = transform.rotation;
            clone.transform.localScale = transform.localScale;
            clone.transform.parent = parent;
            foreach (Component component in _components)
            {
                clone._components.Add(component.CopyTo(clone));
            }
            foreach (Transform child in transform._children)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour._awoken = false;
                behaviour._started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public void Invoke(string methodName, float time)
        {
            Engine.s_invokes.Add((this, methodName, Time.s_time + time));
        }
    }

    // Holds the world position and rotation; moving a parent moves its children with it.
    public class Transform : Component
    {
        private Vector3 _position;
        private Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return _position; }
            set
            {
                Vector3 delta = value - _position;
                _position = value;
                foreach (Transform child in _children)
                {
                    child.position += delta;
                }
            }
        }

        public Vector3 localEulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (!ReferenceEquals(_parent, null))
                {
                    _parent._children.Remove(this);
                }
                _parent = value;
                if (!ReferenceEquals(value, null))
                {
                    value._children.Add(this);
                }
            }
        }

        // About the world's axis.
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public enum Space
    {
        World
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type _type;

        public RequireComponent(Type type)
        {
            _type = type;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class ExecuteInEditMode : Attribute
    {
    }
}
