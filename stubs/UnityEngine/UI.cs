// Stand-in for the Unity engine's UI (UnityEngine.UI and UnityEngine.Events). Nothing is drawn; a Button's
// onClick is invoked by the player's click command.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        internal readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        // Nothing is laid out, so there is no size to set.
        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}

// dlgMission names this namespace; the game loads no other scene.
namespace UnityEngine.SceneManagement
{
}
