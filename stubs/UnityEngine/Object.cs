// Stand-in for the Unity engine, not part of the game: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool m_Destroyed;

        internal virtual bool Dead => m_Destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied; any other Object throws InvalidCastException, while
            // Unity also clones components and assets.
            var clone = Clone((GameObject)original);
            clone.name += "(Clone)";
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            obj.m_Destroyed |= t <= 0;
            Engine.s_Destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).m_Kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.s_Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components).OfType<T>().ToArray();
        }

        // Copies the object, its children and its components with their fields into the scene.
        static GameObject Clone(GameObject original)
        {
            var clone = new GameObject(original.name) { tag = original.tag, m_Active = original.m_Active };
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (var c in original.m_Components)
            {
                // MemberwiseClone is shallow: a field pointing at another part of the original
                // still points there in the copy, whereas Unity redirects such references into the
                // clone.
                var copy = (Component)c.MemberwiseClone();
                copy.m_GameObject = clone;
                clone.m_Components.Add(copy);
            }
            foreach (Transform child in original.transform)
            {
                Clone(child.gameObject).transform.parent = clone.transform;
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { m_GameObject = this };
            Engine.s_Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        public void SetActive(bool value) => m_Active = value;

        /// <summary>
        /// The Transform isn't in the component list, so GetComponent&lt;Transform&gt; gives null
        /// here where Unity returns it.
        /// </summary>
        public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => m_Components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { m_GameObject = this };
            m_Components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.s_Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public string tag => m_GameObject.tag;

        internal override bool Dead => m_Destroyed || m_GameObject.m_Destroyed;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_WasLive;
        internal bool m_Started;

        internal bool Live => enabled && gameObject.activeInHierarchy && this != null;

        // Runs the routine to its first yield now, then once a frame after Update.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.s_Coroutines.Add((this, routine));
            }
        }

        public void StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    public class SerializeField : Attribute
    {
    }
}
