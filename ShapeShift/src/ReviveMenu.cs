using UnityEngine;
using UnityEngine.UI;
using AlteRix.ShapeShift;

/// <summary>
/// Controller for the Menu in General
/// </summary>
public class ReviveMenu : MonoBehaviour
{
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// When Yes Is Clicked
    /// </summary>
    public void YesWatchVideo()
    {
        // Marks that a revive was offered; DontWatchVideo sets it back to 0.
        UIManager._instance.watchVideoCounter = 1;
        UnityAdController.Instance.ShowRewardedAd();        
    }

    /// <summary>
    /// When No Is Clicked
    /// </summary>
    public void DontWatchVideo()
    {
        UIManager._instance.watchVideoCounter = 0;
        // The game-over event fires before the screens swap, so listeners run before
        // GameoverMenu's OnEnable builds its summary.
        EventManager.OnGameOverTrigger();
        UIManager._instance.GameplayScreen.gameObject.SetActive(false);
        UIManager._instance.GameOverScreen.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// When Video Is succeed
    /// </summary>
    public void RewardVideoSuccess()
    {
        // The countdown starts before the player is revived.
        GameHandler._instance.StartCountDown();
        ObjectHandler._instance.RevivePlayer();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// When Video Is Failed
    /// </summary>
    public void RewardVideoFailed()
    {
        // A failed ad ends the run just like declining it.
        EventManager.OnGameOverTrigger();
        UIManager._instance.GameplayScreen.gameObject.SetActive(false);
        UIManager._instance.GameOverScreen.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
}
