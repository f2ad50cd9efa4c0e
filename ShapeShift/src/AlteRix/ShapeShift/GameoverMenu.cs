using UnityEngine;
using UnityEngine.UI;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Controller for the Menu in General
    /// </summary>
    public class GameoverMenu : MonoBehaviour
    {    
        /// <summary>
        /// Score text field
        /// </summary>
        public Text gameoverScoreText;

        /// <summary>
        /// High Score text field
        /// </summary>
        public Text gameoverHighScoreText;

        /// <summary>
        /// Distance Covered text field
        /// </summary>
        public Text distanceCoveredText;

        /// <summary>
        /// Obstacle Dodged text field
        /// </summary>
        public Text obstacleDodgedText;

        /// <summary>
        /// Image that displays upon beating highscore
        /// </summary>
        public GameObject newHighScoreImage;

        /// <summary>
        /// Button that appears when Reviving is not possible
        /// </summary>
        public GameObject rateUsButton;

        /// <summary>
        /// Sets up score and data value when menu is enable
        /// </summary>
        void OnEnable()
        {
            //Set All Value Off at first
            newHighScoreImage.gameObject.SetActive(false);
            // Both score fields are blanked first so a run that skips the summary (tutorial run)
            // never shows the previous run's numbers.
            gameoverScoreText.text = string.Empty;
            gameoverHighScoreText.text = string.Empty;
            
            //Set Score When Menu Is Enable Only If isTutorial is more then 0
            if (InputHandler._instance.isTutorial > 0)
            {
                // Only a finished tutorial (isTutorial above 0) gets a score summary; during the
                // tutorial run the screen shows no scores and no rate button.
                SetGameOveScreenData();
                rateUsButton.SetActive(true);
            }
            else
            {
                rateUsButton.SetActive(false);
            }
        }

        /// <summary>
        /// Counter for Unity Ad
        /// </summary>
        public int counter = 1;

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// Update is called once per frame
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// Sets the game over screen data.
        /// </summary>
        private void SetGameOveScreenData()
        {
            //Calculate Score
            ObjectHandler._instance.score += ObjectHandler._instance.CalculateDistanceCoveredScore() + ObjectHandler._instance.CalculateObstacleDodgedScore();
            // Each breakdown value is recomputed here, so these calls must return the same values
            // as the ones just added to the score.
            distanceCoveredText.text = ObjectHandler._instance.CalculateDistanceCoveredScore().ToString();
            obstacleDodgedText.text = ObjectHandler._instance.CalculateObstacleDodgedScore().ToString();
            // The score already includes the distance and obstacle bonuses added above, so it is
            // the final total for the run.
            gameoverScoreText.text = ObjectHandler._instance.score.ToString();

            //Set New High Score If Required
            if (ObjectHandler._instance.score > GameDataManager._instance.GetHighScoreValue())
            {
                // Strictly greater, so tying the stored best shows no badge and does not save.
                newHighScoreImage.SetActive(true);
                GameDataManager._instance.SaveHighScoreValue(ObjectHandler._instance.score);
            }
            else
            {
                newHighScoreImage.SetActive(false);
            }

			//Outputs The Value To The Textbox
            var highScoreValue = GameDataManager._instance.GetHighScoreValue();
			// Read back after the possible save, so this shows the new best when one was just set.
			gameoverHighScoreText.text = highScoreValue.ToString();

            //Add Game Points To Score Board
            Social.ReportScore(highScoreValue, "YOUR_LEADERBOARD_ID", success =>
            {
                // The callback only logs; a failed post is not retried and does not change the
                // screen.
                if (success)
                {
                    Debug.Log("Posted Score");
                }
                else
                {
                    Debug.Log("Failure Score Post");
                }
            });
            
            // An ad shows on every third summary: counter goes 1, 2, 3, then shows and resets to
            // 1.
            if (counter == 3)
            {
                UnityAdController.Instance.ShowAd();
                counter = 1;
            }
            else
            {
                counter++;
            }        
        }

        /// <summary>
        /// Redirect you to Rating Page, so you are required to give review
        /// </summary>
        public void RateUs()
        {
            //Opens The Store Page Of The Game
            Application.OpenURL("market://details?id=com.alterix.neonrun");
        }
    }
}
