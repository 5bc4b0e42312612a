// Stand-in for Unity's UI, events and the namespaces the scripts name. It is not the engine:
// the widgets keep state only, events call their listeners.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
    }

    public sealed class Image : Behaviour
    {
        float m_FillAmount = 1f;
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp(value, 0f, 1f); }
    }

    public sealed class Button : Behaviour
    {
        /// <summary>The Image the button draws with, on its own object.</summary>
        public Image image => GetComponent<Image>();
    }

    public sealed class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public abstract class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named by a script's using only.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Rendering
{
    /// <summary>Named by a script's using only.</summary>
    public static class GraphicsSettings { }
}

namespace UnityEngine.Serialization
{
    /// <summary>Named by a script's using only.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : System.Attribute { }
}
