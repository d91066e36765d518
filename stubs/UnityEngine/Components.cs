// Stand-in for the Unity engine's physics and rendering components: a body moves by its velocity
// each frame unless kinematic (no gravity, no collisions); the host sends the trigger and collision
// messages. Materials are shared, as the scripts' palettes expect.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        [SerializeField] bool kinematic;

        /// <summary>A kinematic body keeps no velocity, as in PhysX.</summary>
        public bool isKinematic
        {
            get => kinematic;
            set
            {
                kinematic = value;
                if (value) velocity = Vector3.zero;
            }
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
        public GameObject gameObject { get; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public MainModule main => new MainModule(this);

        /// <summary>Writes through to its system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }

    public class UnityEvent<T0, T1>
    {
        UnityAction<T0, T1> calls;
        public void AddListener(UnityAction<T0, T1> call) => calls += call;
        public void Invoke(T0 arg0, T1 arg1) => calls?.Invoke(arg0, arg1);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>A change invokes onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
