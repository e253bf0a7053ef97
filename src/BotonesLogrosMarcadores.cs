/*
 * Opens the Google Play leaderboards or achievements UI, first requesting a connection if
 * CheckState reports false; the show call runs right after connect is requested, without waiting
 * for it to finish.
 */
using UnityEngine;

public class BotonesLogrosMarcadores : MonoBehaviour
{
    public void ShowLeaderBoards()
    {
        if(GooglePlayConnection.CheckState() == false)
            SA_Singleton<GooglePlayConnection>.instance.connect ();

        SA_Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();

    }

    public void ShowAchievements()
    {
        if(GooglePlayConnection.CheckState() == false)
            SA_Singleton<GooglePlayConnection>.instance.connect ();

        SA_Singleton<GooglePlayManager>.instance.showAchievementsUI ();
    }

}
