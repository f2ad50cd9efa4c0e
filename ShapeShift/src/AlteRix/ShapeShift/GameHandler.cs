using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Starts, pauses and resumes the runs, and counts down before the player gets the controls
    /// </summary>
    public class GameHandler : MonoBehaviour
    {
        /// <summary>
        /// instance of this class, so that it could be used by any other classes
        /// </summary>
        public static GameHandler _instance = null;

        public enum GameStartCondition { Intro, Gameplay };

        public GameStartCondition gameStartCondition;

        /// <summary>
        /// The player that runs the track
        /// </summary>
        public GameObject playerObject;

        void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// Starts a run, from Play on the main menu or Retry on the game over screen
        /// </summary>
        public void StartGame()
        {
            UIManager._instance.watchVideoCounter = 0;
            EventManager.OnGameStartTrigger();
            gameStartCondition = GameStartCondition.Gameplay;
            UIManager._instance.GameplayScreen.gameObject.SetActive(true);

            //Shown afresh on a tutorial run, so that its OnEnable starts the tutorial from its first step
            if (InputHandler._instance.isTutorial < 1)
            {
                UIManager._instance.GamePlayHelpScreen.gameObject.SetActive(false);
                UIManager._instance.GamePlayHelpScreen.gameObject.SetActive(true);
            }

            StartCountDown();
        }

        /// <summary>
        /// Counts down 3, 2, 1, then gives the controls back
        /// </summary>
        public void StartCountDown()
        {
            StartCoroutine(CountDown());
        }

        IEnumerator CountDown()
        {
            Text countDownText = UIManager._instance.GameplayScreen.countDownText;
            countDownText.gameObject.SetActive(true);
            for (int i = 3; i > 0; i--)
            {
                countDownText.text = i.ToString();
                yield return new WaitForSeconds(1f);
            }
            countDownText.gameObject.SetActive(false);

            InputHandler._instance.isControlActivated = true;
            UIManager._instance.GameplayScreen.pauseButton.interactable = true;
            EventManager.OnGamePlayTrigger();
        }

        /// <summary>
        /// The pause button: stops the run
        /// </summary>
        public void PauseGame()
        {
            EventManager.OnPauseTrigger();
            UIManager._instance.GameplayScreen.pauseButton.interactable = false;
        }

        /// <summary>
        /// Resume on the pause menu: counts down and goes on
        /// </summary>
        public void ResumeGame()
        {
            EventManager.OnResumeTrigger();
            StartCountDown();
        }
    }
}
