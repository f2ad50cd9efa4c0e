using UnityEngine;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// The player: its shape, its score, and what happens when it meets a gate or an obstacle
    /// </summary>
    public class ObjectHandler : MonoBehaviour
    {
        /// <summary>
        /// instance of this class, so that it could be used by any other classes
        /// </summary>
        public static ObjectHandler _instance = null;

        public enum ObjectTypes { Square, Sphere };

        public ObjectTypes objectType;

        /// <summary>
        /// Shown while the player is a Square
        /// </summary>
        public GameObject cube;

        /// <summary>
        /// Shown while the player is a Sphere
        /// </summary>
        public GameObject sphere;

        public int score;

        //Gates passed this run
        int obstaclesDodged;

        //Where the player stood when the scene loaded
        Vector3 startPosition;

        //The obstacle that stopped the player
        GameObject hitObstacle;

        //The new best popup shows once a run
        bool isHighScoreShown;

        void Awake()
        {
            _instance = this;
            startPosition = transform.position;

            //EventManager used here
            EventManager.OnGameStart += OnGameStart;
        }

        /// <summary>
        /// This callback is called once a GameStart Event is received
        /// </summary>
        public void OnGameStart()
        {
            score = 0;
            obstaclesDodged = 0;
            isHighScoreShown = false;
            hitObstacle = null;
            transform.position = startPosition;
            objectType = ObjectTypes.Square;
            ChangeObject(true);
        }

        /// <summary>
        /// Shows the cube for a Square, the sphere otherwise
        /// </summary>
        public void ChangeObject(bool isSquare)
        {
            cube.SetActive(isSquare);
            sphere.SetActive(!isSquare);
        }

        /// <summary>
        /// One point for every 10 units run this run
        /// </summary>
        public int CalculateDistanceCoveredScore()
        {
            return (int)((transform.position.z - startPosition.z) / 10f);
        }

        /// <summary>
        /// The gates passed this run
        /// </summary>
        public int CalculateObstacleDodgedScore()
        {
            return obstaclesDodged;
        }

        /// <summary>
        /// Removes the obstacle that stopped the player, so the revived run goes on
        /// </summary>
        public void RevivePlayer()
        {
            Destroy(hitObstacle);
        }

        void OnTriggerEnter(Collider other)
        {
            if (!InputHandler._instance.isControlActivated)
                return;

            bool isSquareGate = other.name.StartsWith("Square");
            if (isSquareGate || other.name.StartsWith("Circle"))
            {
                //A gate is passed only in its own shape
                if (isSquareGate == (objectType == ObjectTypes.Square))
                {
                    score++;
                    obstaclesDodged++;
                    UIManager._instance.GameplayScreen.UpdateScoreText(score);

                    int highScore = GameDataManager._instance.GetHighScoreValue();
                    if (!isHighScoreShown && highScore > 0 && score > highScore)
                    {
                        isHighScoreShown = true;
                        UIManager._instance.GameplayScreen.ShowHighScore();
                    }
                }
                else
                {
                    Hit(other.gameObject);
                }
            }
            else if (other.name == "Electric Ray")
            {
                Hit(other.gameObject);
            }
            else if (other.name == "Miss")
            {
                UIManager._instance.GameplayScreen.ShowMissEffect();
            }
        }

        void OnTriggerExit(Collider other)
        {
            //Passing a tutorial object arms the ray for the next step
            if (InputHandler._instance.isTutorial < 1)
            {
                InputHandler._instance.checkRayCast = true;
            }
        }

        /// <summary>
        /// The first hit of a run offers a revive, the second ends the run
        /// </summary>
        void Hit(GameObject obstacle)
        {
            hitObstacle = obstacle;
            UIManager._instance.GameplayScreen.ShowGameOverEffect();

            if (UIManager._instance.watchVideoCounter == 0)
            {
                EventManager.OnReviveTrigger();
                UIManager._instance.ReviveScreen.gameObject.SetActive(true);
            }
            else
            {
                UIManager._instance.ReviveScreen.DontWatchVideo();
            }
        }
    }
}
