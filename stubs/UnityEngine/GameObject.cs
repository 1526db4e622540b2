// Stand-in for UnityEngine.GameObject: a named, tagged, activatable bag of components with a
// Transform; new objects join the scene unless SceneRunner.MakePrefab takes them out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelfField = true;
        internal bool InScene;
        private Transform _transform;

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(_transform);
            SceneRunner.Register(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform => _transform;

        public string tag { get; set; } = "Untagged";

        public bool activeSelf => ActiveSelfField;

        public bool activeInHierarchy => ActiveSelfField && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Any string is compared as it is in this stub, while Unity reports an error when asked
        /// about a tag that is not defined in the project.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (ActiveSelfField == value)
            {
                return;
            }
            ActiveSelfField = value;
            if (!InScene || !SceneRunner.Loaded)
            {
                return;
            }
            if (activeInHierarchy)
            {
                SceneRunner.AwakeHierarchy(this);
            }
            else
            {
                SceneRunner.StopCoroutinesUnder(this);
            }
        }

        internal void Attach(Component component)
        {
            component.GameObjectField = this;
            Components.Add(component);
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault(c => !((Object)(object)c).Destroyed);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(_transform is RectTransform))
            {
                RectTransform rectTransform = new RectTransform();
                _transform.MoveTo(rectTransform);
                Components[Components.IndexOf(_transform)] = rectTransform;
                rectTransform.GameObjectField = this;
                _transform = rectTransform;
                return rectTransform;
            }
            // Unlike Unity, this stub does not refuse a second DisallowMultipleComponent script
            // and does not add the types named by RequireComponent, since that attribute drops its
            // argument. CreateInstance with true also runs a non-public parameterless constructor.
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (InScene && SceneRunner.Loaded && activeInHierarchy)
            {
                SceneRunner.Awake(component);
            }
            return component;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(gameObject.Components.OfType<T>().Where(c => !((Object)(object)c).Destroyed));
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Collect(gameObject.transform.GetChild(i).gameObject, found, includeInactive);
            }
        }
    }
}
