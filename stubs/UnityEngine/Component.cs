// Plain stand-in for the Unity engine's Component and Behaviour, written for this project.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go == null ? null : go.transform; } }

        /// <summary>The GameObject's name.</summary>
        public override string name
        {
            get { return go == null ? base.name : go.name; }
            set { if (go == null) base.name = value; else go.name = value; }
        }

        /// <summary>The GameObject's tag.</summary>
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>A disabled MonoBehaviour gets no Update/LateUpdate/FixedUpdate; its coroutines go on.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
            }
        }
    }
}
