// Stand-in for Photon PUN, the client of the two-player relay: connection state, rooms, players,
// views with RPCs and serialization, network Instantiate and Destroy, level sync. It talks to the
// relay in stubs/PhotonServer through PhotonNetwork.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Its indexer is Dictionary's, which throws on a missing key; Photon's own Hashtable gives
	/// null instead.
	/// </summary>
	public class Hashtable : Dictionary<object, object> { }
}

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public enum PeerState { PeerCreated, Connecting, JoinedLobby, Joined }

/// <summary>
/// Only Others exists here, and SendRpc ignores the target; PUN also has All, MasterClient and
/// buffered targets.
/// </summary>
public enum PhotonTargets { Others }

[AttributeUsage(AttributeTargets.Method)]
public class RPC : Attribute { }

public class RoomInfo
{
	public string name;
}

public class PhotonPlayer
{
	public int ID;
	public string name;
	public bool isLocal;
	public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

	public void SetCustomProperties(ExitGames.Client.Photon.Hashtable properties)
	{
		foreach (KeyValuePair<object, object> p in properties) customProperties[p.Key] = p.Value;
		PhotonNetwork.SendProperties(this, properties);
	}

	public override string ToString() { return "#" + ID + " '" + name + "'"; }
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender;
	public PhotonMessageInfo(PhotonPlayer sender) { this.sender = sender; }
}

public class PhotonStream
{
	public bool isWriting;
	internal Queue<object> data = new Queue<object>();
	public void SendNext(object obj) { data.Enqueue(obj); }
	public object ReceiveNext() { return data.Dequeue(); }
}

public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;
	public int ownerId;
	public object[] instantiationData;
	// A scene's view belongs to the master client; an instantiated one to the player who made it.
	public bool isMine { get { return ownerId == 0 ? !PhotonNetwork.connected || PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; } }

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.SendRpc(this, methodName, target, parameters);
	}
}

public static class PhotonViewExtensions
{
	public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}

public class PunTeams
{
	public enum Team : byte { none, red, blue }
}

public class InRoomChat : UnityEngine.MonoBehaviour
{
	public List<string> messages = new List<string>();
	public void AddLine(string newLine) { messages.Add(newLine); Debug.Log("Chat: " + newLine); }
}

public class SupportLogging : UnityEngine.MonoBehaviour
{
	public bool LogTrafficStats;

	void Start()
	{
		if (LogTrafficStats) Repeat();
	}

	void OnConnectedToPhoton() { Debug.Log("SupportLogger OnConnectedToPhoton, " + PhotonNetwork.NetworkStatsString()); }
	void OnJoinedRoom() { Debug.Log("SupportLogger OnJoinedRoom with " + PhotonNetwork.playerList.Length + " player(s)"); }

	void Repeat() { Invoke("LogStats", 10); }

	void LogStats()
	{
		Debug.Log("SupportLogger " + PhotonNetwork.NetworkStatsString());
		Repeat();
	}
}
