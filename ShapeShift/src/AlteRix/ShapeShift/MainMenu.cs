using UnityEngine;
using UnityEngine.UI;
using AlteRix;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Controller for the MainMenu's functionality and logic etc.
    /// 
    /// <para>
    /// Menu Object that gives you Startup Menu
    /// </para>
    /// </summary>
    public class MainMenu : MonoBehaviour
    {
        /// <summary>
        /// The Highscore Image
        /// </summary>
        public GameObject highScoreImage;

        /// <summary>
        /// High Score Text
        /// </summary>
        public Text highScoreText;

        /// <summary>
        /// Challenge Gameobject
        /// </summary>
        public GameObject challengeButton;

        /// <summary>
        /// Flagging the first time
        /// </summary>
        private bool isFirstTime;

        /// <summary>
        /// Refreshes the high score display when the menu is shown again
        /// </summary>
        void OnEnable()
        {
            // Skipped before Start has run, so the first showing is set up only by Start.
            if (isFirstTime)
            {
                //Check High Score
                if (GameDataManager._instance.GetHighScoreValue() > 0)
                {
                    highScoreImage.SetActive(true);
                    challengeButton.SetActive(true);
                    // The best score is read again from GameDataManager rather than cached, so it
                    // reflects a score saved during the last run.
                    highScoreText.text = GameDataManager._instance.GetHighScoreValue().ToString();
                }
                else
                {
                    highScoreImage.SetActive(false);
                    challengeButton.SetActive(false);
                }                
            }            
        }

        /// <summary>
        /// Unity calls Awake, not OnAwake, so this method is never called by the engine.
        /// </summary>
        void OnAwake()
        {
			
        }

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Start()
        {
            //Check High Score
            if (GameDataManager._instance.GetHighScoreValue() > 0)
            {
                // A best of zero hides both the best-score image and the challenge button.
                highScoreImage.SetActive(true);
                challengeButton.SetActive(true);
                highScoreText.text = GameDataManager._instance.GetHighScoreValue().ToString();
            }
            else
            {
                highScoreImage.SetActive(false);
                challengeButton.SetActive(false);
            }

            //Play Menu Sound
            SoundManager.instance.MenuSound();

            //Set Flag true
            isFirstTime = true;
        }
    }
}
