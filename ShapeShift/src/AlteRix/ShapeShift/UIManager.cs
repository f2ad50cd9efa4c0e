using UnityEngine;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Holds the gameplay screens, so that the scripts can reach them
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// instance of this class, so that it could be used by any other classes
        /// </summary>
        public static UIManager _instance = null;

        /// <summary>
        /// 1 once a revive was taken in this run, 0 otherwise
        /// </summary>
        public int watchVideoCounter;

        public GameplayMenu GameplayScreen;
        public GameoverMenu GameOverScreen;
        public HelpScreen GamePlayHelpScreen;
        public ReviveMenu ReviveScreen;

        void Awake()
        {
            _instance = this;
        }
    }
}
