/*
 * Runs two-player races. A Photon relay and a second game start as child processes through Peer,
 * while this process's game is driven with Game.Run and the other with bob.Run, and each side's
 * output is checked. The relay is created first because it sets PHOTON_SERVER, which Peer.Game
 * passes to the second game. The using blocks kill both processes when a test ends.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	/// <summary>
	/// Picks the live bike object that has an AwakeController by its PhotonView ownership; it
	/// returns null when there is none.
	/// </summary>
	static GameObject OnlineBike(bool mine)
	{
		return Engine.Live().FirstOrDefault(g => g.GetComponent<AwakeController>() != null && g.GetComponent<PhotonView>().isMine == mine);
	}

	/// <summary>
	/// Creates the room, then presses Button_01 twice for world 1 and level 1, as the single-player
	/// path does; this game becomes master client.
	/// </summary>
	static void OpenRoom(string room)
	{
		Game.Run("type RoomName " + room, "type PlayerName Alice", "press Create", "wait 1.1", "press Button_01", "press Button_01");
	}

	[Fact]
	public void TwoPlayersJoinRaceAndOneWins()
	{
		using (Peer relay = Peer.Relay())
		using (Peer bob = Peer.Game())
		{
			string prefs = Game.Start();
			Game.Run("press Multiplayer", "press Random");
			Assert.True(View.Shown("Popup"));
			Game.Run("press Popup/Close", "type RoomName Nowhere", "press Play");
			Assert.True(View.Shown("Popup"));
			Game.Run("press Popup/Close");
			OpenRoom("Arena");
			Assert.True(PhotonNetwork.isMasterClient);
			Game.Run("press PanelLobby/Back", "wait 1.1");
			Assert.False(PhotonNetwork.inRoom);
			Game.Run("press PanelMultiplayer/Back");
			Assert.False(PhotonNetwork.connected);
			Game.Run("press Multiplayer");
			OpenRoom("Arena");

			// Creating a room name that is already taken shows a "Room not available" popup, so
			// Bob closes it and joins with Play.
			bob.Run("wait 2.5", "press Multiplayer", "type RoomName Arena", "type PlayerName Bob", "press Create", "show Popup", "press Popup/Close", "press Play");
			Assert.Contains("Room not available", bob.Output);
			Game.Run("wait 5");
			Assert.Equal("w01race01", Application.loadedLevelName);
			bob.Run("wait 0.5", "hold UpArrow 2");
			Game.Run("wait 0.5");
			GameObject remote = OnlineBike(false), mine = OnlineBike(true);
			// After Bob holds up for 2 s, his bike has moved past x = 5 here. The remote bike is
			// drawn as a sprite rather than as its skinned mesh, and no local "Motorcycle" object
			// exists online.
			Assert.True(remote.transform.position.x > 5);
			Assert.False(remote.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
			Assert.True(remote.transform.FindChild("SpriteMP_Remote").renderer.enabled);
			Assert.Equal("Bike2Skin1", mine.transform.FindChild("bikeComponents/Wheel").renderer.material.name);
			Assert.False(View.Shown("Motorcycle"));

			// Online, a fall shows PanelFall but leaves timeScale at 1. Continue replaces the bike
			// with a new object at the checkpoint (40, 0, 0).
			Game.Run("hold UpArrow 5", "hold RightArrow 1");
			Assert.True(View.Shown("PanelFall"));
			Assert.Equal(1, Time.timeScale);
			Game.Run("press Continue", "wait 0.1");
			Assert.NotSame(mine, OnlineBike(true));
			Assert.Equal(new Vector3(40, 0, 0), OnlineBike(true).transform.position);

			Game.Run("hold UpArrow 10");
			Assert.Equal("YOU WIN", View.Label("PanelOnline/Result"));
			// The loser's label is read from Bob's show output. Leaving to the main menu is
			// reported to Bob as a disconnect.
			Assert.Contains("Result: label \"YOU LOSE\"", bob.Run("wait 0.2", "show PanelOnline"));
			Game.Run("press PanelOnline/MainMenu", "wait 0.1");
			Assert.Contains("OnPlayerDisconneced", bob.Run("wait 0.2"));

			// A restart on the same prefs file fills in the room and player names used before.
			Game.Start(prefs);
			Game.Run("press Multiplayer");
			Assert.Equal("Arena", GameObject.Find("RoomName").GetComponent<UIInput>().value);
			Assert.Equal("Alice", GameObject.Find("PlayerName").GetComponent<UIInput>().value);
		}
	}

	/// <summary>
	/// Team red is sent to Bob as team=1. Setting the other player's team leaves the local one as
	/// it was. Turning PhotonRoomMngr on spawns PhotonRoom, whose view ID Bob logs, and turning it
	/// off removes it after a frame. When Alice leaves through Pause, Bob becomes master client.
	/// </summary>
	[Fact]
	public void PhotonHelpersWorkInARoom()
	{
		using (Peer relay = Peer.Relay())
		using (Peer bob = Peer.Game())
		{
			Game.Start();
			string output = Game.Run("press Multiplayer");
			Assert.Contains("SupportLogger OnConnectedToPhoton", output);
			OpenRoom("Club");
			Assert.Contains(Engine.Gui(), line => line.StartsWith("label: Time Offset: "));
			int fetched = PhotonNetwork.networkingPeer.localTime;
			Game.Run("wait 0.2", "click fetch", "wait 0.1");
			Assert.NotEqual(fetched, PhotonNetwork.networkingPeer.localTime);

			bob.Run("wait 2.5", "press Multiplayer", "type RoomName Club", "press Play");
			Game.Run("wait 5");
			bob.Run("wait 0.5");
			Assert.Equal("w01race01", Application.loadedLevelName);

			PhotonNetwork.player.SetTeam(PunTeams.Team.red);
			Assert.Equal(PunTeams.Team.red, PhotonNetwork.player.GetTeam());
			Assert.Contains("'Alice' properties team=1", bob.Run("wait 0.2"));
			PhotonPlayer other = PhotonNetwork.playerList.First(p => !p.isLocal);
			other.SetTeam(PunTeams.Team.blue);
			Assert.Equal(PunTeams.Team.blue, other.GetTeam());
			Assert.Equal(PunTeams.Team.red, PhotonNetwork.player.GetTeam());

			GameObject roomMngr = Engine.Live().First(g => g.name == "PhotonRoomMngr");
			roomMngr.SetActive(true);
			Assert.True(View.Shown("PhotonRoom"));
			Assert.Contains("PhotonRoom View ID: " + GameObject.Find("PhotonRoom").GetPhotonView().viewID, bob.Run("wait 0.2"));
			roomMngr.SetActive(false);
			Game.Run("wait 0.1");
			Assert.False(View.Shown("PhotonRoom"));

			Game.Run("press Pause", "press PanelPause/MainMenu", "wait 0.1");
			Assert.Contains("Chat: You are Master Client now.", bob.Run("wait 0.2"));
		}
	}
}
