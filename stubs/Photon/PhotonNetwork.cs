// Stand-in for Photon PUN's PhotonNetwork, the client of the relay in stubs/PhotonServer: it finds
// the relay through the setting PHOTON_SERVER (host:port, 127.0.0.1:5055 by default), keeps the
// lobby's room list, the room and its players, and sends and receives RPCs, network Instantiate and
// Destroy, serialized views, player properties and level loads. While connected, frames run in
// real time, so two games keep in step.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;

public class NetworkingPeer
{
	internal int serverTime, localTime = Environment.TickCount;
	public int ServerTimeInMilliSeconds { get { return serverTime + (Environment.TickCount - localTime); } }
}

// PUN's hidden kept object that runs the network once a frame.
internal class PhotonHandler : UnityEngine.MonoBehaviour
{
	void Update() { PhotonNetwork.Pump(); }
}

public static class PhotonNetwork
{
	public static bool automaticallySyncScene, autoCleanUpPlayerObjects, isMessageQueueRunning = true;
	public static int sendRate = 20, sendRateOnSerialize = 10;
	public static NetworkingPeer networkingPeer = new NetworkingPeer();
	public static PeerState connectionStateDetailed = PeerState.PeerCreated;
	public static PhotonPlayer player = new PhotonPlayer { ID = -1, isLocal = true, name = "" };

	static List<RoomInfo> rooms = new List<RoomInfo>();
	static List<PhotonPlayer> others = new List<PhotonPlayer>();
	static string roomName;
	static int masterId, lastViewId, awaiting, frames, sent, received;
	static TcpClient client;
	static StreamWriter writer;
	static ConcurrentQueue<string> inbox;
	static DateTime lastFrame;

	static PhotonNetwork() { Engine.Resetting += Close; }

	public static string playerName
	{
		get { return player.name; }
		set { player.name = value; if (connected) Send(new JsonObject { ["op"] = "name", ["name"] = value }); }
	}

	public static bool connected { get { return writer != null && player.ID > 0; } }
	public static bool connectedAndReady { get { return connected && awaiting == 0; } }
	public static bool inRoom { get { return connected && roomName != null; } }
	public static PhotonPlayer[] playerList { get { return inRoom ? others.Concat(new[] { player }).OrderBy(p => p.ID).ToArray() : new PhotonPlayer[0]; } }
	public static bool isMasterClient { get { return inRoom && masterId == player.ID; } }
	public static int countOfRooms { get { return rooms.Count; } }
	public static RoomInfo[] GetRoomList() { return rooms.ToArray(); }

	/// <summary>
	/// Unlike PUN, which reads its server settings and connects in the background, this opens a
	/// blocking TCP connection and reports a failure before returning false.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		string server = Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "127.0.0.1:5055";
		try
		{
			client = new TcpClient();
			client.Connect(server.Split(':')[0], int.Parse(server.Split(':')[1]));
		}
		catch (SocketException)
		{
			client = null;
			Debug.LogWarning("Photon: no server answers at " + server);
			Engine.SendToAll("OnFailedToConnectToPhoton");
			return false;
		}
		connectionStateDetailed = PeerState.Connecting;
		NetworkStream stream = client.GetStream();
		writer = new StreamWriter(stream) { AutoFlush = true };
		ConcurrentQueue<string> queue = inbox = new ConcurrentQueue<string>();
		StreamReader reader = new StreamReader(stream);
		new Thread(() =>
		{
			try { string line; while ((line = reader.ReadLine()) != null) queue.Enqueue(line); }
			catch (Exception) { }
			queue.Enqueue("{\"op\":\"closed\"}");
		}) { IsBackground = true }.Start();
		if (GameObject.Find("PhotonMono") == null)
		{
			GameObject handler = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(handler);
			handler.AddComponent<PhotonHandler>();
		}
		lastFrame = DateTime.Now;
		Request(new JsonObject { ["op"] = "hello", ["name"] = player.name });
		return true;
	}

	public static void Disconnect()
	{
		if (client == null) return;
		Close();
		Engine.SendToAll("OnDisconnectedFromPhoton");
	}

	static void Close()
	{
		if (client != null) client.Close();
		client = null; writer = null; roomName = null;
		player.ID = -1;
		others.Clear(); rooms.Clear();
		awaiting = 0;
		isMessageQueueRunning = true;
		connectionStateDetailed = PeerState.PeerCreated;
	}

	public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		return Request(new JsonObject { ["op"] = "create", ["room"] = roomName, ["visible"] = isVisible, ["open"] = isOpen, ["max"] = maxPlayers });
	}

	public static bool JoinRoom(string roomName) { return Request(new JsonObject { ["op"] = "join", ["room"] = roomName }); }
	public static bool JoinRandomRoom() { return Request(new JsonObject { ["op"] = "random" }); }
	public static bool LeaveRoom() { return inRoom && Request(new JsonObject { ["op"] = "leave" }); }
	public static void FetchServerTimestamp() { Request(new JsonObject { ["op"] = "time" }); }
	public static string NetworkStatsString() { return "sent " + sent + " and received " + received + " messages"; }

	public static void LoadLevel(string levelName)
	{
		// The level goes out once as a game message, so only players in the room at that moment
		// follow. PUN keeps it in the room's properties, which players who join later also get.
		if (automaticallySyncScene && isMasterClient) SendGame(new JsonObject { ["t"] = "load", ["name"] = levelName });
		Application.LoadLevel(levelName);
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data = null)
	{
		if (!inRoom) { Debug.LogError("PhotonNetwork.Instantiate " + prefabName + ": not in a room"); return null; }
		int viewId = player.ID * 1000 + (++lastViewId);
		SendGame(new JsonObject { ["t"] = "inst", ["prefab"] = prefabName, ["pos"] = Encode(position), ["rot"] = Encode(rotation), ["view"] = viewId, ["data"] = Encode(data) });
		return Spawn(prefabName, position, rotation, viewId, player, data);
	}

	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int viewId, PhotonPlayer owner, object[] data)
	{
		GameObject go = Engine.Instantiate(Engine.Prefab(prefabName), position, rotation, copy =>
		{
			PhotonView view = copy.GetComponent<PhotonView>();
			view.viewID = viewId;
			view.ownerId = owner.ID;
			view.instantiationData = data;
		});
		go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(owner));
		return go;
	}

	/// <summary>
	/// No ownership check is made here. PUN logs an error and keeps the object when the caller
	/// neither owns the view nor, as master client, holds a scene view.
	/// </summary>
	public static void Destroy(GameObject go)
	{
		PhotonView view = go.GetPhotonView();
		if (view != null && inRoom) SendGame(new JsonObject { ["t"] = "destroy", ["view"] = view.viewID });
		UnityEngine.Object.Destroy(go);
	}

	internal static void SendRpc(PhotonView view, string method, PhotonTargets target, object[] parameters)
	{
		SendGame(new JsonObject { ["t"] = "rpc", ["view"] = view.viewID, ["method"] = method, ["args"] = Encode(parameters) });
	}

	internal static void SendProperties(PhotonPlayer who, ExitGames.Client.Photon.Hashtable properties)
	{
		if (!who.isLocal || !connected) return;
		JsonObject props = new JsonObject();
		foreach (KeyValuePair<object, object> p in properties) props[p.Key.ToString()] = Encode(p.Value);
		Send(new JsonObject { ["op"] = "props", ["props"] = props });
	}

	// ---- the wire ----

	static bool Request(JsonObject message)
	{
		if (writer == null) return false;
		awaiting++;
		Send(message);
		return true;
	}

	static void Send(JsonObject message)
	{
		try { writer.WriteLine(message.ToJsonString()); sent++; }
		catch (IOException) { }
	}

	static void SendGame(JsonObject message)
	{
		if (inRoom) Send(new JsonObject { ["op"] = "send", ["msg"] = message });
	}

	/// <summary>Once a frame: paces the frame to real time, waits for answers to requests, handles what came.</summary>
	internal static void Pump()
	{
		if (client == null) return;
		double elapsed = (DateTime.Now - lastFrame).TotalMilliseconds;
		if (elapsed < Engine.FrameTime * 1000) Thread.Sleep((int)(Engine.FrameTime * 1000 - elapsed));
		lastFrame = DateTime.Now;
		ConcurrentQueue<string> queue = inbox;
		DateTime until = DateTime.Now.AddSeconds(2);
		while (awaiting > 0 && queue.IsEmpty && DateTime.Now < until) Thread.Sleep(1);
		string line;
		while (isMessageQueueRunning && inbox == queue && queue.TryDequeue(out line))
		{
			received++;
			Handle(JsonNode.Parse(line).AsObject());
		}
		// PUN paces serialization by real time at sendRateOnSerialize per second, but here frames
		// are counted. A rate of 10 means every third frame, and 20 or more means every frame,
		// since 30/20 rounds down to 1.
		if (inRoom && ++frames % Math.Max(1, 30 / sendRateOnSerialize) == 0) Serialize();
	}

	static PhotonPlayer Player(int id) { return id == player.ID ? player : others.FirstOrDefault(p => p.ID == id); }

	static PhotonPlayer ReadPlayer(JsonNode node)
	{
		PhotonPlayer p = Player((int)node["id"]) ?? new PhotonPlayer { ID = (int)node["id"] };
		if (p == player) return p;
		p.name = (string)node["name"];
		foreach (KeyValuePair<string, JsonNode> prop in node["props"].AsObject()) p.customProperties[prop.Key] = Decode((string)prop.Value);
		return p;
	}

	static void Handle(JsonObject m)
	{
		switch ((string)m["op"])
		{
			case "welcome":
				awaiting--;
				player.ID = (int)m["id"];
				playerName = player.name;
				FetchedTime((int)m["time"]);
				connectionStateDetailed = PeerState.JoinedLobby;
				Engine.SendToAll("OnConnectedToPhoton");
				Engine.SendToAll("OnJoinedLobby");
				break;
			case "rooms":
				rooms = m["rooms"].AsArray().Select(r => new RoomInfo { name = (string)r["name"] }).ToList();
				break;
			case "joined":
				awaiting--;
				roomName = (string)m["room"];
				masterId = (int)m["master"];
				others = m["players"].AsArray().Select(ReadPlayer).Where(p => p != player).ToList();
				connectionStateDetailed = PeerState.Joined;
				Debug.Log("Photon: in room " + roomName + " with " + playerList.Length + " player(s)");
				Engine.SendToAll("OnJoinedRoom");
				break;
			case "failed":
				awaiting--;
				Debug.Log("Photon: " + m["what"] + " failed");
				Engine.SendToAll((string)m["what"] == "create" ? "OnPhotonCreateRoomFailed" : (string)m["what"] == "random" ? "OnPhotonRandomJoinFailed" : "OnPhotonJoinRoomFailed");
				break;
			case "entered":
				PhotonPlayer entered = ReadPlayer(m["player"]);
				others.Add(entered);
				Engine.SendToAll("OnPhotonPlayerConnected", entered);
				break;
			case "player":
				PhotonPlayer changed = ReadPlayer(m["player"]);
				if (changed != player) Debug.Log("Photon: player " + changed + " properties " + string.Join(", ", changed.customProperties.Select(p => p.Key + "=" + p.Value)));
				break;
			case "gone":
				PhotonPlayer gone = Player((int)m["id"]);
				others.Remove(gone);
				masterId = (int)m["master"];
				if (autoCleanUpPlayerObjects) foreach (PhotonView v in Views().Where(v => v.ownerId == gone.ID)) UnityEngine.Object.Destroy(v.gameObject);
				Engine.SendToAll("OnPhotonPlayerDisconnected", gone);
				if ((bool)m["switched"]) Engine.SendToAll("OnMasterClientSwitched", Player(masterId));
				break;
			case "left":
				awaiting--;
				roomName = null;
				others.Clear();
				connectionStateDetailed = PeerState.JoinedLobby;
				Engine.SendToAll("OnLeftRoom");
				break;
			case "time":
				awaiting--;
				FetchedTime((int)m["time"]);
				break;
			case "closed":
				Disconnect();
				break;
			case "game":
				HandleGame(m["msg"].AsObject());
				break;
		}
	}

	static void FetchedTime(int serverTime)
	{
		networkingPeer.serverTime = serverTime;
		networkingPeer.localTime = Environment.TickCount;
	}

	static IEnumerable<PhotonView> Views() { return Engine.Live().SelectMany(go => go.GetComponents<PhotonView>()).ToArray(); }

	static PhotonView View(JsonNode id) { return Views().FirstOrDefault(v => v.viewID == (int)id); }

	static void HandleGame(JsonObject m)
	{
		PhotonPlayer sender = Player((int)m["from"]);
		PhotonView view = m["view"] == null ? null : View(m["view"]);
		switch ((string)m["t"])
		{
			case "load":
				isMessageQueueRunning = false;
				Application.LoadLevel((string)m["name"]);
				break;
			case "inst":
				Spawn((string)m["prefab"], (Vector3)Decode((string)m["pos"]), (Quaternion)Decode((string)m["rot"]), (int)m["view"], sender, (object[])Decode((string)m["data"]));
				break;
			case "destroy":
				if (view != null) UnityEngine.Object.Destroy(view.gameObject);
				break;
			case "rpc":
				if (view != null) CallRpc(view, (string)m["method"], (object[])Decode((string)m["args"]));
				else Debug.LogWarning("Photon: RPC " + m["method"] + " for a view that is not here: " + m["view"]);
				break;
			case "ser":
				if (view == null) break;
				PhotonStream stream = new PhotonStream { isWriting = false };
				foreach (object o in (object[])Decode((string)m["data"])) stream.SendNext(o);
				Observe(view, stream, sender);
				break;
		}
	}

	/// <summary>
	/// A method that no component has, or that lacks [RPC], is skipped without a word, where PUN
	/// logs an error naming the view and the method.
	/// </summary>
	static void CallRpc(PhotonView view, string method, object[] args)
	{
		foreach (UnityEngine.MonoBehaviour mb in view.gameObject.GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.IsDefined(typeof(RPC), true)) m.Invoke(mb, args);
		}
	}

	/// <summary>
	/// Every MonoBehaviour on the object with OnPhotonSerializeView is called, not only the
	/// component the view observes, as in PUN.
	/// </summary>
	static void Observe(PhotonView view, PhotonStream stream, PhotonPlayer sender)
	{
		foreach (UnityEngine.MonoBehaviour mb in view.gameObject.GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(mb, new object[] { stream, new PhotonMessageInfo(sender) });
		}
	}

	static void Serialize()
	{
		foreach (PhotonView view in Views().Where(v => v.ownerId == player.ID && v.gameObject.activeInHierarchy))
		{
			PhotonStream stream = new PhotonStream { isWriting = true };
			Observe(view, stream, player);
			if (stream.data.Count > 0) SendGame(new JsonObject { ["t"] = "ser", ["view"] = view.viewID, ["data"] = Encode(stream.data.ToArray()) });
		}
	}

	// ---- values: ints, floats, strings, bools, bytes, vectors, rotations and arrays of them ----

	static string F(float f) { return f.ToString("R", CultureInfo.InvariantCulture); }

	static string Encode(object v)
	{
		if (v == null) return "n:";
		if (v is object[]) return "a:" + new JsonArray(((object[])v).Select(o => (JsonNode)JsonValue.Create(Encode(o))).ToArray()).ToJsonString();
		if (v is int) return "i:" + v;
		if (v is float) return "f:" + F((float)v);
		if (v is byte) return "b:" + v;
		if (v is bool) return "o:" + v;
		if (v is Vector2) { Vector2 a = (Vector2)v; return "v2:" + F(a.x) + ";" + F(a.y); }
		if (v is Vector3) { Vector3 a = (Vector3)v; return "v3:" + F(a.x) + ";" + F(a.y) + ";" + F(a.z); }
		if (v is Quaternion) { Quaternion a = (Quaternion)v; return "q:" + F(a.x) + ";" + F(a.y) + ";" + F(a.z) + ";" + F(a.w); }
		// Any other type is sent as its text and decoded back as a string, not as the type that
		// was sent.
		return "s:" + v;
	}

	static object Decode(string s)
	{
		int colon = s.IndexOf(':');
		string kind = s.Substring(0, colon), text = s.Substring(colon + 1);
		float[] f = kind.StartsWith("v") || kind == "q" ? text.Split(';').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray() : null;
		switch (kind)
		{
			case "n": return null;
			case "a": return JsonNode.Parse(text).AsArray().Select(n => Decode((string)n)).ToArray();
			case "i": return int.Parse(text);
			case "f": return float.Parse(text, CultureInfo.InvariantCulture);
			case "b": return byte.Parse(text);
			case "o": return bool.Parse(text);
			case "v2": return new Vector2(f[0], f[1]);
			case "v3": return new Vector3(f[0], f[1], f[2]);
			case "q": return new Quaternion(f[0], f[1], f[2], f[3]);
			default: return text;
		}
	}
}
