// Stand-in for Photon PUN's PhotonNetwork, offline until a relay answers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class NetworkingPeer
{
	public int ServerTimeInMilliSeconds { get { return Environment.TickCount; } }
}

public static class PhotonNetwork
{
	public static string playerName = "";
	public static bool automaticallySyncScene, autoCleanUpPlayerObjects, isMessageQueueRunning = true;
	public static int sendRate = 20, sendRateOnSerialize = 10;
	public static NetworkingPeer networkingPeer = new NetworkingPeer();
	public static PeerState connectionStateDetailed = PeerState.PeerCreated;
	public static PhotonPlayer player;
	static List<RoomInfo> rooms = new List<RoomInfo>();

	public static bool connected { get { return false; } }
	public static bool connectedAndReady { get { return false; } }
	public static PhotonPlayer[] playerList { get { return new PhotonPlayer[0]; } }
	public static bool isMasterClient { get { return false; } }
	public static int countOfRooms { get { return rooms.Count; } }
	public static RoomInfo[] GetRoomList() { return rooms.ToArray(); }

	public static bool ConnectUsingSettings(string gameVersion) { Engine.SendToAll("OnFailedToConnectToPhoton"); return false; }
	public static void Disconnect() { }
	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers) { return false; }
	public static bool JoinRoom(string roomName) { return false; }
	public static bool JoinRandomRoom() { return false; }
	public static bool LeaveRoom() { return false; }
	public static void LoadLevel(string levelName) { Application.LoadLevel(levelName); }
	public static void FetchServerTimestamp() { }
	public static string NetworkStatsString() { return "offline"; }

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data = null)
	{
		return (GameObject)UnityEngine.Object.Instantiate(Engine.Prefab(prefabName), position, rotation);
	}

	public static void Destroy(GameObject go) { UnityEngine.Object.Destroy(go); }
	internal static void SendRpc(PhotonView view, string method, PhotonTargets target, object[] parameters) { }
	internal static void SendProperties(PhotonPlayer player, ExitGames.Client.Photon.Hashtable properties) { }
}
