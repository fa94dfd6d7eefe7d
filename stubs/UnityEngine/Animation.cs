// Stand-in for the Unity engine's animation and particles: Animator remembers the last state played,
// Animation holds its clip, ParticleSystem keeps a playing flag. Nothing moves or renders.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state != null && state == name; }
    }

    public class Animator : Behaviour
    {
        string state;

        /// <summary>Switches to the named state; an empty name is not a state and changes nothing.</summary>
        public void Play(string stateName)
        {
            if (!string.IsNullOrEmpty(stateName)) state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public class AnimationClip : Object
    {
    }

    public class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Clip;
        public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
