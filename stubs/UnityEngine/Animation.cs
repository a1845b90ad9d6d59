// Stands in for Unity's legacy Animation component, AnimationClip and WrapMode. No clip data is loaded:
// the animation knows the clip last played, which plays on.
namespace UnityEngine
{
    public enum WrapMode { Once = 1 }

    public class AnimationClip : Object { }

    public sealed class Animation : Behaviour
    {
        private string m_Playing;

        public WrapMode wrapMode { get; set; }

        public bool Play(string animation)
        {
            m_Playing = animation;
            return true;
        }

        public bool IsPlaying(string name) { return m_Playing != null && m_Playing == name; }
    }
}
