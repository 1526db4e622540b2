// Stand-in for UnityEngine.Object: names, destroyed objects that compare equal to null, cloning
// of whole hierarchies, deferred destruction and the scene searches.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool Destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.Destroyed;
        }

        /// <summary>
        /// Only the name is returned in this stub, while Unity's Object.ToString also appends the
        /// type in parentheses, such as "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        #region Instantiate

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, position, rotation);
        }

        private static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                throw new ArgumentException("Instantiate needs a GameObject or a Component: " + original);
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneHierarchy(source, parent, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component sourceComponent && !(pair.Key is Transform))
                {
                    CopyFields(sourceComponent, (Component)pair.Value, map);
                }
            }
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            if (SceneRunner.Loaded && clone.activeInHierarchy)
            {
                SceneRunner.AwakeHierarchy(clone);
            }
            return (T)map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = source.transform is RectTransform
                ? new GameObject(source.name, typeof(RectTransform))
                : new GameObject(source.name);
            clone.tag = source.tag;
            clone.ActiveSelfField = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component component in source.Components.Where(c => !(c is Transform)).ToList())
            {
                Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.Attach(copy);
                map[component] = copy;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneHierarchy(source.transform.GetChild(i).gameObject, clone.transform, map);
            }
            return clone;
        }

        private static void CopyFields(Component source, Component clone, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied here, private and non-serialized ones
                    // included, while Unity's Instantiate copies only serialized fields. A
                    // reference that is not a cloned object is copied as it is, so a list or plain
                    // object ends up shared by source and clone, while Unity gives the clone its
                    // own copy of serialized data.
                    object value = field.GetValue(source);
                    if (value is Object reference && map.TryGetValue(reference, out Object mapped))
                    {
                        value = mapped;
                    }
                    field.SetValue(clone, value);
                }
            }
        }

        #endregion

        public static void Destroy(Object obj)
        {
            SceneRunner.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // One scene only: nothing is unloaded, so there is nothing to keep.
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in SceneRunner.SceneObjects)
            {
                if (gameObject.Destroyed || !gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (gameObject is T self)
                {
                    found.Add(self);
                }
                found.AddRange(gameObject.Components.OfType<T>().Where(c => !((Object)c).Destroyed));
            }
            return found.ToArray();
        }
    }
}
