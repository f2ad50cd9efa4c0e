using UnityEngine;
using UnityEngine.Advertisements;

namespace AlteRix.ShapeShift
{
    /// <summary>
    /// Shows the interstitial and the rewarded ads
    /// </summary>
    public class UnityAdController : MonoBehaviour
    {
        /// <summary>
        /// instance of this class, so that it could be used by any other classes
        /// </summary>
        public static UnityAdController Instance = null;

        public string interstitialPlacementId = "video";
        public string rewardedPlacementId = "rewardedVideo";

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Shows an interstitial ad
        /// </summary>
        public void ShowAd()
        {
            Advertisement.Show(interstitialPlacementId);
        }

        /// <summary>
        /// Shows a rewarded ad; its answer goes to the revive screen
        /// </summary>
        public void ShowRewardedAd()
        {
            Advertisement.Show(rewardedPlacementId, new ShowOptions { resultCallback = HandleShowResult });
        }

        void HandleShowResult(ShowResult result)
        {
            //Only an ad watched to the end revives the player
            if (result == ShowResult.Finished)
            {
                UIManager._instance.ReviveScreen.RewardVideoSuccess();
            }
            else
            {
                UIManager._instance.ReviveScreen.RewardVideoFailed();
            }
        }
    }
}
