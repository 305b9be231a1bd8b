/*
 * Offers a reward video, and logs both starting it and cancelling it with the running count of
 * in-game movie views.
 */
using UnityEngine;

public class AdPopUpDialog : DefaultPopUpDialog
{
    public static int InGameMovieCount = 0;

    // Use this for initialization
    void Start()
    {
        SoundManager.SeApplause();
    }

    public void ClickStartAd()
    {
        // This calls the base Close directly, so the overridden Close below does not also log a
        // Cancel event for a movie that was watched.
        base.Close();
        InGameMovieCount++;
        SingletonMonoBehaviour<AppManager>.Instance.PlayAdMovie();
        AchieveManager.ReportAchivement(AchivementIndex.watch_movie, 1);
        SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("RewardAd", "WatchMovie", "InGame", InGameMovieCount);
    }
    public override void Close()
    {
        SingletonMonoBehaviour<AppManager>.Instance.Google.LogEvent("RewardAd", "Cancel", "InGame", InGameMovieCount);
        base.Close();
    }
}
