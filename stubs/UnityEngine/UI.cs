// A plain stand-in for the Unity engine (see README): the UI texts and images the scripts set.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.EventSystems
{
    // Named by a script's using directive only.
    internal class EventSystem { }
}
