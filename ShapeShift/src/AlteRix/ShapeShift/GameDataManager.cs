using UnityEngine;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Keeps the best score and the volumes in PlayerPrefs
    /// </summary>
    public class GameDataManager : MonoBehaviour
    {
        /// <summary>
        /// instance of this class, so that it could be used by any other classes
        /// </summary>
        public static GameDataManager _instance = null;

        void Awake()
        {
            _instance = this;
        }

        /// <summary>
        /// The stored best score, 0 until one is saved
        /// </summary>
        public int GetHighScoreValue()
        {
            return PlayerPrefs.GetInt("HighScore");
        }

        /// <summary>
        /// Stores a new best score
        /// </summary>
        public void SaveHighScoreValue(int score)
        {
            PlayerPrefs.SetInt("HighScore", score);
        }

        /// <summary>
        /// The stored music volume, 1 until one is saved
        /// </summary>
        public float GetMusicValue()
        {
            return PlayerPrefs.GetFloat("MusicVolume", 1f);
        }

        /// <summary>
        /// The stored sound effects volume, 1 until one is saved
        /// </summary>
        public float GetSFXValue()
        {
            return PlayerPrefs.GetFloat("SFXVolume", 1f);
        }

        /// <summary>
        /// Stores the music volume from the slider; the playing music takes it at once
        /// </summary>
        public void SaveMusicValue(float value)
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
            SoundManager.instance.musicSource.volume = value;
        }

        /// <summary>
        /// Stores the sound effects volume from the slider
        /// </summary>
        public void SaveSFXValue(float value)
        {
            PlayerPrefs.SetFloat("SFXVolume", value);
        }
    }
}
