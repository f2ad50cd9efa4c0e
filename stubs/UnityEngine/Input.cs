// Stands in for the Unity engine (not Unity's code): touch input. The host feeds a touch's
// phases, one a frame; the mouse position follows the touch, as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector3 position;
    }

    public static class Input
    {
        static readonly Queue<Touch> fed = new Queue<Touch>();

        /// <summary>
        /// The touches of this frame.
        /// </summary>
        public static Touch[] touches { get; private set; } = new Touch[0];

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// For the host: a touch phase at a screen position, for one of the next frames.
        /// </summary>
        public static void Feed(TouchPhase phase, Vector3 position)
        {
            fed.Enqueue(new Touch { phase = phase, position = position });
        }

        internal static void NextFrame()
        {
            if (fed.Count == 0)
            {
                touches = new Touch[0];
                return;
            }
            Touch touch = fed.Dequeue();
            touches = new[] { touch };
            mousePosition = touch.position;
        }
    }
}
