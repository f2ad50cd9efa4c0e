// Stands in for the Unity engine (not Unity's code): an Animator that plays named states, each
// lasting one second of game time, with no transitions.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string state = string.Empty;
        float time;
        bool playing;

        /// <summary>
        /// Starts the state at normalized time 0.
        /// </summary>
        public void Play(string stateName)
        {
            state = stateName;
            time = 0f;
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state, time);
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        internal void Advance(float deltaTime)
        {
            if (playing && enabled)
                time += deltaTime;
        }

        /// <summary>
        /// For the host: the state and whether it plays.
        /// </summary>
        public override string ToString()
        {
            return (playing ? "playing " : "stopped ") + state + " " + time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return state == name;
        }
    }
}
