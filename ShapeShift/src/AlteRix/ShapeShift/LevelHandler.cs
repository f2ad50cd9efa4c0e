using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace AlteRix.ShapeShift
{


    //Creates the patterns on the paths for the tutorial, easy and medium levels
    public class LevelHandler : MonoBehaviour
    {
        //instance of this class is created here so that this could be used by any other classes
        public static LevelHandler _instance = null;

        /// <summary>
        /// The Available lists hold the prefab sets and the used lists are the remaining draw
        /// pools. A pool is refilled from its prefab set only when empty, so each pattern is drawn
        /// once per cycle.
        /// </summary>
        public List<Transform> AvailablePaths = new List<Transform>();
        public List<Transform> TutorialPatterns = new List<Transform>();
        public List<Transform> AvailableEasyPatterns = new List<Transform>();
        public List<Transform> usedEasyPatterns = new List<Transform>();
        public List<Transform> AvailableMediumPatterns = new List<Transform>();
        public List<Transform> usedMediumPatterns = new List<Transform>();

        /// <summary>
        /// 1 draws easy patterns, 2 medium patterns, and 3 only rolls a new index.
        /// </summary>
        public int levelindex;

        /// <summary>
        /// Must hold at least AvailablePaths.Count entries; Start writes into it by index and never
        /// resizes it.
        /// </summary>
        public Vector3[] pathsPosition;

        PathManager requiredPath;

        int randomdistance = 2000;

        void Awake()
        {
            //the public instance of this class is associated with this class 
            _instance = this;

            //EventManager used here
            EventManager.OnGameStart += OnGameStart;
        }

        /// <summary>
        /// Starting positions are captured before anything moves the paths, so ResetPathPosition
        /// can restore them on each new game.
        /// </summary>
        void Start()
        {
            //Store the paths position in array to reset it in challenge frzone
            for (int i = 0; i < AvailablePaths.Count; i++)
            {
                pathsPosition[i] = AvailablePaths[i].position;
            }

            //setting this class to be not enabled
            _instance.enabled = false;
        }

        void Update()
        {
            //to shift the path to another lane for every particular distance
            PathShifing();

            //When we cross 15 blocks the game will be level two
            if (ObjectHandler._instance.score > 15)
            {
                // A score of 16 or more switches to medium patterns; it stays at 2 until
                // ResetLevel sets 1.
                levelindex = 2;
            }
        }

        /// <summary>
        /// Places one tutorial pattern per path by index, so TutorialPatterns needs at least as
        /// many entries as AvailablePaths. With the tutorial off, paths 1 and 2 swap patterns: path
        /// 1 gets entry 2 and path 2 gets entry 1.
        /// </summary>
        private void GenerateTutorialLevel()
        {
            Transform pattern = null;

            for (int i = 0; i < AvailablePaths.Count; i++)
            {
                     if (InputHandler._instance.isTutorial < 1)
                    {
                        pattern = Instantiate(TutorialPatterns[i]);
                    }
                    else if (i == 1)
                    {
                        pattern = Instantiate(TutorialPatterns[i + 1]);
                    }
                    else if(i == 2)
                    {
                        pattern = Instantiate(TutorialPatterns[i - 1]);
                    }
                    else
                    {
                        pattern = Instantiate(TutorialPatterns[i]);
                    }

                pattern.transform.parent = AvailablePaths[i].GetComponent<PathManager>().creationPoint;
                pattern.transform.position = AvailablePaths[i].GetComponent<PathManager>().creationPoint.position;
                // Recorded so the pattern is destroyed when the path is recycled or the level
                // reset.
                AvailablePaths[i].GetComponent<PathManager>().generatedPattern = pattern.gameObject;
            }
        }

        private void GenerateEasyLevel(PathManager parentPath)
        {
            // If AvailableEasyPatterns is empty the pool stays empty, the check below skips
            // spawning, and generatedPattern keeps its previous value.
            if (usedEasyPatterns.Count == 0)
            {
                for (int i = 0; i < AvailableEasyPatterns.Count; i++)
                {
                    usedEasyPatterns.Add(AvailableEasyPatterns[i]);
                }
            }

            if (usedEasyPatterns.Count > 0)
            {
                // The integer range excludes the upper bound, so the index is always valid; the
                // drawn entry is removed after use.
                int requiredIndex = UnityEngine.Random.Range(0, usedEasyPatterns.Count);

                Transform pattern = Instantiate(usedEasyPatterns[requiredIndex]);
                pattern.transform.parent = parentPath.creationPoint;
                pattern.transform.position = parentPath.creationPoint.position;
                parentPath.generatedPattern = pattern.gameObject;
                usedEasyPatterns.RemoveAt(requiredIndex);
            }
        }

        private void GenerateMediumLevel(PathManager parentPath)
        {
            if (usedMediumPatterns.Count == 0)
            {
                for (int i = 0; i < AvailableMediumPatterns.Count; i++)
                {
                    usedMediumPatterns.Add(AvailableMediumPatterns[i]);
                }
            }
            if (usedMediumPatterns.Count > 0)
            {
                int requiredIndex = UnityEngine.Random.Range(0, usedMediumPatterns.Count);

                Transform pattern = Instantiate(usedMediumPatterns[requiredIndex]);
                pattern.transform.parent = parentPath.creationPoint;
                pattern.transform.position = parentPath.creationPoint.position;
                parentPath.generatedPattern = pattern.gameObject;
                usedMediumPatterns.RemoveAt(requiredIndex);
            }
        }

        public void ResetLevel()
        {
            levelindex = 1;
            usedEasyPatterns.Clear();
            usedMediumPatterns.Clear();

            foreach (Transform path in AvailablePaths)
            {
                requiredPath = path.GetComponent<PathManager>();
                Destroy(requiredPath.generatedPattern);
            }

            GenerateTutorialLevel();
        }

        public void ResetPathPosition()
        {
            for (int i = 0; i < AvailablePaths.Count; i++)
            {
                AvailablePaths[i].position = pathsPosition[i];
            }
        }

        /// <summary>
        /// A path is recycled once its z plus 40 is behind the player. It jumps forward by its
        /// length times the path count, less 2.4: three paths 40 long move 117.6. Inactive paths
        /// are left alone.
        /// </summary>
        public void PathShifing()
        {
            //the paths are iterated individually
            foreach (Transform targetPath in AvailablePaths)
            {
                if (targetPath.gameObject.activeSelf)
                {
                    //If the player has crossed the current cube in the current path then the path will get appended to one cube ahead
                    if (targetPath.position.z + 40.0f < GameHandler._instance.playerObject.transform.position.z)
                    {
                        //the current path is stored in the vector3
                        Vector3 Pathposition = targetPath.position;

                        //the values to the future path is given to each path
                        Pathposition.z += (targetPath.localScale.z * AvailablePaths.Count) - 2.4f;

                        //the path is moved
                        targetPath.position = Pathposition;

                        //pathclass stored in a variable
                        requiredPath = targetPath.GetComponent<PathManager>();
                        // The old pattern goes at once; the new one is generated 0.15 s later,
                        // using levelindex as it is then.
                        Destroy(requiredPath.generatedPattern);

                        requiredPath.ActivateRandomRings();

                        // Disabling this component does not stop the coroutine, so a pattern
                        // already scheduled still appears after a pause or revive.
                        StartCoroutine(ChangeLevel(0.15f, requiredPath));
                    }
                }
            }
        }
        //This will genarte our new roat when the player enters into another new area
        public IEnumerator ChangeLevel(float time, PathManager parent)
        {
            yield return new WaitForSeconds(time);

            Levelchanging(levelindex, parent);
        }
        //Levelchanging generates the pattern of the current level on the given path
        public void Levelchanging(int levelcount, PathManager parent)
        {
            //Here we are checking which level is on going with the help of this switch case
            switch (levelcount)
            {
                //If it is one we generate easy block with the help of LevelHandler parameters
                case 1:
                    GenerateEasyLevel(parent);
                    break;
                //If it is two we generate Medium block with the help of LevelHandler parameters
                case 2:
                    GenerateMediumLevel(parent);

                    //Game speed is incresed
                    InputHandler._instance.requiredSpeed = 45.0f;
                    break;
                //If it is three a random level of one or two is chosen
                case 3:
                    // Integer Random.Range excludes the upper bound, so this gives 1 or 2. The
                    // path passed in gets no new pattern from this call.
                    levelindex = UnityEngine.Random.Range(1, 3);
                    break;
            }
        }

        /// <summary>
        /// This callback is called once a GameStart Event is received
        /// </summary>
        public void OnGameStart()
        {
            //Subscribing to the game events, so that once the gameplay event is called the OnGamePlay function will be executed
            EventManager.OnGamePlay += OnGamePlay;
            EventManager.OnPause += OnGamePause;
            EventManager.OnResume += OnGameResume;
            EventManager.OnRevive += OnGameRevive;
            EventManager.OnGameOver += OnGameOver;

            // Clears the draw pools and gives every path a fresh tutorial pattern, then moves the
            // paths back to their starting positions.
            ResetLevel();
            ResetPathPosition();
        }

        /// <summary>
        /// This callback is called once a Gameplay Event is received
        /// </summary>
        public void OnGamePlay()
        {
            //it functions like setactive function to clas this script
            _instance.enabled = true;
        }

        public void OnGamePause()
        {
            _instance.enabled = false;
        }

        public void OnGameResume()
        {
        }

        public void OnGameRevive()
        {
            // Disabling stops path recycling; OnGameResume is empty, so within this class only
            // OnGamePlay enables it again.
            _instance.enabled = false;
        }

        /// <summary>
        /// This callback is called once a Game Over Event is received
        /// </summary>
        public void OnGameOver()
        {
            _instance.enabled = false;

            EventManager.OnGamePlay -= OnGamePlay;
            EventManager.OnPause -= OnGamePause;
            EventManager.OnResume -= OnGameResume;
            EventManager.OnRevive -= OnGameRevive;
            EventManager.OnGameOver -= OnGameOver;
        }
    }
}
