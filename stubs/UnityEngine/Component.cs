// Stand-in for UnityEngine.Component and Behaviour: parts of a GameObject that reach its
// transform, tag and sibling components.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject GameObjectField;
        internal bool Awoken;
        internal bool Started;

        public GameObject gameObject => GameObjectField;

        public Transform transform => GameObjectField.transform;

        public override string name
        {
            get => GameObjectField.name;
            set => GameObjectField.name = value;
        }

        public bool CompareTag(string tag)
        {
            return GameObjectField.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return GameObjectField.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return GameObjectField.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }
}
