using UnityEngine;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// One path of the track: where its pattern is laid, the pattern it holds and its rings
    /// </summary>
    public class PathManager : MonoBehaviour
    {
        /// <summary>
        /// Where a new pattern is laid on this path
        /// </summary>
        public Transform creationPoint;

        /// <summary>
        /// The pattern laid on this path now
        /// </summary>
        public GameObject generatedPattern;

        /// <summary>
        /// The path's rings
        /// </summary>
        public GameObject[] rings;

        /// <summary>
        /// Switches each ring on or off at random
        /// </summary>
        public void ActivateRandomRings()
        {
            for (int i = 0; i < rings.Length; i++)
            {
                rings[i].SetActive(UnityEngine.Random.Range(0, 2) == 1);
            }
        }
    }
}
