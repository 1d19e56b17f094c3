// Stands in for the Unity engine: its objects and the components that the scripts use. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // clones the object, or the object that holds the component, with all its components into the scene
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var clone = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            clone.components.Clear();
            foreach (var c in source.components)
            {
                // The copied Transform keeps the source's parent here; Unity's Instantiate without
                // a parent puts the clone at the root.
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            if (original is GameObject)
            {
                return (T)(Object)clone;
            }
            return (T)(Object)clone.components[source.components.IndexOf(original as Component)];
        }

        // the object leaves the scene at the end of the frame
        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        internal bool destroyed;

        // a new object is in the scene, as in Unity
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeSelf);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Transform parent;

        /// <summary>
        /// Parent rotation is ignored here, where Unity applies it, and scale, to the local
        /// position.
        /// </summary>
        public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    // a circle: objects whose circles overlap touch
    public class Collider2D : Component
    {
        public float radius;
    }

    // a clip of `length` frames that sends `endEvent` to its object's scripts when it has played
    public class Animation : Component
    {
        public int length;
        public string endEvent;
        internal int frame;
    }

    // 100 screen pixels a unit; screen point (0, 0) is the camera's position
    public class Camera : Component
    {
        public static Camera main => Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).First(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3(p.x / 100, p.y / 100, p.z);
        }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
