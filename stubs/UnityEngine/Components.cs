// Stand-in for the Unity engine: renderers, camera, sound and effects. Nothing is drawn; what the scripts
// set is kept, and a sound that plays is printed by its clip's name.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5.0f;

        // The active camera tagged MainCamera.
        public static Camera main
        {
            get { return Engine.activeComponents<Camera>().Find(c => c.gameObject.tag == "MainCamera"); }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            if (clip)
                System.Console.WriteLine("sound: " + clip.name.Substring(clip.name.LastIndexOf('/') + 1));
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public float length;        // the length of its one state, as the scene gives it
        public string state = "";

        public void Play(string stateName)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { length = length };
        }
    }
}
