// Stand-in for the reward-movie ad plug-in (AdfurikunMovieRewardUtility). It shows no movie: it
// reports to the source object, by SendMessage("MovieRewardCallback", ArrayList{status, id,
// message}), a prepared movie on initialising, then its opening, end and closing when played.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus
    {
        READY_FINISH,
        OPEN,
        PLAY_FINISH,
        CLOSE,
        AD_NG,
    }

    const string MOVIE_ID = "reward-movie";
    GameObject source;
    bool prepared;

    public void setMovieRewardSrcObject(GameObject obj)
    {
        source = obj;
    }

    public void initializeMovieReward()
    {
        prepared = true;
        Report(ADF_MovieStatus.READY_FINISH, "prepared");
    }

    public bool isPreparedMovieReward()
    {
        return prepared;
    }

    public void playMovieReward()
    {
        if (!prepared)
        {
            Report(ADF_MovieStatus.AD_NG, "no movie prepared");
            return;
        }
        Report(ADF_MovieStatus.OPEN, "opened");
        Report(ADF_MovieStatus.PLAY_FINISH, "watched to the end");
        Report(ADF_MovieStatus.CLOSE, "closed");
    }

    void Report(ADF_MovieStatus status, string message)
    {
        Debug.Log("movie: " + status);
        source.SendMessage("MovieRewardCallback", new ArrayList { (int)status, MOVIE_ID, message });
    }
}
