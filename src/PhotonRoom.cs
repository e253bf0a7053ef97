/*
 * Runs a two-player room. The creating client makes the room on enable. When another player joins,
 * the master client sends its world and level by RPC, shows the loading message, and loads the
 * race level four seconds later. A joining client only shows the loading message after half a
 * second; PhotonNetwork.LoadLevel on the master, with automaticallySyncScene set by PhotonLobby,
 * is what moves it to the race scene.
 */
using UnityEngine;

public class PhotonRoom : MonoBehaviour {

	public bool isJoining;
	private PhotonView view;

	public void OnEnable()
	{
		view = GetComponent<PhotonView>();
        Debug.Log("PhotonRoom View ID: " + view.viewID);

        if (!isJoining)
        {
            string _roomName = GameManager.getPtr().getRoomName();

            // The room is created visible and open, with a limit of 2 players.
            PhotonNetwork.CreateRoom(_roomName, true, true, 2);

            Debug.Log("PhotonRoom. Room Created: " + _roomName);
        }
        else
        {
			Invoke("ShowLoadingMSG", 0.5f);
        }
    }

    string getLevelName()
    {
        string levelName = "w";

        int localWorld = GameManager.getPtr().getSelectedWorld();

        // Pads the number to two digits, so world 3 and level 12 give w03race12.
        levelName += ((localWorld > 9) ? localWorld.ToString() : "0" + localWorld.ToString());

        levelName += "race";

        int localLevel = GameManager.getPtr().getSelectedLevel();

        levelName += ((localLevel > 9) ? localLevel.ToString() : "0" + localLevel.ToString());

        return levelName;
    }


	public void OnPhotonPlayerConnected(PhotonPlayer player)
	{
        //SERVER CONTROLLED LEVEL LOAD ************************************

        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("PhotonRoom. MasterClient has detected an incoming connection.");

            int world = GameManager.getPtr().getSelectedWorld();
            int level = GameManager.getPtr().getSelectedLevel();

            Vector2 wl = new Vector2(world, level);

            Debug.Log("PhotonRoom. Mandando RPC.");

            // The Vector2 carries both ints as floats; SetWorldLevel casts them back.
            view.RPC("SetWorldLevel", PhotonTargets.Others, wl);

			ShowLoadingMSG();

			Debug.Log("Loading Race Level.");

			Invoke("LoadLevel", 4.0f);          

        }
		else
		{
			Debug.Log("PhotonRoom. NOT MasterClient has connected.");
		}
    }

    void LoadLevel()
    {
        // Incoming messages are held during the scene change; PhotonPlay.OnLevelWasLoaded turns
        // the queue back on.
        PhotonNetwork.isMessageQueueRunning = false;
        PhotonNetwork.LoadLevel(getLevelName());
    }

    [RPC]
    void SetWorldLevel(Vector2 wl)
    {
        Debug.Log("PhotonRoom. WORLD LEVEL RECIBIDO");

        GameManager.getPtr().setSelectedWorld((int)wl.x);
        GameManager.getPtr().setSelectedLevel((int)wl.y);
    }

	void ShowLoadingMSG()
	{
		// Reaches every component under the root that has a ShowLoadingMsg method, such as
		// LoadingMsg.
		transform.root.BroadcastMessage("ShowLoadingMsg");
	}
}
