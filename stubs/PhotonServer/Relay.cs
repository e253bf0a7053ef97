// Stand-in for Photon's server: a relay on loopback for two-player rooms. Each line is a JSON
// message. It names players, keeps the rooms (the first player in a room is its master, and the
// next one takes over when the master leaves), pushes the room list to players outside rooms,
// forwards game messages to the others in a room and tells the time. The port comes from the
// setting PHOTON_PORT (or the first argument), 5055 by default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

public class Relay
{
	class Player { public int id; public string name = ""; public JsonObject props = new JsonObject(); public Room room; public StreamWriter writer; }
	class Room { public string name; public int max; public bool open, visible; public List<Player> players = new List<Player>(); }

	static readonly object gate = new object();
	static readonly List<Player> players = new List<Player>();
	static readonly List<Room> rooms = new List<Room>();
	static int nextId;

	public static void Main(string[] args)
	{
		int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PHOTON_PORT") ?? "5055");
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("Photon relay on 127.0.0.1:" + port);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => Serve(client)) { IsBackground = true }.Start();
		}
	}

	static void Serve(TcpClient client)
	{
		Player me = new Player();
		NetworkStream stream = client.GetStream();
		me.writer = new StreamWriter(stream) { AutoFlush = true };
		StreamReader reader = new StreamReader(stream);
		// Ids count up over the relay's whole run and stay with a connection through every room it
		// enters, while Photon gives actor numbers per room, starting from 1.
		lock (gate) { me.id = ++nextId; players.Add(me); }
		try
		{
			string line;
			while ((line = reader.ReadLine()) != null)
				lock (gate) Handle(me, JsonNode.Parse(line).AsObject());
		}
		catch (IOException) { }
		lock (gate)
		{
			Leave(me);
			players.Remove(me);
			Console.WriteLine("player " + me.id + " gone");
		}
		client.Close();
	}

	static void Send(Player to, JsonObject message)
	{
		try { to.writer.WriteLine(message.ToJsonString()); } catch (IOException) { }
	}

	static JsonObject Describe(Player p) { return new JsonObject { ["id"] = p.id, ["name"] = p.name, ["props"] = p.props.DeepClone() }; }

	static void Handle(Player me, JsonObject m)
	{
		string op = (string)m["op"];
		switch (op)
		{
			case "hello":
				me.name = (string)m["name"] ?? "";
				Send(me, new JsonObject { ["op"] = "welcome", ["id"] = me.id, ["time"] = Environment.TickCount });
				Send(me, RoomList());
				break;
			case "name":
				me.name = (string)m["name"];
				if (me.room != null) ToRoom(me.room, me, new JsonObject { ["op"] = "player", ["player"] = Describe(me) });
				break;
			case "props":
				// A property sent as null stays under its key with a null value, while Photon
				// removes a property that is set to null.
				foreach (KeyValuePair<string, JsonNode> p in m["props"].AsObject()) me.props[p.Key] = p.Value?.DeepClone();
				if (me.room != null) ToRoom(me.room, null, new JsonObject { ["op"] = "player", ["player"] = Describe(me) });
				break;
			case "create":
				Room room = rooms.FirstOrDefault(r => r.name == (string)m["room"]);
				if (room != null || me.room != null) { Send(me, new JsonObject { ["op"] = "failed", ["what"] = "create" }); break; }
				room = new Room { name = (string)m["room"], max = (int)m["max"], open = (bool)m["open"], visible = (bool)m["visible"] };
				rooms.Add(room);
				Join(me, room);
				break;
			case "join":
			case "random":
				// A max of 0 makes `r.players.Count < r.max` false, so no one can join such a
				// room, by name or at random, while Photon reads 0 as no limit; its creator still
				// gets in, since create checks no max.
				Room target = rooms.FirstOrDefault(r => (op == "random" || r.name == (string)m["room"]) && r.open && r.players.Count < r.max && (op == "join" || r.visible));
				if (target == null || me.room != null) Send(me, new JsonObject { ["op"] = "failed", ["what"] = op });
				else Join(me, target);
				break;
			case "leave":
				Leave(me);
				Send(me, new JsonObject { ["op"] = "left" });
				Send(me, RoomList());
				break;
			case "time":
				Send(me, new JsonObject { ["op"] = "time", ["time"] = Environment.TickCount });
				break;
			case "send":
				if (me.room == null) break;
				JsonObject game = (JsonObject)m["msg"].DeepClone();
				game["from"] = me.id;
				ToRoom(me.room, me, new JsonObject { ["op"] = "game", ["msg"] = game });
				break;
		}
	}

	static void Join(Player me, Room room)
	{
		room.players.Add(me);
		me.room = room;
		ToRoom(room, me, new JsonObject { ["op"] = "entered", ["player"] = Describe(me) });
		Send(me, new JsonObject { ["op"] = "joined", ["room"] = room.name, ["master"] = room.players[0].id, ["players"] = new JsonArray(room.players.Select(p => (JsonNode)Describe(p)).ToArray()) });
		Lobby();
	}

	static void Leave(Player me)
	{
		Room room = me.room;
		if (room == null) return;
		me.room = null;
		int master = room.players[0].id;
		room.players.Remove(me);
		if (room.players.Count == 0) rooms.Remove(room);
		else ToRoom(room, null, new JsonObject { ["op"] = "gone", ["id"] = me.id, ["master"] = room.players[0].id, ["switched"] = master != room.players[0].id });
		Lobby();
	}

	static void ToRoom(Room room, Player except, JsonObject message)
	{
		foreach (Player p in room.players.Where(p => p != except)) Send(p, (JsonObject)message.DeepClone());
	}

	static JsonObject RoomList()
	{
		JsonArray list = new JsonArray(rooms.Where(r => r.visible).Select(r => (JsonNode)new JsonObject { ["name"] = r.name }).ToArray());
		return new JsonObject { ["op"] = "rooms", ["rooms"] = list };
	}

	static void Lobby()
	{
		foreach (Player p in players.Where(p => p.room == null)) Send(p, RoomList());
	}
}
