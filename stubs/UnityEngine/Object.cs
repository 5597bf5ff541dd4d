// Stand-in for the Unity engine, which no registry serves: Object, the base of scene objects and assets.
// A destroyed object compares equal to null and is false as a bool, as in Unity.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal bool destroyed;
        internal bool dying;        // destroyed at the end of this frame: out of physics already

        internal static bool alive(Object obj)
        {
            return obj is not null && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!alive(a) || !alive(b))
                return !alive(a) && !alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return alive(obj);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && !alive(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.instantiate(original, position);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroy(obj);
        }

        // The game has one scene that is never unloaded, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
