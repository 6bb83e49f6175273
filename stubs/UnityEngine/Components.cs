// Engine stand-in for Unity's built-in components, UI, events and the ads SDK: they keep state, render and play nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        // What PlayOneShot was asked to play, for the host to read.
        public List<AudioClip> oneShots { get; private set; } = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        internal override Component Clone()
        {
            AudioSource copy = (AudioSource)base.Clone();
            copy.oneShots = new List<AudioClip>();
            return copy;
        }

        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour
    {
        // The enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        // The parameters the controller declares; the host part gives them.
        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];

        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { bool value; return values.TryGetValue(name, out value) && value; }
        // A trigger stays set until a transition would consume it.
        public void SetTrigger(string name) { values[name] = true; }
    }

    public class Collider : Behaviour { }

    public class Collider2D : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }

        /// <summary>
        /// Always returns true and sets destination at once, unlike Unity, which plans the path
        /// over time and returns false when the destination cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        // No renderer to fade over time: the alpha is set at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unity's CrossFadeAlpha tweens the canvas renderer's alpha and leaves color as it is,
            // while this stub writes color.a directly.
            color.a = alpha;
        }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.Advertisements
{
    // Ads SDK stand-in: shows no ad.
    public static class Advertisement
    {
        internal static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Advertisement initialized");
        }

        public static bool IsReady() { return initialized; }

        public static void Show()
        {
            Debug.Log("Advertisement asked for (no ad in this build)");
        }
    }
}
