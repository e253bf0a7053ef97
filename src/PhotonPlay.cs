using UnityEngine;

/// <summary>
/// Spawns the local bike in a race scene and turns Photon room events into race results.
/// </summary>
public class PhotonPlay : Photon.MonoBehaviour {

    public GameObject[] playerPrefabs;
    public GameObject singlePlayer;
    GameObject spawned;

    public PhotonPlay(){}

    /// <summary>
    /// Called when the object is alive and prefabs are loaded.
    /// </summary>
    public void Awake()
    {
    }

    public void OnLevelWasLoaded(int level)
    {
        // Fixed view id so this scene object's RPCs, YouLose included, resolve to the same view on
        // both clients.
        photonView.viewID = 3;

        // Without a Photon connection the race runs offline: the single-player object is enabled
        // and this one turned off.
        if (!PhotonNetwork.connected)
        {
            Debug.Log("SINGLEPLAYER");
            singlePlayer.SetActive(true);
            this.gameObject.SetActive(false);

            return;
        }
        // Resumes the message queue that PhotonRoom.LoadLevel paused, so network messages held
        // during the scene load are now processed.
        PhotonNetwork.isMessageQueueRunning = true;
        SpawnMyBike();

        ShowPubli();
    }

    public void SpawnMyBike()
    {
        int selectedBike = GameManager.getPtr().getSelectedBike();

        // Order must match the reading in NetworkBike.OnPhotonInstantiate: bike, bike skin,
        // character.
        object[] instantiationData = { selectedBike, GameManager.getPtr().getSelectedBikeSkin(), GameManager.getPtr().getSelectedCharacter()};

        // The prefab is looked up by name, so each entry in playerPrefabs must be loadable by
        // Photon under that name, indexed by the selected bike.
        spawned = PhotonNetwork.Instantiate(playerPrefabs[selectedBike].name, LevelManager.getPtr().getRespawnPosition(), transform.rotation, 0, instantiationData);
    }

    public void OnMasterClientSwitched(PhotonPlayer player)
    {
        Debug.Log("OnMasterClientSwitched: " + player);

        string message;
        InRoomChat chatComponent = GetComponent<InRoomChat>();  // if we find a InRoomChat component, we print out a short message
        if (chatComponent != null)
        {
            if (player.isLocal)
                message = "You are Master Client now.";
            else
                message = player.name + " is Master Client now.";


            chatComponent.AddLine(message);    // the Chat method is a RPC. as we don't want to send an RPC and neither create a PhotonMessageInfo, lets call AddLine()
        }
    }

    public void OnLeftRoom()
    {
        Debug.Log("OnLeftRoom (local)");
    }

    public void ShowPubli()
    {
        Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();
    }

    /// <summary>Called when the local server is not connected (anymore) to a Photon Cloud.</summary>
    public void OnDisconnectedFromPhoton()
    {
        Debug.Log("OnDisconnectedFromPhoton");
    }

	/// <summary>Called when a remote player instantiated its frequent-update object with me. Use it to setup synchronization and remote control.</summary>
	/// <remarks>
	/// Setup instantiated GameObjects with the info in PhotonMessageInfo.
	/// The sender of the message can be found in PhotonMessageInfo.sender.
	/// </remarks>
    public void OnPhotonInstantiate(PhotonMessageInfo info)
	{
        Debug.Log("OnPhotonInstantiate " + info.sender);    // you could use this info to store this or react
	}

	/// <summary>A new player just connected to the server (or rather the relay server) and is ready for the game logic.</summary>
	public void OnPhotonPlayerConnected(PhotonPlayer player)
	{
		Debug.Log("OnPhotonPlayerConnected: " + player);

        // Restores normal game speed when the other player joins, in case time was stopped while
        // waiting.
        Time.timeScale = 1.0f;
	}

	/// <summary>Called when another player left the room or became inactive. Check otherPlayer.isInactive.</summary>
	/// <remarks>
	/// If another player leaves the room or if the server detects a lost connection, this callback will be used to notify your game logic.
	/// 
	/// Depending on the room's setup, players may become inactive, which means they may return and retake their spot in the room.
	/// In such cases, the Player Object is not destroyed. This callback is still useful to know when someone leaves the room (no matter if
	/// destroyed or inactive).
	/// </remarks>
	public void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
        // A leaving opponent ends the race through LevelManager.End with false.
        Debug.Log("OnPlayerDisconneced: " + player);

        LevelManager.getPtr().End(false);
	}

	/// <summary>Called when something causes the connection to fail (after PhotonNetwork.ConnectUsingSettings), even after all servers were tried.</summary>
	public void OnFailedToConnectToPhoton()
	{
		Debug.Log("OnFailedToConnectToPhoton");
	}

    /// <summary>
    /// Only tells the opponent when the room holds exactly two players; alone, nothing is sent.
    /// </summary>
    public void YouWin()
    {
        if (PhotonNetwork.playerList.Length == 2)
            GetComponent<PhotonView>().RPC("YouLose", PhotonTargets.Others, new object[0]);
    }

    /// <summary>
    /// Runs on the other client when this one wins, ending that client's race with End(true).
    /// </summary>
    [RPC]
    void YouLose()
    {
        LevelManager.getPtr().End(true);
    }
}
