// Stand-in for the Unity engine: Transform. A child's world position is its parent's plus its local one.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Unlike in Unity, the parent's rotation and scale do not act on the local position.
            get { return parentValue is null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue is null ? value : value - parentValue.position; }
        }

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A direct child by name.
        public Transform Find(string name)
        {
            // Unity's Find also follows a path such as "a/b" down the hierarchy, but here only a
            // direct child's exact name matches.
            foreach (Transform child in children)
            {
                if (child.gameObject.name == name)
                    return child;
            }
            return null;
        }

        // Keeps the world position.
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            if (parentValue is null)
                Engine.roots.Remove(gameObject);
            else
                parentValue.children.Remove(this);

            parentValue = parent;
            if (parent is null)
            {
                gameObject.inScene = true;
                Engine.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
            position = world;
            Engine.refresh(gameObject);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
                child.SetParent(null);
        }
    }

    public class RectTransform : Transform
    {
    }
}
