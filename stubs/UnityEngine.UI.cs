// Stand-in for Unity's UI (UnityEngine.UI) and its event system (UnityEngine.EventSystems), which
// come with the engine: the text and image widgets the scripts write to.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount { get; set; } = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
}
