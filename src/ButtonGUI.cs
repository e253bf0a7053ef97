/*
 * Drives the front-end menu buttons from one component. _iAm picks each button's role. Start and
 * OnEnable set lock, toggle and label state from GameManager progress and settings, Update keeps
 * the two control-mode buttons tinted, and OnPress acts on release. Navigation swaps panels held
 * by the PanelsManager found in Start, while the main camera plays a named clip forward to go
 * deeper or backward to return. Panels reached through a camera move are shown by a 1 s Invoke, so
 * they appear after the move has begun. World, level and scene choices are written to GameManager
 * and read back when a scene is loaded.
 */
using UnityEngine;
using System;

public class ButtonGUI : MonoBehaviour {
		
	/// <summary>
	/// Role of this button. Every switch below branches on it, and the two mode buttons also store
	/// it in GameManager as the game mode.
	/// </summary>
	public Buttons 				   _iAm;
	/// <summary>
	/// Read only by eGoToScene and ePersonalize. It gives a build index to load, the multiplayer
	/// panel, or the personalize step to move to.
	/// </summary>
	public GameManager.Scenes 	   _sceneToChange;
	
	
	/// <summary>
	/// Found by object name in Start; OnPress and the Show helpers need it set before they run.
	/// </summary>
	private PanelsManager		   panelMngrScr;
	private GameObject			   loadingMsg;

	/// <summary>
	/// When true, world and level buttons open regardless of saved progress.
	/// </summary>
	private bool unlockAll = false;
	
	public enum Buttons{
		eGoToScene,
		eQuickGame,
		eChampionship,
		eSettings,
		eBack,
		eWorld,
		eLevel,
		eWorldLogo,
		eGameMode,
		eOptionVolume,
		eOptionVibration,
		eAccelerometerControl,
		eGamePadMode,
		ePlay,
		ePopup,
		ePersonalize
	};
	
#region Funciones para que se accione el moveToPlayGame de manera sincronizada
	
	/// <summary>
	/// These helpers are called through Invoke by string name, so renaming one breaks its Invoke
	/// call without a compile error.
	/// </summary>
	void ShowPanelMainMenu(){
				
		panelMngrScr.PanelMainmenu.SetActive(true);
	}
	
	void ShowPanelPersonalize(){
		panelMngrScr.PanelPersonalize.SetActive(true);
	}
	
	void ShowPanelSelectCharacter(){
		panelMngrScr.PanelSelectCharacter.SetActive(true);
	}
	
	void ShowPanelSelectBike(){
		panelMngrScr.PanelSelectBike.SetActive(true);
	}
	
	void ShowPanelSelectWorld(){
		
		panelMngrScr.PanelSelectWorld.SetActive(true);
	}
	
	void ShowPanelMultiplayer(){
		
		panelMngrScr.PanelMultiplayer.SetActive(true);
	}

	/// <summary>
	/// Public, and invoked by name from OnEnable one second after an accelerometer button is
	/// enabled.
	/// </summary>
	public void ShowPubli(){
		Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();
	}
	
#endregion
	
	/// <summary>
	/// Runs once, after the first OnEnable, to cache the panel manager and set the initial look of
	/// the world, level, toggle, control-mode, label and logo buttons.
	/// </summary>
	void Start(){
		
		panelMngrScr = GameObject.Find("PanelsMngr").GetComponent<PanelsManager>();
		switch(_iAm){
		
		case Buttons.eWorld:
			// Characters 7 and 8 of the object name hold the world number. A name shorter than 9
			// characters, or non-digits there, makes Substring or Convert.ToInt32 throw. Example:
			// with world 2 reached, a world-3 button shows its padlock and has its collider off,
			// so it cannot be pressed.
			if(Convert.ToInt32(gameObject.name.Substring(7,2)) <= GameManager.getPtr().getWorld()){
				transform.FindChild("candado").gameObject.SetActive(false);
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			else{
				transform.FindChild("candado").gameObject.SetActive(true);
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}

			// Any of these lifts the lock: the unlock flag, a mode other than championship, or a
			// Photon connection. Only offline championship follows progress.
			if(unlockAll || GameManager.getPtr().getMode()!=Buttons.eChampionship || PhotonNetwork.connected){
				transform.FindChild("candado").gameObject.SetActive(false);
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			break;
			
		case Buttons.eLevel:
			int iLevel = Convert.ToInt32(gameObject.name.Substring(7,2));
			Debug.Log("WPrev: "+GameManager.getPtr().getSelectedWorld());
			// A selected world below the reached world opens all its levels, and the reached world
			// opens levels up to the reached level. A later world stays locked. Example: with
			// world 2 level 4 reached, level 7 of world 1 is open, level 5 of world 2 is locked,
			// and every level of world 3 is locked.
			if(GameManager.getPtr().getSelectedWorld() < GameManager.getPtr().getWorld()){
				transform.FindChild("Lock").gameObject.SetActive(false);
			}
			else if(GameManager.getPtr().getSelectedWorld() == GameManager.getPtr().getWorld()){
				Debug.Log("W: "+GameManager.getPtr().getSelectedWorld()+", "+GameManager.getPtr().getWorld());
			
				if(iLevel <= GameManager.getPtr().getLevel()){
					Debug.Log("L: "+iLevel+", "+GameManager.getPtr().getLevel());
					transform.FindChild("Lock").gameObject.SetActive(false);
				}
				else{
					transform.FindChild("Lock").gameObject.SetActive(true);
				}
			}
			else {
				transform.FindChild("Lock").gameObject.SetActive(true);
			}

			// Same override as for worlds. Start only toggles the Lock child here; the collider is
			// set from it in OnEnable.
			if(unlockAll || GameManager.getPtr().getMode()!=Buttons.eChampionship || PhotonNetwork.connected){
				transform.FindChild("Lock").gameObject.SetActive(false);
			}

			break;
			
		case Buttons.eOptionVolume:
			// Both sprites stay active. The higher depth draws on top, so the depth order alone
			// shows On or Off.
			if(GameManager.getPtr().getVolume()){
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 1;
			}
			else{
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 2;
			}
			
			break;
			
		case Buttons.eOptionVibration:
			if(GameManager.getPtr().getVibration()){
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 1;
			}
			else{
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 2;
			}
			
			break;
			
		case Buttons.eGamePadMode:
			// The gamepad button turns green when accelerometer mode is off, and the accelerometer
			// button turns green when it is on.
			if(!GameManager.getPtr().getAccelerometerMode()){
				GetComponentInChildren<UISprite>().color = Color.green;
			}
			else{
				GetComponentInChildren<UISprite>().color = Color.white;
			}
				
			break;
			
		case Buttons.eAccelerometerControl:
			if(GameManager.getPtr().getAccelerometerMode()){
				GetComponentInChildren<UISprite>().color = Color.green;
			}
			else{
				GetComponentInChildren<UISprite>().color = Color.white;
			}
				
			break;
			
		// A Photon connection overrides the stored mode in the label text.
		case Buttons.eGameMode:
			if(PhotonNetwork.connected){
				GetComponent<UILabel>().text = "Multiplayer";
			}
			else{
				GetComponent<UILabel>().text = ((GameManager.getPtr().getMode()==Buttons.eChampionship)?"Championship":"Arcade")+" Mode";
			}
			break;

		case Buttons.eWorldLogo:
			// Logo objects hold a world number at characters 9 and 10 of their name. Each logo
			// except the selected world's turns itself off.
			if(GameManager.getPtr().getSelectedWorld() != Convert.ToInt32(name.Substring(9,2))){
				gameObject.SetActive(false);
			}
			break;

		default:
				
			break;
		};
	}
	
	/// <summary>
	/// Runs on every activation, including once before Start. It recomputes world and level locks
	/// each time their panel is shown again after progress or the selected world has changed. On
	/// that first call Start has not yet assigned panelMngrScr, so this method must not use it.
	/// </summary>
	void OnEnable(){
		// Each time an accelerometer button is enabled, an interstitial is requested one second
		// later.
		if(_iAm==Buttons.eAccelerometerControl){
			Invoke("ShowPubli",1f);
		}
		switch(_iAm){
		
		case Buttons.eWorld:
			if(Convert.ToInt32(gameObject.name.Substring(7,2)) <= GameManager.getPtr().getWorld()){
				transform.FindChild("candado").gameObject.SetActive(false);
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			else{
				transform.FindChild("candado").gameObject.SetActive(true);
				gameObject.GetComponent<BoxCollider>().enabled = false;
			}

			if(unlockAll || GameManager.getPtr().getMode()!=Buttons.eChampionship || PhotonNetwork.connected){
				transform.FindChild("candado").gameObject.SetActive(false);
				gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			break;
			
		case Buttons.eLevel:
			int iLevel = Convert.ToInt32(gameObject.name.Substring(7,2));
			Debug.Log("WPrev: "+GameManager.getPtr().getSelectedWorld());
			if(GameManager.getPtr().getSelectedWorld() < GameManager.getPtr().getWorld()){
				transform.FindChild("Lock").gameObject.SetActive(false);
			}
			else if(GameManager.getPtr().getSelectedWorld() == GameManager.getPtr().getWorld()){
				Debug.Log("W: "+GameManager.getPtr().getSelectedWorld()+", "+GameManager.getPtr().getWorld());
			
				if(iLevel <= GameManager.getPtr().getLevel()){
					Debug.Log("L: "+iLevel+", "+GameManager.getPtr().getLevel());
					transform.FindChild("Lock").gameObject.SetActive(false);
				}
				else{
					transform.FindChild("Lock").gameObject.SetActive(true);
				}
			}
			else {
				transform.FindChild("Lock").gameObject.SetActive(true);
			}

			if(unlockAll || GameManager.getPtr().getMode()!=Buttons.eChampionship || PhotonNetwork.connected){
				transform.FindChild("Lock").gameObject.SetActive(false);
			}
			// Unlike in Start, the collider here follows the Lock child, so a locked level cannot
			// be pressed.
			gameObject.GetComponent<BoxCollider>().enabled = !transform.FindChild("Lock").gameObject.activeSelf;

			break;
			
		default:
				
			break;
		};
	}
	
	/// <summary>
	/// Polled every frame, so pressing one control-mode button also recolours the other, which gets
	/// no press of its own.
	/// </summary>
	void Update(){
		switch(_iAm){
		
		case Buttons.eGamePadMode:
			if(!GameManager.getPtr().getAccelerometerMode()){
				GetComponentInChildren<UISprite>().color = Color.green;
			}
			else{
				GetComponentInChildren<UISprite>().color = Color.white;
			}
				
			break;
			
		case Buttons.eAccelerometerControl:
			if(GameManager.getPtr().getAccelerometerMode()){
				GetComponentInChildren<UISprite>().color = Color.green;
			}
			else{
				GetComponentInChildren<UISprite>().color = Color.white;
			}
				
			break;
			
		default:
				
			break;
		};
	}
	
	/// <summary>
	/// NGUI sends OnPress(true) on touch down and OnPress(false) on release; only the release acts.
	/// </summary>
	void OnPress(bool isDown){
		if(isDown){ return; }
		
		switch(_iAm){
			
		case Buttons.eQuickGame:
		case Buttons.eChampionship:
			// The pressed button's own enum value becomes the game mode, which the lock and label
			// code compares with Buttons.eChampionship.
			GameManager.getPtr().setMode(_iAm);
			Invoke("ShowPanelSelectWorld",1f);
			panelMngrScr.PanelMainmenu.SetActive(false);
			
			// The animation state is looked up by name, so the clip held in panelMngrScr must be
			// named MoveToPlayGame or the lookup yields null.
			Camera.main.animation.clip = panelMngrScr.moveToPlayGame;
			Camera.main.animation["MoveToPlayGame"].speed = 1.0f;
			Camera.main.animation.Play();
			break;
			
		// Back closes the first panel it finds active, in this order, and returns to that panel's
		// parent.
		case Buttons.eBack:
			if(panelMngrScr.PanelPersonalize.activeSelf){
				panelMngrScr.PanelPersonalize.SetActive(false);
				Invoke("ShowPanelMainMenu",1f);
				Camera.main.animation.clip = panelMngrScr.moveToPersonalize;
				// Reverse playback: speed -1 with time set to the clip length plays the move from
				// its end back to its start. Left at time 0, the reversed clip would end at once.
				Camera.main.animation["MoveToPersonalize"].speed = -1f;
				Camera.main.animation["MoveToPersonalize"].time = Camera.main.animation["MoveToPersonalize"].length;
				Camera.main.animation.Play();
			}
			else if(panelMngrScr.PanelSelectCharacter.activeSelf){
				Invoke("ShowPanelPersonalize",1f);
				panelMngrScr.PanelSelectCharacter.SetActive(false);
				GameObject.Find("Point light Piloto").light.enabled = false;
				Camera.main.animation.clip = panelMngrScr.moveToSelectCharacter;
				Camera.main.animation["MoveToSelectCharacter"].speed = -1f;
				Camera.main.animation["MoveToSelectCharacter"].time = Camera.main.animation["MoveToSelectCharacter"].length;
				Camera.main.animation.Play();
			}
			else if(panelMngrScr.PanelSelectBike.activeSelf){
				Invoke("ShowPanelPersonalize",1f);
				panelMngrScr.PanelSelectBike.SetActive(false);
				GameObject.Find("Point light Moto").light.enabled = false;
				Camera.main.animation.clip = panelMngrScr.moveToSelectBike;
				Camera.main.animation["MoveToSelectBike"].speed = -1f;
				Camera.main.animation["MoveToSelectBike"].time = Camera.main.animation["MoveToSelectBike"].length;
				Camera.main.animation.Play();
			}
			else if(panelMngrScr.PanelSelectWorld.activeSelf){
				// Offline, the world panel returns to the main menu; when connected, it returns to
				// the multiplayer panel. Both use the same reversed camera move.
				if(!PhotonNetwork.connected){
					Invoke("ShowPanelMainMenu",1f);
					panelMngrScr.PanelSelectWorld.SetActive(false);
					Camera.main.animation.clip = panelMngrScr.moveToPlayGame;
					Camera.main.animation["MoveToPlayGame"].speed = -1f;
					Camera.main.animation["MoveToPlayGame"].time = Camera.main.animation["MoveToPlayGame"].length;
					Camera.main.animation.Play();
				}
				else{
					Invoke("ShowPanelMultiplayer",1f);
					panelMngrScr.PanelSelectWorld.SetActive(false);
					Camera.main.animation.clip = panelMngrScr.moveToPlayGame;
					Camera.main.animation["MoveToPlayGame"].speed = -1f;
					Camera.main.animation["MoveToPlayGame"].time = Camera.main.animation["MoveToPlayGame"].length;
					Camera.main.animation.Play();
				}
			}
			else if(panelMngrScr.PanelSelectLevel.activeSelf){
				panelMngrScr.PanelSelectLevel.SetActive(false);
				panelMngrScr.PanelSelectWorld.SetActive(true);
			}
			else if(panelMngrScr.PanelSettings.activeSelf){
				panelMngrScr.PanelSettings.SetActive(false);
				panelMngrScr.PanelMainmenu.SetActive(true);
			}
			else if(panelMngrScr.PanelMultiplayer.activeSelf){
				// Leaving the multiplayer panel also drops the Photon connection.
				if(PhotonNetwork.connected){
					PhotonNetwork.Disconnect();
					Debug.Log("Photon Disconnected.");
				}
				panelMngrScr.PanelMultiplayer.SetActive(false);
				panelMngrScr.PanelMainmenu.SetActive(true);
			}
			else if(panelMngrScr.PanelLobby.activeSelf){
				panelMngrScr.PanelLobby.SetActive(false);
				panelMngrScr.PanelMultiplayer.SetActive(true);
			}
			break;
			
		case Buttons.eSettings:
			panelMngrScr.PanelMainmenu.SetActive(false);
			panelMngrScr.PanelSettings.SetActive(true);
			break;
		
		case Buttons.eWorld:
			// The selected world is stored before the level panel is enabled, so the level
			// buttons' OnEnable computes their locks for this world.
			GameManager.getPtr().setSelectedWorld(Convert.ToInt32(gameObject.name.Substring(7,2)));
			panelMngrScr.PanelSelectWorld.SetActive(false);
			panelMngrScr.PanelSelectLevel.SetActive(true);
			break;
			
		case Buttons.eOptionVolume:
			GameManager.getPtr().changeVolume();
			
			if(GameManager.getPtr().getVolume()){
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 1;
			}
			else{
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 2;
			}
			
			break;
			
		case Buttons.eOptionVibration:
			GameManager.getPtr().changeVibration();
			
			if(GameManager.getPtr().getVibration()){
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 2;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 1;
			}
			else{
				
				gameObject.transform.FindChild("SpriteOn").GetComponent<UISprite>().depth    = 1;
				gameObject.transform.FindChild("SpriteOff").GetComponent<UISprite>().depth   = 2;
			}
			
			break;
			
		case Buttons.eGamePadMode:
			GameManager.getPtr().setAccelerometerMode(false);
			break;
			
		case Buttons.eAccelerometerControl:
			GameManager.getPtr().setAccelerometerMode(true);
			break;		

		case Buttons.eLevel:
			// Uses the same name digits as in Start, and the value is read back through
			// GameManager after it is stored.
			int iLevel = Convert.ToInt32(name.Substring(7,2));

			GameManager.getPtr().setSelectedLevel(iLevel);

			// Online, the level choice waits in the lobby. Offline, the level is mapped to a build
			// index and loaded straight away.
			if(PhotonNetwork.connected){
				panelMngrScr.PanelLobby.SetActive(true);
				panelMngrScr.PanelSelectLevel.SetActive(false);
			}
			else{
				int sceneLoad = GameManager.getPtr().getSelectedLevel();
				sceneLoad = GameManager.getPtr().getNumSceneByLevel(sceneLoad);
				// BroadcastMessage reaches every component under this hierarchy's root that
				// defines ShowLoadingMsg, before the scene load is requested.
				transform.root.BroadcastMessage("ShowLoadingMsg");
				
				Debug.Log("Loading level: "+sceneLoad);
				
				Application.LoadLevel(sceneLoad);
			}
			break;
			
		case Buttons.ePlay:
			
			// Loads the scene for the level stored earlier, without broadcasting the loading
			// message.
			int levelLoad = GameManager.getPtr().getSelectedLevel();
			levelLoad = GameManager.getPtr().getNumSceneByLevel(levelLoad);
			Application.LoadLevel(levelLoad);
			
			break;

		case Buttons.eGoToScene:
			// The multiplayer target opens a panel instead of a scene. From the main menu it swaps
			// panels; from the lobby it leaves the Photon room and moves the camera back.
			if(_sceneToChange == GameManager.Scenes.eMultiplayer){
				if(panelMngrScr.PanelMainmenu.activeSelf){
					panelMngrScr.PanelMainmenu.SetActive(false);
					panelMngrScr.PanelMultiplayer.SetActive(true);
				}
				else if(panelMngrScr.PanelLobby.activeSelf){
					Invoke ("ShowPanelMultiplayer", 1.0f);

					PhotonNetwork.LeaveRoom();
					// The room name is read only for the log line.
					string roomName = GameManager.getPtr().getRoomName();
					Debug.Log("Leaving Room: "+roomName);


					panelMngrScr.PanelLobby.SetActive(false);
					Camera.main.animation.clip = panelMngrScr.moveToPlayGame;
					Camera.main.animation["MoveToPlayGame"].speed = -1f;
					Camera.main.animation["MoveToPlayGame"].time = Camera.main.animation["MoveToPlayGame"].length;
					Camera.main.animation.Play();
				}
			}
			else{
				// The Scenes value is cast straight to a build index, so its numbering must match
				// the build settings order.
				Application.LoadLevel((int)_sceneToChange);
			}
			break;

		case Buttons.ePopup:
			// Closes the popup by deactivating this button's parent.
			transform.parent.gameObject.SetActive(false);
			break;
			
		case Buttons.ePersonalize:
			// These are the forward moves into personalize, character or bike. The Back case
			// reverses each one and switches the matching point light off again.
			switch(_sceneToChange){
			
			case GameManager.Scenes.ePersonalize:
				Invoke("ShowPanelPersonalize",1f);
				panelMngrScr.PanelMainmenu.SetActive(false);
				Camera.main.animation.clip = panelMngrScr.moveToPersonalize;
				Camera.main.animation["MoveToPersonalize"].speed = 1f;
				Camera.main.animation.Play();
				break;
				
			case GameManager.Scenes.eSelectCharacter:
				panelMngrScr.PanelPersonalize.SetActive(false);
				Invoke("ShowPanelSelectCharacter",1f);
				GameObject.Find("Point light Piloto").light.enabled = true;
				Camera.main.animation.clip = panelMngrScr.moveToSelectCharacter;
				Camera.main.animation["MoveToSelectCharacter"].speed = 1f;
				Camera.main.animation.Play();
				break;
				
			case GameManager.Scenes.eSelectBike:
				panelMngrScr.PanelPersonalize.SetActive(false);
				Invoke("ShowPanelSelectBike",1f);
				GameObject.Find("Point light Moto").light.enabled = true;
				Camera.main.animation.clip = panelMngrScr.moveToSelectBike;
				Camera.main.animation["MoveToSelectBike"].speed = 1f;
				Camera.main.animation.Play();
				break;
			}
		
			break;
			
		default:
			
			break;
		};
	}
}
