using System;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Game events that the handlers subscribe to, and the triggers that fire them
    /// </summary>
    public static class EventManager
    {
        public static event Action OnGameStart;
        public static event Action OnGamePlay;
        public static event Action OnPause;
        public static event Action OnResume;
        public static event Action OnRevive;
        public static event Action OnGameOver;

        /// <summary>
        /// A new run begins
        /// </summary>
        public static void OnGameStartTrigger()
        {
            OnGameStart?.Invoke();
        }

        /// <summary>
        /// The countdown is over and the player gets the controls
        /// </summary>
        public static void OnGamePlayTrigger()
        {
            OnGamePlay?.Invoke();
        }

        /// <summary>
        /// The run is paused
        /// </summary>
        public static void OnPauseTrigger()
        {
            OnPause?.Invoke();
        }

        /// <summary>
        /// The run is resumed
        /// </summary>
        public static void OnResumeTrigger()
        {
            OnResume?.Invoke();
        }

        /// <summary>
        /// The player is hit and offered a revive
        /// </summary>
        public static void OnReviveTrigger()
        {
            OnRevive?.Invoke();
        }

        /// <summary>
        /// The run is over
        /// </summary>
        public static void OnGameOverTrigger()
        {
            OnGameOver?.Invoke();
        }
    }
}
