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

    // Lays its children out in rows of constraintCount cells, centred, from the top down.
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100.0f, 100.0f);
        public int constraintCount = 1;

        void Update()
        {
            for (int n = 0; n < transform.childCount; n++)
            {
                float x = (n % constraintCount - (constraintCount - 1) / 2.0f) * cellSize.x;
                transform.GetChild(n).localPosition = new Vector3(x, -(n / constraintCount) * cellSize.y, 0.0f);
            }
        }
    }
}

// dlgMission names this namespace; the game loads no other scene.
namespace UnityEngine.SceneManagement
{
}
