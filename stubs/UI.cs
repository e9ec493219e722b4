// Stand-in for the Unity engine's UI, events and TextMeshPro text, not their code.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        Events.UnityEvent clicked;

        // Made on first use, so that a copy of a prefab never shares its listeners.
        public Events.UnityEvent onClick => clicked ??= new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }
}
