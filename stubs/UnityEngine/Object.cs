// Stand-in for the Unity engine's object model (UnityEngine.Object, ScriptableObject, GameObject,
// Component, MonoBehaviour, Transform, RectTransform, Camera, CanvasGroup, Sprite): hierarchy,
// active state, components, Awake and OnDestroy, and Instantiate cloning. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Clones the object's whole hierarchy under the parent; references between objects of the
        /// cloned hierarchy point at the clones.
        /// </summary>
        public static T Instantiate<T>(T p_original, Transform p_parent) where T : Object
        {
            var source = p_original as GameObject ?? ((Component)(object)p_original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = GameObject.CloneHierarchy(source, map);
            foreach (var copy in map.Values.OfType<Component>())
            {
                for (var type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object target && map.TryGetValue(target, out var mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                }
            }

            clone.transform.SetParent(p_parent);
            return (T)map[p_original];
        }

        /// <summary>
        /// Calls OnDestroy on every behaviour of the object's hierarchy and takes it out of the scene.
        /// </summary>
        public static void Destroy(Object p_object)
        {
            // Only a GameObject is accepted; a component passed in throws InvalidCastException,
            // unlike Unity, which destroys just that component.
            var gameObject = (GameObject)p_object;
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Component.SendMessage(behaviour, "OnDestroy");
            }

            // Takes effect at once and leaves the object usable, while Unity destroys it at the
            // end of the frame, after which it compares equal to null.
            gameObject.transform.SetParent(null);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public class Sprite : Object
    {
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new();
        private bool _activeSelf = true;

        public GameObject(string p_name)
        {
            name = p_name;
            // Every new object gets a RectTransform here, unlike Unity, where a plain GameObject
            // gets a Transform.
            AddComponent<RectTransform>();
        }

        public Transform transform => (Transform)_components[0];

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool p_value)
        {
            // Only the flag changes; unlike Unity, no OnEnable or OnDisable is called.
            _activeSelf = p_value;
        }

        /// <summary>
        /// Adds the component and calls its Awake.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            // Awake runs even on an inactive object, unlike Unity, which delays it until the
            // object is activated; OnEnable is never called.
            Component.SendMessage(component, "Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// The object's own components come first; objects inactive in the hierarchy are skipped
        /// unless asked for.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool p_includeInactive = false)
        {
            var result = new List<T>();
            Collect(result, p_includeInactive);
            return result.ToArray();
        }

        private void Collect<T>(List<T> p_result, bool p_includeInactive)
        {
            if (!p_includeInactive && !activeInHierarchy)
            {
                return;
            }

            p_result.AddRange(_components.OfType<T>());
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Collect(p_result, p_includeInactive);
            }
        }

        private void Attach(Component p_component)
        {
            p_component.gameObject = this;
            _components.Add(p_component);
        }

        internal static GameObject CloneHierarchy(GameObject p_source, Dictionary<Object, Object> p_map)
        {
            // The clone keeps the source's name, unlike Unity, which appends (Clone).
            var clone = new GameObject(p_source.name) { _activeSelf = p_source._activeSelf };
            var transform = (RectTransform)clone.transform;
            transform.position = p_source.transform.position;
            transform.sizeDelta = ((RectTransform)p_source.transform).sizeDelta;
            p_map[p_source] = clone;
            p_map[p_source.transform] = transform;

            var memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var component in p_source._components.Skip(1))
            {
                // Components are copied field by field and Awake is not called, unlike Unity,
                // which runs Awake on instantiated active objects.
                var copy = (Component)memberwiseClone.Invoke(component, null);
                clone.Attach(copy);
                p_map[component] = copy;
            }

            for (int i = 0; i < p_source.transform.childCount; i++)
            {
                CloneHierarchy(p_source.transform.GetChild(i).gameObject, p_map).transform.SetParent(transform);
            }

            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        /// <summary>
        /// Calls the component's message method (Awake, OnDestroy) when its class declares one.
        /// </summary>
        internal static void SendMessage(Component p_component, string p_message)
        {
            for (var type = p_component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                var method = type.GetMethod(p_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(p_component, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new();
        private Transform _parent;

        public Vector3 position { get; set; }

        public Transform parent => _parent;

        public int childCount => _children.Count;

        public Transform GetChild(int p_index)
        {
            return _children[p_index];
        }

        public void SetParent(Transform p_parent)
        {
            _parent?._children.Remove(this);
            _parent = p_parent;
            _parent?._children.Add(this);
        }

        public int GetSiblingIndex()
        {
            return _parent?._children.IndexOf(this) ?? 0;
        }

        public void SetAsFirstSibling()
        {
            _parent?._children.Remove(this);
            _parent?._children.Insert(0, this);
        }

        public void SetAsLastSibling()
        {
            _parent?._children.Remove(this);
            _parent?._children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    public class Camera : MonoBehaviour
    {
        /// <summary>
        /// The scene's camera: the last one added.
        /// </summary>
        public static Camera main { get; private set; }

        private void Awake()
        {
            main = this;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}
