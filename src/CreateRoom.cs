/*
 * Runs a menu button that, on release, joins a random room, joins a named room or creates one
 * through PhotonNetwork, depending on tipo. Each action first checks the room list and shows popup
 * if the check fails. On success it saves both input names to PlayerPrefs, which Start restores,
 * and sets myPhotonRoom.isJoining to true for joins and false for creation. Creation also stores
 * the room name in GameManager and plays a camera animation before world selection opens.
 */
using UnityEngine;

public class CreateRoom : MonoBehaviour {

	public enum ARoom { rRandom, rPlay, rCreate }; // Random , Play, Create

	public ARoom tipo;
	public UIInput inputRoom;
	public UIInput inputUser;
	public GameObject popup;

	public PhotonRoom myPhotonRoom;

	PanelsManager panelMngrScr;

	void ShowPanelSelectWorld() 
	{
		panelMngrScr.PanelSelectWorld.SetActive(true);
	}

	void ShowPanelLobby()
	{
		panelMngrScr.PanelMultiplayer.SetActive(false);
		panelMngrScr.PanelLobby.SetActive(true);
	}

	void Start () 
	{
		LoadInputvalues();

		// panelMngrScr is set only here, so the panel methods depend on Start having run before
		// any press.
		panelMngrScr = GameObject.Find ("PanelsMngr").GetComponent<PanelsManager>();
	}

	void OnPress(bool isDown)
	{
		// Only the release acts; the press-down call returns at once.
		if(isDown) return;

		switch(tipo)
		{
			case ARoom.rRandom:
				JoinRandom();
				break;
			case ARoom.rPlay:
				JoinRoom();
				break;
			case ARoom.rCreate:
				CreateRooms();
				break;
		}
	}

	void JoinRandom()
	{
		if(PhotonNetwork.countOfRooms > 0)
		{
			PhotonNetwork.JoinRandomRoom();
			myPhotonRoom.isJoining = true; 
			PhotonNetwork.playerName = inputUser.value;

			SaveInputvalues();
			ShowPanelLobby();
		}
		else
		{
			popup.SetActive(true);
		}
	}

	void JoinRoom()
	{
		string roomName = inputRoom.value;
		bool exist = false;

		RoomInfo[] roomList = PhotonNetwork.GetRoomList();
		for(int i=0; i < roomList.Length; i++)
		{
			// C# string == is an exact, case-sensitive match, so "Room1" does not find "room1".
			if(roomList[i].name == roomName)
			{
				exist = true;
				break;
			}
		}

		if(exist)
		{
			PhotonNetwork.JoinRoom(roomName);
			PhotonNetwork.playerName = inputUser.value;

			SaveInputvalues();

			myPhotonRoom.isJoining = true; 
			ShowPanelLobby();
		}
		else
		{
			popup.SetActive(true);
		}
	}

	void CreateRooms()
	{
		string roomName = inputRoom.value;
		bool exist = false;

		RoomInfo[] roomList = PhotonNetwork.GetRoomList();
		for(int i=0; i < roomList.Length; i++)
		{
			if(roomList[i].name == roomName)
			{
				exist = true;
				break;
			}
		}

		if(!exist)
		{
			GameManager.getPtr().setRoomName(roomName);

			myPhotonRoom.isJoining = false; 
			PhotonNetwork.playerName = inputUser.value;
			SaveInputvalues();

			// Invoke looks the method up by name, so renaming ShowPanelSelectWorld stops this
			// one-second delayed call without a compile error.
			Invoke("ShowPanelSelectWorld", 1);

			panelMngrScr.PanelMultiplayer.SetActive(false);
			
			Camera.main.animation.clip = panelMngrScr.moveToPlayGame;
			Camera.main.animation["MoveToPlayGame"].speed = 1; 
			Camera.main.animation.Play();
		}
		else
		{
			popup.SetActive(true);
		}
	}

	void SaveInputvalues()
	{
		PlayerPrefs.SetString("RoomName", inputRoom.value);  
		PlayerPrefs.SetString("PlayerName", inputUser.value);  
	}

	void LoadInputvalues()
	{
		// The defaults apply only until a first successful action has saved values.
		inputRoom.value = PlayerPrefs.GetString("RoomName", "ROOM NAME");  
		inputUser.value = PlayerPrefs.GetString("PlayerName", "PLAYER NAME");  
	}
}
