// Stand-in of Unity 4's Component and Behaviour: the owning GameObject, GetComponent lookups,
// the Unity 4 typed shortcuts (audio, animation, camera, ...) and Behaviour.enabled, whose
// changes send OnEnable/OnDisable to MonoBehaviours of active objects.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;

        public Transform transform => m_gameObject?.m_transform;

        // A component's name is its GameObject's name, as in Unity.
        internal override string GetName() => m_gameObject != null ? m_gameObject.m_name : m_name;

        internal override void SetName(string value)
        {
            if (m_gameObject != null) m_gameObject.m_name = value;
            else m_name = value;
        }

        public string tag => m_gameObject?.m_tag;

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();

        public AudioSource audio => m_gameObject.GetComponent<AudioSource>();
        public Animation animation => m_gameObject.GetComponent<Animation>();
        public Camera camera => m_gameObject.GetComponent<Camera>();
        public Rigidbody rigidbody => m_gameObject.GetComponent<Rigidbody>();
        public Collider collider => m_gameObject.GetComponent<Collider>();
        public Light light => m_gameObject.GetComponent<Light>();
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Engine.SyncBehaviour(mb);
            }
        }
    }
}
