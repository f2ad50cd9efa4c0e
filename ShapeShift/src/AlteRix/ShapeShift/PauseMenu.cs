using UnityEngine;
using UnityEngine.UI;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Controller for the Menu in General
    /// </summary>
    public class PauseMenu : MonoBehaviour
    {
        /// <summary>
        /// Music Slider
        /// </summary>
        public Slider musicSlider;

        /// <summary>
        /// SFX Slider
        /// </summary>
        public Slider sfxSlider;

        //Show Values
        void OnEnable()
        {
            //Form Game Manager Check The Preferences And Update Setting Values
            musicSlider.value = GameDataManager._instance.GetMusicValue();
            // Sliders are set from stored values each time the menu opens, so they always match
            // the saved settings.
            sfxSlider.value = GameDataManager._instance.GetSFXValue();
        }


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
    }
}
