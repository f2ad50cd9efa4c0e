using UnityEngine;
using UnityEngine.UI;

namespace AlteRix.ShapeShift
{
    //This class is used handle the generating the input control depending on the device
    public class InputHandler : MonoBehaviour
    {
        //instance of this class is created here so that this could be used by any other classes
        public static InputHandler _instance = null;

        //runtime platform variable is created here to get the platform type
        RuntimePlatform platform;

        //lane type enum template given to it
        public enum Lane { Left, Right };

        //this specify the lane type in which the player is running
        public Lane currentLane;

        //this specify the speed in which the object is moving on the infinite track
        public float currentSpeed;

        //this specify the speed value which the object should be moving when it his hit by any of the items
        public float requiredSpeed;

        //this specify the speed value which the object should be moving when the revive is activated
        public float tempSpeed;


        //platform type enum template given to it
        enum PlatForm { PC, IOS, Android, WEB, Flash };

        //This variable is used to store the first touch point of the screen when the player tries to swipe on the touch screen
        Vector3 firstPoint;

        //This variable is used to store the last touch point of the screen when the player tries to swipe on the touch screen
        Vector3 lastPoint;

        //This variable is used to get the temp position of the object
        Vector3 tempObjectPosition;

        //This variable is used to store the tutorial help message depending on the path type
        string inputTutorialText;

        //This variable is used to store the platform where the game is supported
        PlatForm platForm;

        //This variable is used to check whether the ray hits any collider or not
        RaycastHit hit;

        //This variable is used to specify at what distance the ray should be casted
        public float raycastDistance;

        //This variable is used to activate left swipe in the game
        public bool leftSwipe;

        //This variable is used to activate right swipe in the game
        public bool rightSwipe;

        //This variable is used to activate up swipe in the game
        public bool upSwipe;

        //This variable is used to activate down swipe in the game
        public bool downSwipe;

        //This variable is used to store the saved tutorial on or off 
        public int isTutorial;

        //This variable is used to make sure whether the input is activated or not
        public bool isControlActivated;

        //This variable is used to make sure whether the ray should be introduced or not
        public bool checkRayCast = true;


        //This variable is used to store the temp directional values
        float directionValue = 0.83f;

        /// <summary>
        /// The start event is subscribed here because Start disables this component at once, and
        /// handlers on a disabled component still run, so that event can turn it back on.
        /// </summary>
        void Awake()
        {
            //the public instance of this class is associated with this class 
            _instance = this;

            //EventManager used here
            EventManager.OnGameStart += OnGameStart;

            //getting the type of platform runtime
            platform = Application.platform;
        }

        /// <summary>
        /// PlayerPrefs.GetInt returns 0 when the key is missing. A fresh install therefore gets
        /// isTutorial 0, and every isTutorial &lt; 1 check runs the guided tutorial; a positive
        /// value skips it.
        /// </summary>
        void Start()
        {
            //at the time of start we are getting the value of the tutorial is on or off by using playerprefs
            isTutorial = PlayerPrefs.GetInt("ShowHelpAtStart");

            //if its on counters are set so that it should not move when the help message is shown on the screen
            if (isTutorial > 0)
            {
                // With the tutorial skipped all four swipes are allowed from the start; in
                // tutorial mode the flags keep whatever values they already hold.
                rightSwipe = true;
                leftSwipe = true;
                upSwipe = true;
                downSwipe = true;
                // A zero distance together with checkRayCast false keeps the tutorial markers from
                // ever triggering a help message.
                raycastDistance = 0.0f;
                checkRayCast = false;
            }

            //setting this class to be not enabled
            _instance.enabled = false;
        }

        void Update()
        {
            //The update will have switch case of all game ganeration conditions
            switch (GameHandler._instance.gameStartCondition)
            {
                // Nothing moves during the intro; speed, forward motion and swipes run only in
                // Gameplay.
                case GameHandler.GameStartCondition.Intro:
                    break;
                case GameHandler.GameStartCondition.Gameplay:
                    ObjectControl();
                    break;
            }
        }

        /// <summary>
        /// The speed closes 5 * deltaTime of the remaining gap per frame: at 60 fps, from 0 toward
        /// 25 the first frame gives about 2.1.
        /// </summary>
        public void ObjectControl()
        {
            //We need to increase the requrired speed to current speed in a smooth motion
            currentSpeed = Mathf.Lerp(currentSpeed, requiredSpeed, 5.0f * Time.deltaTime);

            //the object which is given a key is moved forwards at the speed value continiously
            ObjectHandler._instance.transform.Translate(Vector3.forward * Time.deltaTime * currentSpeed);

            //ray is shooted continiously to detect the collddertype
            if (checkRayCast)
            {
                // Casts from the player straight ahead up to raycastDistance. Names must match
                // exactly, including the " (1)" suffix. Each recognised marker clears
                // checkRayCast, so no further marker is checked until OnGamePlay in this class
                // sets it again.
                if (Physics.Raycast(ObjectHandler._instance.transform.position, Vector3.forward, out hit, raycastDistance))
                {
                    //if the ray is interacted with this curtain collider we will trigger the help message
                    if (hit.collider.name == "Square (1)")
                    {
                        inputTutorialText = "Square";
                        Invoke("StartTutorial", 0.0f);
                        checkRayCast = false;
                    }

                    //if the ray is interacted with this curtain collider we will trigger the help message
                    if (hit.collider.name == "Circle (1)")
                    {
                        inputTutorialText = "Circle";
                        Invoke("StartTutorial", 0.0f);
                        checkRayCast = false;
                    }

                    //if the ray is interacted with this curtain collider we will trigger the help message
                    if (hit.collider.name == "Miss")
                    {
                        inputTutorialText = "Miss";
                        Invoke("StartTutorial", 0.0f);
                        checkRayCast = false;
                    }

                    //if the ray is interacted with this curtain collider we will trigger the help message
                    if (hit.collider.name == "Electric Ray")
                    {
                        inputTutorialText = "Electric Ray";
                        Invoke("StartTutorial", 0.0f);
                        checkRayCast = false;
                    }

                    //if the ray is interacted with this curtain collider we will trigger the help message
                    if (hit.collider.name == "TutorialFinished")
                    {
                        inputTutorialText = "TutorialFinished";
                        Invoke("StartTutorial", 0.0f);
                        checkRayCast = false;
                    }
                } 
            }

            //the player object is lerped to the direction values
            if (isControlActivated)
            {
                // Read after the forward Translate above, so the z gained this frame is kept when
                // the position is written back; only x is changed below.
                tempObjectPosition = ObjectHandler._instance.transform.position;

                // A swipe is judged only when its touch ends, from the first and last point, and
                // an axis must move more than 80 pixels. Lane changes are tested before shape
                // changes. A drag 100 px right and 120 px up from the left lane changes lane only.
                // The same drag from the right lane fails the lane test and changes shape instead.
                foreach (Touch touch in Input.touches)
                {
                    //to get the position of the first touch which is being activated on the screen
                    if (touch.phase == TouchPhase.Began)
                    {
                        firstPoint = Input.mousePosition;
                        lastPoint = Input.mousePosition;
                    }

                    //to get the position of the last touch which is being activated on the screen
                    if (touch.phase == TouchPhase.Moved)
                    {
                        lastPoint = Input.mousePosition;
                    }

                    //To end the swipe function depending the situation to activate different aspects
                    if (touch.phase == TouchPhase.Ended)
                    {
                        //swipping back to the top left lane
                        if (firstPoint.x - lastPoint.x > 80 && currentLane == Lane.Right && leftSwipe)
                        {
                            // Accepted only from the right lane while leftSwipe is set; with two
                            // lanes a second left swipe does nothing.
                            SoundManager.instance.PathChangeSound();

                            //lerping on left direction
                            directionValue = -0.83f;

                            //Switching lane parameter
                            currentLane = Lane.Left;

                            // In tutorial mode an accepted swipe closes the help popup and
                            // restores the target speed of 25.
                            if (isTutorial < 1)
                            {
                                //the tutorial popup screen is hidden
                                UIManager._instance.GamePlayHelpScreen.DisableTutorialImage();
                                requiredSpeed = 25.0f;
                            }
                        }
                        //swipping to the right lane
                        else if (firstPoint.x - lastPoint.x < -80 && currentLane == Lane.Left && rightSwipe)
                        {
                            SoundManager.instance.PathChangeSound();

                            //lerping on right direction
                            directionValue = 0.83f;

                            //Switching lane parameter
                            currentLane = Lane.Right;

                            if (isTutorial < 1)
                            {
                                //the tutorial popup screen is hidden and the swipe left instruction follows
                                UIManager._instance.GamePlayHelpScreen.DisableTutorialImage();
                                requiredSpeed = 25.0f;
                                inputTutorialText = "Swipe Left";
                                // The left-swipe hint follows 0.8 s after the first right swipe.
                                Invoke("StartTutorial", 0.8f);
                            }
                        }
                        //swipping up to change the shape
                        else if (firstPoint.y - lastPoint.y < -80 && upSwipe)
                        {
                            // Up and down swipes do the same thing, toggling between Square and
                            // Sphere, and objectType is written after ChangeObject returns. Any
                            // other type leaves the shape as it is but still plays the sound.
                            switch (ObjectHandler._instance.objectType)
                            {
                                //Moving from cube to sphere
                                case ObjectHandler.ObjectTypes.Square:
                                    ObjectHandler._instance.ChangeObject(false);
                                    ObjectHandler._instance.objectType = ObjectHandler.ObjectTypes.Sphere;
                                    break;
                                //Moving from sphere to cube
                                case ObjectHandler.ObjectTypes.Sphere:
                                    ObjectHandler._instance.ChangeObject(true);
                                    ObjectHandler._instance.objectType = ObjectHandler.ObjectTypes.Square;
                                    break;
                            }

                            if (isTutorial < 1)
                            {
                                //the tutorial popup screen is hidden
                                UIManager._instance.GamePlayHelpScreen.DisableTutorialImage();
                                requiredSpeed = 25.0f;
                            }

                            SoundManager.instance.ShapeShiftSound();
                        }
                        //swipping down to change the shape
                        else if (firstPoint.y - lastPoint.y > 80 && downSwipe)
                        {
                            switch (ObjectHandler._instance.objectType)
                            {
                                //Moving from cube to sphere
                                case ObjectHandler.ObjectTypes.Square:
                                    ObjectHandler._instance.ChangeObject(false);
                                    ObjectHandler._instance.objectType = ObjectHandler.ObjectTypes.Sphere;
                                    break;
                                //Moving from sphere to cube
                                case ObjectHandler.ObjectTypes.Sphere:
                                    ObjectHandler._instance.ChangeObject(true);
                                    ObjectHandler._instance.objectType = ObjectHandler.ObjectTypes.Square;
                                    break;
                            }

                            if (isTutorial < 1)
                            {
                                //the tutorial popup screen is hidden
                                UIManager._instance.GamePlayHelpScreen.DisableTutorialImage();
                                requiredSpeed = 25.0f;
                            }

                            SoundManager.instance.ShapeShiftSound();
                        }
                    }
                }
                
                // Eases x toward ±0.83 by 10 * deltaTime of the gap per frame: at 60 fps a switch
                // from -0.83 to 0.83 moves about 0.28 on the first frame.
                tempObjectPosition.x = Mathf.Lerp(tempObjectPosition.x, directionValue, 10.0f * Time.deltaTime);
                ObjectHandler._instance.transform.position = tempObjectPosition;
            }
        }

        /// <summary>
        /// Shows whatever inputTutorialText holds when it runs, not when it was queued, so a later
        /// assignment before the delay ends replaces the message.
        /// </summary>
        void StartTutorial()
        {
            //the tutorial message is shown on the help screen
            UIManager._instance.GamePlayHelpScreen.SetTutorialMode(inputTutorialText);
            // Cancels every still-pending StartTutorial, so of several queued hints only the first
            // to fire is shown.
            CancelInvoke("StartTutorial");
        }

        /// <summary>
        /// Both OnGameRevive and OnGameOver queue this; cancelling drops a second pending call once
        /// the component is disabled.
        /// </summary>
        void GameOver()
        {
            _instance.enabled = false;
            CancelInvoke("GameOver");
        }

        /// <summary>
        /// This callback is called once a GameStart Event is received
        /// </summary>
        public void OnGameStart()
        {
            //Subscribing to the game events, so that once the gameplay event is called the OnGamePlay function will be executed
            EventManager.OnGamePlay += OnGamePlay;
            // Each start adds these handlers and only OnGameOver removes them, so a second start
            // without a game over in between would subscribe each one twice.
            EventManager.OnPause += OnGamePause;
            EventManager.OnResume += OnGameResume;
            EventManager.OnRevive += OnGameRevive;
            EventManager.OnGameOver += OnGameOver;


            //it functions like setactive function to clas this script
            _instance.enabled = true;

            //setting parameters
            requiredSpeed = 0.0f;
            currentSpeed = 0.0f;
            currentLane = Lane.Left;

            switch (GameHandler._instance.gameStartCondition)
            {
                case GameHandler.GameStartCondition.Intro:
                    // During the intro the player is centred at x 0, between the lanes.
                    directionValue = 0.0f;
                    break;
                case GameHandler.GameStartCondition.Gameplay:
                    // currentLane was set to Left just above, so this branch always gives -0.83.
                    if (currentLane == Lane.Left)
                    {
                        directionValue = -0.83f;
                    }
                    else
                    {
                        directionValue = 0.83f;
                    }
                    break;
            }
        }

        /// <summary>
        /// This callback is called once a Gameplay Event is received
        /// </summary>
        public void OnGamePlay()
        {
            //This will be triggered once the player starts playing the game and this will give keys to control the player
            if (currentLane == Lane.Left)
            {
                directionValue = -0.83f;
            }
            else
            {
                directionValue = 0.83f;
            }

            // Tutorial runs start at 25 with marker raycasts on and the right-swipe hint after 0.8
            // s; other runs start at 40. LevelHandler raises the target to 45 once medium patterns
            // spawn.
            if (isTutorial < 1)
            {
                checkRayCast = true;
                //the speed in which an object can move is specified here
                requiredSpeed = 25.0f;

                inputTutorialText = "Swipe Right";
                Invoke("StartTutorial", 0.8f);
            }
            else
            {
                requiredSpeed = 40.0f;
            }


            _instance.enabled = true;
        }

        public void OnGamePause()
        {
            // Disabling stops ObjectControl, freezing forward motion and swipes. OnGameResume is
            // empty, so within this class only OnGameStart and OnGamePlay enable it again.
            _instance.enabled = false;
        }

        public void OnGameResume()
        {
        }

        public void OnGameRevive()
        {
            // The target speed is kept in tempSpeed before being zeroed. The component stays
            // enabled for 0.5 s, so the player slows down first: at 60 fps a speed of 25 falls to
            // about 1.8 before GameOver disables it.
            tempSpeed = requiredSpeed;
            requiredSpeed = 0.0f;

            //needs to be reseting to 0 for every revives
            isControlActivated = false;

            Invoke("GameOver", 0.5f);
        }

        /// <summary>
        /// This callback is called once a Game Over Event is received
        /// </summary>
        public void OnGameOver()
        {
            // Same half-second slowdown as a revive. With isControlActivated false, no swipe or
            // lane easing runs meanwhile. The start subscription from Awake stays, so a later
            // start subscribes the rest again.
            Invoke("GameOver", 0.5f);
            isControlActivated = false;
            requiredSpeed = 0.0f;

            EventManager.OnGamePlay -= OnGamePlay;
            EventManager.OnPause -= OnGamePause;
            EventManager.OnResume -= OnGameResume;
            EventManager.OnRevive -= OnGameRevive;
            EventManager.OnGameOver -= OnGameOver;
        }
    }
}
