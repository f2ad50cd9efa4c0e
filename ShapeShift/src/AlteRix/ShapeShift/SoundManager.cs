using UnityEngine;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Plays the music and the sound effects at the stored volumes
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// instance of this class, so that it could be used by any other classes
        /// </summary>
        public static SoundManager instance = null;

        /// <summary>
        /// Source for the looping music
        /// </summary>
        public AudioSource musicSource;

        /// <summary>
        /// Source for the sound effects
        /// </summary>
        public AudioSource sfxSource;

        public AudioClip menuMusic;
        public AudioClip pathChangeClip;
        public AudioClip shapeShiftClip;
        public AudioClip multiplierIncreaseClip;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Plays the menu music, looped
        /// </summary>
        public void MenuSound()
        {
            musicSource.clip = menuMusic;
            musicSource.loop = true;
            musicSource.volume = GameDataManager._instance.GetMusicValue();
            musicSource.Play();
        }

        /// <summary>
        /// Played when the player changes lane
        /// </summary>
        public void PathChangeSound()
        {
            PlayEffect(pathChangeClip);
        }

        /// <summary>
        /// Played when the player changes shape
        /// </summary>
        public void ShapeShiftSound()
        {
            PlayEffect(shapeShiftClip);
        }

        /// <summary>
        /// Played when the multiplier changes
        /// </summary>
        public void MultiplierIncreaseSound()
        {
            PlayEffect(multiplierIncreaseClip);
        }

        void PlayEffect(AudioClip clip)
        {
            sfxSource.PlayOneShot(clip, GameDataManager._instance.GetSFXValue());
        }
    }
}
