using UnityEngine;
using UnityEngine.UI;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Controller for the Help Screen
    /// </summary>
    public class HelpScreen : MonoBehaviour {
        /// <summary>
        /// Class Components
        /// </summary>
        public TutorialImagePatterns[] tutorialObjects;

        /// <summary>
        /// IS the help screen from gameplay or main menu
        /// </summary>
        public bool isHelpScreenFromGamePlay;

        /// <summary>
        /// Help Pages to display
        /// </summary>
        public GameObject[] helpPages;        

        /// <summary>
        /// The Page counter
        /// </summary>
        int counter;

        /// <summary>
        /// The Tutorial Image
        /// </summary>
        public Image tutorialImage;

        /// <summary>
        /// The tutorial Text
        /// </summary>
        public Text tutorialText;

        /// <summary>
        /// The name of the curent tutorial played
        /// </summary>
        public string currentTutorialName;

        /// <summary>
        /// Resets the tutorial value
        /// </summary>
        void OnEnable()
        {
            //Reset Value
            if(isHelpScreenFromGamePlay && InputHandler._instance.isTutorial < 1)
                ResetTutorialValue();
        }

        /// <summary>
        /// Initialize Controller Values
        /// </summary>
        void Start()
        {
            // The page counter always starts at the first page; the main-menu help also shows that
            // page right away.
            counter = 0;
            if(!isHelpScreenFromGamePlay)
                helpPages[0].SetActive(true);
        }

        /// <summary>
        /// Update is called once per frame
        /// </summary>
        void Update()
        {
            // Only the "Miss" tutorial loops its hint image between two animations, right then
            // down and back.
            if (currentTutorialName == "Miss")
            {
                //Is Finished Playing
                if (tutorialImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f && !tutorialImage.GetComponent<Animator>().IsInTransition(0))
                {
                    // Near the end of "TutorialMoveRight" the image swaps to the third entry's
                    // sprite and plays the downward move; tutorialObjects needs at least three
                    // entries.
                    if (tutorialImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TutorialMoveRight"))
                    {
                        tutorialImage.sprite = tutorialObjects[2].image;
                        tutorialImage.GetComponent<Animator>().Play("TutorialMoveDown");
                    }
                }
                //Is Finished Playing
                if (tutorialImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f && !tutorialImage.GetComponent<Animator>().IsInTransition(0))
                {
                    // Checked after the first block, so in one frame the second check still sees
                    // the old state and cannot undo the swap just made.
                    if (tutorialImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TutorialMoveDown"))
                    {
                        tutorialImage.sprite = tutorialObjects[0].image;
                        tutorialImage.GetComponent<Animator>().Play("TutorialMoveRight");
                    }
                }
            }
        }

        /// <summary>
        /// Resets the page.
        /// </summary>
        public void ResetPage()
        {
            for (int i = 0; i < helpPages.Length; i++)
            {
                helpPages[i].SetActive(false);
            }            
            counter = 0;
            // Shows page one after hiding all pages; helpPages must not be empty.
            helpPages[0].SetActive(true);
        }

        /// <summary>
        /// Goes to the next page from gameplay.
        /// </summary>
        public void NextPageFromGameplay()
        {
            helpPages[counter].SetActive(false);
            if (counter < helpPages.Length - 1)
            {
                counter++;
            }
            else
            {
                // After the last page the screen closes, and the last page is set active again
                // below inside the now-hidden screen.
                gameObject.SetActive(false);
            }
            helpPages[counter].SetActive(true);
        }

        /// <summary>
        /// Next Page Help
        /// </summary>
        public void NextPage()
        {
            helpPages[counter].SetActive(false);
            if (counter < helpPages.Length - 1)
            {
                counter++;
            }
            else
            {
                // Wraps to the first page, so from the last of three pages the next page is page
                // 0.
                counter = 0;
            }
            helpPages[counter].SetActive(true);
        }

        /// <summary>
        /// Previous Page Help
        /// </summary>
        public void PreviousPage()
        {
            helpPages[counter].SetActive(false);
            if (counter > 0)
            {
                counter--;
            }
            else
            {
                // Wraps backwards, so from page 0 of three pages the previous page is page 2.
                counter = helpPages.Length - 1;
            }
            helpPages[counter].SetActive(true);
        }

        /// <summary>
        /// Sets the tutorial mode.
        /// </summary>
        public void SetTutorialMode(string tutorialName)
        {
            // All swipes are blocked first, so a name that matches nothing, or an already finished
            // step, leaves every swipe disabled.
            InputHandler._instance.rightSwipe = false;
            InputHandler._instance.leftSwipe = false;
            InputHandler._instance.upSwipe = false;
            InputHandler._instance.downSwipe = false;        

            tutorialImage.GetComponent<Animator>().Stop();

            for (int i = 0; i < tutorialObjects.Length; i++)
            {
                if (tutorialObjects[i].name == tutorialName)
                {
                    // Each step runs once per reset; a repeat request for a finished step is
                    // ignored.
                    if (!tutorialObjects[i].isFinished)
                    {
                        currentTutorialName = tutorialObjects[i].name;
                        if (tutorialObjects[i].image != null)
                        {
                            tutorialImage.gameObject.SetActive(true);
                            tutorialImage.sprite = tutorialObjects[i].image;
                            tutorialImage.GetComponent<Animator>().Play(tutorialObjects[i].AnimationToPlay);
                        }
                        // A blank text leaves the previous instruction showing.
                        if (tutorialObjects[i].text != string.Empty)
                        {
                            tutorialText.text = tutorialObjects[i].text;
                            tutorialText.GetComponent<Animator>().Stop();
                        }
                        // Speed drops to zero so the player stays still while only the step's
                        // allowed swipes work.
                        InputHandler._instance.requiredSpeed = 0.0f;
                        InputHandler._instance.rightSwipe = tutorialObjects[i].rightSwipe;
                        InputHandler._instance.leftSwipe = tutorialObjects[i].leftSwipe;
                        InputHandler._instance.upSwipe = tutorialObjects[i].upSwipe;
                        InputHandler._instance.downSwipe = tutorialObjects[i].downSwipe;
                        InputHandler._instance.raycastDistance = tutorialObjects[i].distanceToCheck;
                        tutorialObjects[i].isFinished = true;
                    }                       
                }
            }            

            //Sets Tutorial
            if (tutorialObjects[tutorialObjects.Length - 1].isFinished)
            {
                // The tutorial ends 5 seconds after the last step in the array is started,
                // whatever order steps were run in.
                Invoke("TutorialEnd", 5f);
            }
        }

        /// <summary>
        /// Tutorial End Settings
        /// </summary>
        public void TutorialEnd()
        {
            // Runs before all swipes are reopened, so the lock it may apply is lifted immediately
            // after.
            DisableTutorialImage();
            InputHandler._instance.rightSwipe = true;
            InputHandler._instance.leftSwipe = true;
            InputHandler._instance.upSwipe = true;
            InputHandler._instance.downSwipe = true;
            // Restores normal play: all swipes open, speed 40, and raycast checking off.
            InputHandler._instance.requiredSpeed = 40;
            InputHandler._instance.raycastDistance = 0f;
            InputHandler._instance.checkRayCast = false;

            //Check If Player Has Played The Tutorial Alr
            PlayerPrefs.SetInt("ShowHelpAtStart", 1);

            //Set isTutorial To True, For Play Start Purpose
            InputHandler._instance.isTutorial = 1;            
            // Enabling the gameplay screen runs its OnEnable, which now sees isTutorial as 1 and
            // stays visible.
            UIManager._instance.GameplayScreen.gameObject.SetActive(true);
            UIManager._instance.GameplayScreen.UpdateMultiplier(1);

            //Cancel Invoke
            CancelInvoke("TutorialEnd");
            // The help screen closes last, after the gameplay screen has been set up.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Resets the value.
        /// </summary>
        public void ResetTutorialValue()
        {
            for (int i = 0; i < tutorialObjects.Length; i++)
            {
                // Clears every step so the whole tutorial can run again.
                tutorialObjects[i].isFinished = false;
            }
        }

        /// <summary>
        /// Disable The image Display in between tutorial
        /// </summary>
        public void DisableTutorialImage()
        {
            for (int i = 0; i < tutorialObjects.Length; i++)
            {
                // While the "Miss" step is still pending, all swipes stay blocked during the wait.
                if (tutorialObjects[i].name == "Miss" && !tutorialObjects[i].isFinished)
                {
                    InputHandler._instance.rightSwipe = false;
                    InputHandler._instance.leftSwipe = false;
                    InputHandler._instance.upSwipe = false;
                    InputHandler._instance.downSwipe = false;
                }
            }

            //Set The Text To Play Hold Image Transition
            tutorialText.text = "Wait For Next Instruction";
            tutorialText.GetComponent<Animator>().Play("FadeInOut");

            //Stop Helper image playback
            tutorialImage.GetComponent<Animator>().Stop();
            tutorialImage.gameObject.SetActive(false);
        }

        /// <summary>
        /// Class For Tutorial Mode
        /// </summary>
        [System.Serializable]
        public class TutorialImagePatterns
        {
            /// <summary>
            /// Tutorial Name
            /// </summary>
            public string name;

            /// <summary>
            /// Helper Image
            /// </summary>
            public Sprite image;

            /// <summary>
            /// Text to display
            /// </summary>
            public string text;

            /// <summary>
            /// Animation to play
            /// </summary>
            public string AnimationToPlay;

            /// <summary>
            /// Could Tutorial continue
            /// </summary>
            public bool isFinished;

            /// <summary>
            /// Allow Left Swipe
            /// </summary>
            public bool leftSwipe;

            /// <summary>
            /// Allow Right Swipe
            /// </summary>
            public bool rightSwipe;

            /// <summary>
            /// Allow Up Swipe
            /// </summary>
            public bool upSwipe;

            /// <summary>
            /// Allow Down Swipe
            /// </summary>
            public bool downSwipe;

            /// <summary>
            /// Distance to check via raycast
            /// </summary>
            public float distanceToCheck;
        }
    }
}
