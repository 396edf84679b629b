// Stand-in for Unity's UnityEngine.Animator, headless: Play only records the state asked for.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// The state name last passed to Play, or null.
        /// </summary>
        [System.NonSerialized]
        internal string playedState;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            playedState = stateName;
        }
    }
}
