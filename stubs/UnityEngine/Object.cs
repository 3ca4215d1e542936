// Stand-in for Unity's engine (UnityEngine), which cannot be had here: objects, game objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.destroyed;
            bool bIsNull = b is null || b.destroyed;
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

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
            gameObject.keptOnLoad = true;
        }

        // Only prefabs are instantiated here: the copy is built afresh by the prefab's builder.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = ((GameObject)(Object)original).prefabBuilder();
            // The copy is made active whatever the prefab's state. Unity's copy keeps the
            // original's active flag.
            copy.SetActive(true);
            return (T)(Object)copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so asking for GameObject gives an empty array. Unity's
            // returns the active game objects.
            return Engine.components.Where(item => !item.destroyed && item.gameObject.activeInHierarchy).OfType<T>().ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly Func<GameObject> prefabBuilder;
        internal bool keptOnLoad;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        internal GameObject(string name, Func<GameObject> builder)
        {
            this.name = name;
            prefabBuilder = builder;
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
            {
                Engine.AwakeHierarchy(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            if (activeInHierarchy)
            {
                Engine.Awake(component);
            }
            return component;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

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
        /// <summary>
        /// This returns nothing, while Unity's StartCoroutine returns a Coroutine handle that
        /// StopCoroutine can take.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
