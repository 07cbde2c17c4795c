// A plain stand-in for the Unity engine, not Unity itself: objects, components and transforms,
// with only the members that the game's scripts and its host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a GameObject with its components and children, or a component's GameObject,
        /// returning the copy's component. References between the copied parts point into the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            var gameObject = original as GameObject ?? ((Component)(Object)original).gameObject;
            Copy(gameObject, null, copies);
            foreach (var copy in copies.Values.OfType<Component>())
            {
                for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out var inCopy))
                        {
                            field.SetValue(copy, inCopy);
                        }
                    }
                }
            }
            return (T)copies[original];
        }

        static void Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                // MemberwiseClone leaves arrays, lists and other reference fields shared between
                // the original and the copy, unless a field points straight at a copied part.
                // Unity instead gives the copy its own serialized arrays.
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour script)
                {
                    script.started = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here. A component passed in fails this cast and
            // throws, where Unity would remove just that component.
            Host.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf => active;

        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value != active && Host.playing)
            {
                Console.WriteLine(name + (value ? " on" : " off"));
            }
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // This stub also searches inactive objects. Unity's GetComponentInChildren, without
            // its includeInactive argument, skips them.
            var found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Made with the parameterless constructor where there is one, so that field initialisers run.
        /// A Transform added here replaces the object's own, as a RectTransform does in Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            var component = typeof(T).GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance<T>() : (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            component.gameObject = this;
            if (component is Behaviour behaviour)
            {
                behaviour.enabled = true;
            }
            if (component is Transform newTransform)
            {
                components.Remove(transform);
                transform = newTransform;
            }
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only. Unity also reads a name containing slashes as a path
            // through the hierarchy.
            return Host.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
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
        internal bool started;
    }

    public class ScriptableObject : Object
    {
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>The position in the world; the children move with it.</summary>
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                var delta = value - worldPosition;
                worldPosition = value;
                foreach (var child in children)
                {
                    child.position += delta;
                }
            }
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string name)
        {
            return children.Find(c => c.gameObject.name == name);
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            var world = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(translation.x, translation.y, translation.z), rotation);
            position += new Vector3(world.X, world.Y, world.Z);
        }

        /// <summary>Turns by Euler angles in degrees about the object's own axes, z first, then x, then y.</summary>
        public void Rotate(Vector3 eulers)
        {
            const float toRadians = MathF.PI / 180;
            // Only this transform's rotation changes. Unlike in Unity, its children keep their own
            // rotation and position.
            rotation *= System.Numerics.Quaternion.CreateFromYawPitchRoll(eulers.y * toRadians, eulers.x * toRadians, eulers.z * toRadians);
        }
    }

    public class RectTransform : Transform
    {
    }
}
