// Stands in for UnityEngine.Animator and its state-machine types. No controller asset exists here:
// the animator knows the parameters that were set and the state last played.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal int m_ShortNameHash;
        public int shortNameHash { get { return m_ShortNameHash; } }
    }

    public class Animator : Behaviour
    {
        private readonly List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
        private readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        private int m_StateHash;

        public float speed { get; set; } = 1f;

        public AnimatorControllerParameter[] parameters { get { return m_Parameters.ToArray(); } }

        public void SetInteger(string name, int value)
        {
            if (!m_Ints.ContainsKey(name)) m_Parameters.Add(new AnimatorControllerParameter { name = name, type = AnimatorControllerParameterType.Int });
            m_Ints[name] = value;
        }

        public void Play(string stateName) { m_StateHash = StringToHash(stateName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_ShortNameHash = m_StateHash }; }

        /// <summary>CRC-32 of the name, as Unity hashes state and parameter names.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
            }
            return (int)~crc;
        }
    }

    /// <summary>Script attached to animator states; the state machine calls it.</summary>
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
    }
}
