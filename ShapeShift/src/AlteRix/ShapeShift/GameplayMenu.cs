using UnityEngine;
using UnityEngine.UI;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Class for Gameplay Menu UI handler for Gameplay
    /// </summary>
    public class GameplayMenu : MonoBehaviour
    {
        /// <summary>
        /// Pause Button
        /// </summary>
        public Button pauseButton;

        /// <summary>
        /// Timer when hit and more then 0 seconds
        /// </summary>
        public Text countDownText;

        /// <summary>
        /// Multiplier Score Text
        /// </summary>
        public Text multiplierText;

        /// <summary>
        /// Score Texts
        /// </summary>
        public Text scoreText;

        /// <summary>
        /// Image that has popup effect
        /// </summary>
        public Image popupImage;

        /// <summary>
        /// Score Textures
        /// </summary>
        public Image[] scoreTextures;

        /// <summary>
        /// GameOver Texture Pop Ups
        /// </summary>
        public Image[] gameoverTextures;

        /// <summary>
        /// Missed Texture Pop Ups
        /// </summary>
        public Image[] missedTextures;

        /// <summary>
        /// New High Score Popup
        /// </summary>
        public Image NewHighScoreImage;

        /// <summary>
        /// Counter
        /// </summary>
        public int counter = 5;

        /// <summary>
        /// Setup Gameplay When Gameplay UI is active
        /// </summary>
        void OnEnable()
        {
			#region Check if Tutorial Is To Play
            //Checks If First Round
            if(InputHandler._instance.isTutorial < 1)
                gameObject.SetActive(false);
			#endregion 

            else
            {
			#region If Not Tutorial
				gameObject.SetActive(true);            	
				pauseButton.interactable = false;
                popupImage.gameObject.SetActive(false);
                NewHighScoreImage.gameObject.SetActive(false);

                //Setup Score
                scoreText.text = "0";                
            }
            #endregion
        }

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// Update Score Text
        /// </summary>
        public void UpdateScoreText(int score)
        {
            //Update Score
            scoreText.text = score.ToString();
            // The Animator is looked up on every score change; the text object must carry one with
            // a "ScoreScaleUpDown" state.
            scoreText.gameObject.GetComponent<Animator>().Play("ScoreScaleUpDown");
            ShowScoreEffect();
        }

        /// <summary>
        /// Update Multiplier Text
        /// </summary>
        public void UpdateMultiplier(int multiplierValue)
        {
            multiplierText.text = "x" + multiplierValue;
            ShowMultiplier();
        }

        /// <summary>
        /// Show The Score Effect Based On Score Value
        /// </summary>
        public void ShowScoreEffect()
        {            
            // Exact match, so a popup fires only when the score lands on 5, 10, 15 and so on; a
            // score that jumps past a threshold skips it and every later one.
            if (ObjectHandler._instance.score == counter)
            {
                //Randomly generate a number to choose which effect to show
                int textureNumber = UnityEngine.Random.Range(0, scoreTextures.Length);
                
                popupImage.gameObject.SetActive(true);
                // Only the sprite of the chosen Image is used; the array holds Images purely as
                // sprite sources and must not be empty.
                popupImage.sprite = scoreTextures[textureNumber].sprite;
                popupImage.GetComponent<Animator>().Play("Popups");
                // Moves the threshold on by 5, so after the popup at 5 the next one waits for 10.
                counter += 5;

                //For Every Disable After some time
                CancelInvoke("DisablePopup");
                Invoke("DisablePopup", 1.5f);
            }
        }

        /// <summary>
        /// Show the Game over effect, which shows via the popupImage Image
        /// </summary>
        public void ShowGameOverEffect()
        {
            //Randomly generate a number to choose which effect to show
            int textureNumber = UnityEngine.Random.Range(0, gameoverTextures.Length);

            // Shares popupImage and the DisablePopup timer with the score and miss popups; a newer
            // popup restarts the timer.
            popupImage.gameObject.SetActive(true);
            popupImage.sprite = gameoverTextures[textureNumber].sprite;
            popupImage.GetComponent<Animator>().Play("Popups");

            //For Every Disable After some time
            CancelInvoke("DisablePopup");
            Invoke("DisablePopup", 1.5f);
        }

        /// <summary>
        /// Show the Game Missed effect, which shows via the popupImage Image
        /// </summary>
        public void ShowMissEffect()
        {
            //Randomly generate a number to choose which effect to show
            int textureNumber = UnityEngine.Random.Range(0, missedTextures.Length);

            popupImage.gameObject.SetActive(true);
            popupImage.sprite = missedTextures[textureNumber].sprite;
            popupImage.GetComponent<Animator>().Play("Popups");

            //For Every Disable After some time
            CancelInvoke("DisablePopup");
            Invoke("DisablePopup", 1.5f);
        }

        /// <summary>
        /// Disable the popup image
        /// </summary>
        void DisablePopup()
        {
            // Disabling the object first and then stopping its Animator; both run because the
            // popup is reused by three effects.
            popupImage.gameObject.SetActive(false);
            popupImage.GetComponent<Animator>().Stop();

            //Cancel Invoke
            CancelInvoke("DisablePopup");
        }

        /// <summary>
        /// Shows the New highscore
        /// </summary>
        public void ShowHighScore()
        {
            // The image hides itself after 2 seconds via DisableHighScore.
            NewHighScoreImage.gameObject.SetActive(true);

            //For Every Disable After some time
            Invoke("DisableHighScore", 2f);
        }

        /// <summary>
        /// Disable highscore image
        /// </summary>
        void DisableHighScore()
        {
            NewHighScoreImage.gameObject.SetActive(false);

            //Cancel Invoke
            CancelInvoke("DisableHighScore");
        }

        /// <summary>
        /// Shows The Updated Multiplier Value
        /// </summary>
        public void ShowMultiplier()
        {
            multiplierText.gameObject.SetActive(true);
            // Every multiplier change also plays the multiplier sound, including the x1 set when
            // the tutorial ends.
            SoundManager.instance.MultiplierIncreaseSound();
            multiplierText.gameObject.GetComponent<Animator>().Play("ScoreScaleUpDown");

            //For Every Disable After some time
            Invoke("DisableMultiplier", 2f);
        }

        /// <summary>
        /// Disable the multiplier text
        /// </summary>
        void DisableMultiplier()
        {
            // Stops the scale animation before hiding so the text starts fresh the next time it is
            // shown.
            multiplierText.gameObject.GetComponent<Animator>().Stop();
            multiplierText.gameObject.SetActive(false);

            //Cancel Invoke
            CancelInvoke("DisableMultiplier");
        }
    }
}
