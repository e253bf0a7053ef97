/*
 * Keeps a Google Play Games session and its event listeners alive across scenes, and starts
 * Android Google Analytics tracking. Start subscribes to connection and achievement events, fills
 * the player label at once if a session is already connected, and schedules ConnectPlayer three
 * seconds later. The event handlers then update the label and the SA_StatusBar text.
 * OnApplicationQuit disconnects if connected and removes exactly the listeners Start added,
 * checking first that each singleton still exists. The constants pair achievement and leaderboard
 * names with ids for use elsewhere.
 */
using UnityEngine;

public class ConnectGooglePlay : Singletone<ConnectGooglePlay>
{
    /// <summary>
    /// Each NAME constant is paired with an ID constant of the same prefix; the achievement pairs
    /// here run from 2 to 4.
    /// </summary>
    public const string ACHIEVEMENT2_NAME = "achievement_base_camp_02_unlocked";
    public const string ACHIEVEMENT2_ID = "YOUR_ACHIEVEMENT2_ID";

    public const string ACHIEVEMENT3_NAME = "achievement_base_camp_03_unlocked";
    public const string ACHIEVEMENT3_ID = "YOUR_ACHIEVEMENT3_ID";

    public const string ACHIEVEMENT4_NAME = "achievement_base_camp_04_unlocked";
    public const string ACHIEVEMENT4_ID = "YOUR_ACHIEVEMENT4_ID";

    /// <summary>
    /// Leaderboard constants are named LEADERBOARD{camp}_{n}, with camps 1 to 4 and n from 1 to 5,
    /// matching the two-digit numbers in each NAME; for example, LEADERBOARD3_2_NAME is
    /// leaderboard_base_camp_03__02.
    /// </summary>
    public const string LEADERBOARD1_1_NAME = "leaderboard_base_camp_01__01";
    public const string LEADERBOARD1_1_ID = "YOUR_LEADERBOARD1_1_ID";

    public const string LEADERBOARD1_2_NAME = "leaderboard_base_camp_01__02";
    public const string LEADERBOARD1_2_ID = "YOUR_LEADERBOARD1_2_ID";
    
    public const string LEADERBOARD1_3_NAME = "leaderboard_base_camp_01__03";
    public const string LEADERBOARD1_3_ID = "YOUR_LEADERBOARD1_3_ID";
    
    public const string LEADERBOARD1_4_NAME = "leaderboard_base_camp_01__04";
    public const string LEADERBOARD1_4_ID = "YOUR_LEADERBOARD1_4_ID";
    
    public const string LEADERBOARD1_5_NAME = "leaderboard_base_camp_01__05";
    public const string LEADERBOARD1_5_ID = "YOUR_LEADERBOARD1_5_ID";

	public const string LEADERBOARD2_1_NAME = "leaderboard_base_camp_02__01";
	public const string LEADERBOARD2_1_ID = "YOUR_LEADERBOARD2_1_ID";

	public const string LEADERBOARD2_2_NAME = "leaderboard_base_camp_02__02";
	public const string LEADERBOARD2_2_ID = "YOUR_LEADERBOARD2_2_ID";
	
	public const string LEADERBOARD2_3_NAME = "leaderboard_base_camp_02__03";
	public const string LEADERBOARD2_3_ID = "YOUR_LEADERBOARD2_3_ID";
	
	public const string LEADERBOARD2_4_NAME = "leaderboard_base_camp_02__04";
	public const string LEADERBOARD2_4_ID = "YOUR_LEADERBOARD2_4_ID";
	
	public const string LEADERBOARD2_5_NAME = "leaderboard_base_camp_02__05";
	public const string LEADERBOARD2_5_ID = "YOUR_LEADERBOARD2_5_ID";

	public const string LEADERBOARD3_1_NAME = "leaderboard_base_camp_03__01";
	public const string LEADERBOARD3_1_ID = "YOUR_LEADERBOARD3_1_ID";
	
	public const string LEADERBOARD3_2_NAME = "leaderboard_base_camp_03__02";
	public const string LEADERBOARD3_2_ID = "YOUR_LEADERBOARD3_2_ID";
	
	public const string LEADERBOARD3_3_NAME = "leaderboard_base_camp_03__03";
	public const string LEADERBOARD3_3_ID = "YOUR_LEADERBOARD3_3_ID";
	
	public const string LEADERBOARD3_4_NAME = "leaderboard_base_camp_03__04";
	public const string LEADERBOARD3_4_ID = "YOUR_LEADERBOARD3_4_ID";
	
	public const string LEADERBOARD3_5_NAME = "leaderboard_base_camp_03__05";
	public const string LEADERBOARD3_5_ID = "YOUR_LEADERBOARD3_5_ID";

	public const string LEADERBOARD4_1_NAME = "leaderboard_base_camp_04__01";
	public const string LEADERBOARD4_1_ID = "YOUR_LEADERBOARD4_1_ID";
	
	public const string LEADERBOARD4_2_NAME = "leaderboard_base_camp_04__02";
	public const string LEADERBOARD4_2_ID = "YOUR_LEADERBOARD4_2_ID";
	
	public const string LEADERBOARD4_3_NAME = "leaderboard_base_camp_04__03";
	public const string LEADERBOARD4_3_ID = "YOUR_LEADERBOARD4_3_ID";
	
	public const string LEADERBOARD4_4_NAME = "leaderboard_base_camp_04__04";
	public const string LEADERBOARD4_4_ID = "YOUR_LEADERBOARD4_4_ID";
	
	public const string LEADERBOARD4_5_NAME = "leaderboard_base_camp_04__05";
	public const string LEADERBOARD4_5_ID = "YOUR_LEADERBOARD4_5_ID";

    //****************************



    public string TrackingID_Android = string.Empty;
    public string TrackingID_IOS = string.Empty;

    /// <summary>
    /// Written by Start and by the connection handlers: it holds the player's name while connected,
    /// and a disconnected text otherwise.
    /// </summary>
    private string playerLabel = "Player disconnected";

    // Use this for initialization
    void Start()
    {
        // Keeps this object, and with it the event subscriptions, alive across scene loads; the
        // subscriptions are removed in OnApplicationQuit.
        DontDestroyOnLoad(gameObject);

        playerLabel = "Player Diconnected";

        // OnApplicationQuit removes these listeners using the same handler methods, so any
        // listener added here needs a matching removal there.
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);
        SA_Singleton<GooglePlayConnection>.instance.addEventListener("connection_result_received", OnConnectionResult);

        SA_Singleton<GooglePlayManager>.instance.addEventListener("achievement_updated", OnAchivmentUpdated);

        // Covers a session that was already connected before these listeners were added.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            OnPlayerConnected();
        }


        // Connects three seconds after start, unless a state already connecting or connected
        // cancels it.
        Invoke("ConnectPlayer", 3.0f);

        // Tracking is started before the tracker id is set; TrackingID_Android is set in the
        // inspector and is empty by default.
        SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
        SA_Singleton<AndroidGoogleAnalytics>.instance.SetTrackerID (TrackingID_Android);
    }

    /// <summary>
    /// Requests a connection only when the state is neither connecting nor connected, so a
    /// connection started by other code within the first three seconds is not requested a second
    /// time.
    /// </summary>
    void ConnectPlayer()
    {
        Debug.Log("GooglePlayManager State  -> " + GooglePlayConnection.state);

        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING || GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            CancelInvoke("ConnectPlayer");
            return;
        }

        SA_Singleton<GooglePlayConnection>.instance.connect();
    }


    void OnConnectionResult(CEvent e)
    {
        GooglePlayConnectionResult result = e.data as GooglePlayConnectionResult;
        SA_StatusBar.text = "ConnectionResul:  " + result.code.ToString();
        Debug.Log(result.code.ToString());
    }

    void OnAchivmentUpdated(CEvent e)
    {
        GooglePlayResult result = e.data as GooglePlayResult;
        // The status bar shows two lines: the achievement id first, then the result message.
        SA_StatusBar.text = "Achievment Updated: Id: " + result.achievementId + "\n status: " + result.message;
    }

    void OnPlayerConnected()
    {
        // The name is read from GooglePlayManager's player at the time of the callback, not taken
        // from the event.
        playerLabel = SA_Singleton<GooglePlayManager>.instance.player.name;
    }

    void OnPlayerDisconnected()
    {
        playerLabel = "Player disconnected";
    }

    void OnApplicationQuit()
    {
        Debug.Log("Connect Googleplay ... destruyendo");
        // Disconnects only from the connected state; in any other state the session is left as it
        // is.
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayConnection>.instance.disconnect();
        }

        // Some singletons may already be destroyed at quit, so each one's IsDestroyed flag is
        // checked before its listeners are removed.
        if (!SA_Singleton<GooglePlayConnection>.IsDestroyed)
        {
            SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
            SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_disconnected", OnPlayerDisconnected);
            SA_Singleton<GooglePlayConnection>.instance.removeEventListener("connection_result_received", OnConnectionResult);
        }

        if (!SA_Singleton<GooglePlayManager>.IsDestroyed)
        {
            SA_Singleton<GooglePlayManager>.instance.removeEventListener("achievement_updated", OnAchivmentUpdated);
        }
    }
}
