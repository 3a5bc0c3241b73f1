// Stand-in for the Unity engine (not Unity's code): objects, components and the hierarchy, with the
// engine's destroyed-equals-null rule and Instantiate's deep copy of a hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        internal bool isDestroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = (object)a == null || a.isDestroyed;
            bool bIsNull = (object)b == null || b.isDestroyed;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A component passed here fails the cast, while Unity's Destroy removes just that
            // component.
            Engine.QueueDestroy((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? ((Component)target).gameObject;
            // Marks the root, so a child keeps its whole hierarchy; Unity accepts only root
            // objects here.
            gameObject.transform.root.gameObject.isKeptOnLoad = true;
        }

        /// <summary>
        /// Clones the original's whole hierarchy under parent. References to objects inside that
        /// hierarchy, also inside arrays, point at their clones; other references are kept.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clones = new Dictionary<Object, Object>();
            var clone = CloneHierarchy(source, clones);

            foreach (var pair in clones)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, clones);
                }
            }

            // The clone keeps the original's world position. Unity's Instantiate with a parent
            // keeps the local position, relative to that parent.
            clone.transform.SetParent(parent);
            return (T)clones[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> clones)
        {
            var clone = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            clone.activeSelfValue = source.activeSelf;
            clones[source] = clone;
            clones[source.transform] = clone.transform;

            clone.transform.position = source.transform.position;
            clone.transform.rotation = source.transform.rotation;
            var sourceRect = source.transform as RectTransform;
            if (sourceRect != null)
            {
                var cloneRect = (RectTransform)clone.transform;
                cloneRect.sizeDelta = sourceRect.sizeDelta;
                cloneRect.anchoredPosition = sourceRect.anchoredPosition;
            }

            foreach (var component in source.components)
            {
                if (!(component is Transform))
                {
                    var componentClone = (Component)Activator.CreateInstance(component.GetType());
                    clone.Attach(componentClone);
                    clones[component] = componentClone;
                }
            }

            foreach (var child in source.transform.children)
            {
                CloneHierarchy(child.gameObject, clones).transform.SetParent(clone.transform);
            }

            return clone;
        }

        /// <summary>
        /// Scripts get their public and [SerializeField] fields copied, as the engine serializes
        /// them; the stand-in's own components get all of their state.
        /// </summary>
        private static void CopyFields(Component source, Component clone, Dictionary<Object, Object> clones)
        {
            var isStandIn = source.GetType().Assembly == typeof(Object).Assembly;
            var behaviour = clone as Behaviour;
            if (behaviour != null)
            {
                behaviour.enabled = ((Behaviour)source).enabled;
            }
            for (var type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (isStandIn || field.IsPublic || field.GetCustomAttribute<SerializeField>() != null)
                    {
                        field.SetValue(clone, CloneReference(field.GetValue(source), clones));
                    }
                }
            }
        }

        private static object CloneReference(object value, Dictionary<Object, Object> clones)
        {
            Object clone;
            if (value is Object && clones.TryGetValue((Object)value, out clone))
            {
                return clone;
            }

            var array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var arrayClone = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                {
                    arrayClone.SetValue(CloneReference(array.GetValue(i), clones), i);
                }
                return arrayClone;
            }

            // Arrays of plain values, lists and nested serializable class instances are shared
            // with the original here. Unity's serialization gives the clone its own copies.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        internal bool activeSelfValue = true;

        internal bool isKeptOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// A RectTransform among the types makes it a UI object, as in the engine.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            // Other listed types are not added here, unlike Unity, which adds each.
            var transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            this.transform = transform;
            Engine.Register(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }

            var wasActive = activeInHierarchy;
            activeSelfValue = value;
            Engine.OnActiveInHierarchyChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Engine.Register((MonoBehaviour)component);
            }
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the named method on every script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    Engine.Send(behaviour, methodName, value);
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
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool isAwake;

        internal bool isStarted;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.isStopped = true;
        }
    }

    /// <summary>
    /// Positions and rotations are plain world values.
    /// </summary>
    public class Transform : Component
    {
        private Transform parentTransform;

        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Children do not move with their parent here, unlike Unity.
        /// </summary>
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            var wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            Engine.OnActiveInHierarchyChanged(gameObject, wasActive);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition { get; set; }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }
}
