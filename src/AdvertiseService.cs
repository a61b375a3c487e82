/*
 * Shows a Unity Ads rewarded video and pays out whichever reward the static flags request once the
 * video finishes. Callers raise OpenBag, FiveRes or DobleExp, then call the static Show. Show
 * sends a finished result to the instance stored in Start. Each raised flag pays its reward and is
 * then cleared. A flag raised without a finished video stays set for the next one.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertiseService:MonoBehaviour
{
    public InventoryController inventory;
    public LocalInArenaTimer timer;
    public Lobby lobby;
    public MainCanvas canvas;

    public static bool OpenBag;
    public static bool FiveRes;
    public static bool DobleExp;

    /// <summary>
    /// Set in Start. Show's callback dereferences it, so an active AdvertiseService must exist in
    /// the scene by then.
    /// </summary>
    static AdvertiseService instance;

    public void onRewardedVideoClosed()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        // The flags are tested independently, so one finished video can pay several rewards at
        // once.
        if (OpenBag)
        {
            inventory.AddSlots();

            OpenBag = false;
        }
        if (FiveRes)
        {
            // The FiveRes reward goes to the lobby in the Lobby scene and to the canvas anywhere
            // else.
            if (Application.loadedLevelName == "Lobby")
            {
                lobby.OnEndRewarded();
            }
            else
            {
                canvas.Reward();
            }
            FiveRes = false;
        }
        if (DobleExp)
        {
            timer.OnFinishRew();
            DobleExp = false;
        }
    }

    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    // Use this for initialization
    void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the rewarded video when it is ready; a finished video pays the flags.
    /// </summary>
    public static void Show()
    {
        // When no video is ready, nothing is shown and every flag keeps its value.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = result => { if (result == ShowResult.Finished) instance.onRewardedVideoFinished(1, "rewardedVideo"); } };
            Advertisement.Show("rewardedVideo", options);
        }
    }
}
