/*
 * Gives each in-level HUD object its role through _iAm. Panels register with LevelManager in
 * Start, and the pause, victory, fall and online panels then hide until shown. Labels rewrite
 * score, time and stars from LevelManager every frame. Buttons act on release: they swap the
 * registered panels, change Time.timeScale, respawn the motorcycle when connected to Photon, or
 * destroy LevelManager's object and load a scene.
 */
using UnityEngine;

public class ElementHUD : MonoBehaviour {
			
	public enum ElementHud{
		eStart,
		ePause,
		eTime,
		eNumHole,
		eResume,
		eRetry,
		eToMainMenu,
		eNextLevel,
		ePuntuation,
		eUnlockMsg,
		ePanelHUD,
		ePanelButton,
		ePanelPause,
		ePanelVictory,
		ePanelFall,
		eContinueFall,
		eOnline,
		eStars
	};
	
	public ElementHud              _iAm;
	
	private GameObject 			   _auxGameObject = null;
	/// <summary>
	/// Set once a panel has registered. OnEnable checks it, so the first activation, which comes
	/// before Start, requests no interstitial.
	/// </summary>
	private bool 				   _started			= false;
	private Transform			   _game;

	public void ShowPubli(){
		Singletone<PubliMngr_Neatplug>.instance.ShowInterstitialPubli();
	}
	
	
	
	void Start(){
		switch(_iAm){
		case ElementHud.ePanelHUD:
			// Time.timeScale is global and survives scene loads, so setting it to 1 here undoes a
			// freeze left from a previous level.
			Time.timeScale = 1.0f;
			if(!_started){
				gameObject.GetComponent<UIPanel>().enabled = true;
				LevelManager.getPtr().setPanelHUD(gameObject.GetComponent<UIPanel>());
				_started = true;
			}
			
			break;
		case ElementHud.ePanelButton:
			Time.timeScale = 1.0f;
			if(!_started){
				LevelManager.getPtr().setPanelButton(gameObject);

				_started = true;
			}
			break;
		case ElementHud.ePanelPause:
			
			if(!_started){
				gameObject.GetComponent<UIPanel>().enabled = true;
				LevelManager.getPtr().setPanelPause(gameObject.GetComponent<UIPanel>());
				_started = true;
				// Deactivated right after registering. LevelManager keeps the reference, so the
				// panel can be shown later.
				gameObject.SetActive(false);
			}
			break;
		case ElementHud.ePanelVictory:
			if(!_started){
				gameObject.GetComponent<UIPanel>().enabled = true;
				LevelManager.getPtr().setPanelVictory(gameObject.GetComponent<UIPanel>());
				_started = true;
				gameObject.SetActive(false);
			}
			else{
				Time.timeScale = 0;
			}
			break;
		case ElementHud.ePanelFall:
			if(!_started){				
				gameObject.GetComponent<UIPanel>().enabled = true;
				LevelManager.getPtr().setPanelFall(gameObject.GetComponent<UIPanel>());
				_started = true;
				gameObject.SetActive(false);
			}
			else{
				Time.timeScale = 0;
			}
			break;
		case ElementHud.eOnline:
			if(!_started){
				gameObject.GetComponent<UIPanel>().enabled = true;
				LevelManager.getPtr().setPanelOnline(gameObject.GetComponent<UIPanel>());
				_started = true;
				gameObject.SetActive(false);
			}
			else{
				Time.timeScale = 0;
			}
			break;
		}
	}
	
	void OnEnable(){
		// Each time the online panel is shown after registering, it requests an interstitial.
		if(_iAm == ElementHud.eOnline && _started){
			ShowPubli();
		}
	}
	
	
	void Update(){
		switch(_iAm){
		// Labels are rewritten every frame, whether or not the value changed.
		case ElementHud.ePuntuation:
			GetComponent<UILabel>().text = "SCORE: "+LevelManager.getPtr().getCurrentScore();
			break;
		case ElementHud.eTime:
			GetComponent<UILabel>().text = "Time: "+LevelManager.getPtr().getCurrentTime();
			break;
		case ElementHud.eStars:
			GetComponent<UILabel>().text = "X"+LevelManager.getPtr().getCurrentStars();
			break;
			
		}
	}
	
	void OnPress(bool isDown){
		if(isDown){ return; }
		switch(_iAm){
		
		case ElementHud.ePause:
			LevelManager.getPtr().getPanelHUD().gameObject.SetActive(false);
			LevelManager.getPtr().getPanelButton().gameObject.SetActive(false);
			LevelManager.getPtr().getPanelPause().gameObject.SetActive(true);
			// When connected to Photon, time keeps running while the pause panel is up.
			if(!PhotonNetwork.connected){
				Time.timeScale = 0;
			}
			break;
			
		case ElementHud.eResume:
			LevelManager.getPtr().getPanelHUD().gameObject.SetActive(true);
			LevelManager.getPtr().getPanelButton().gameObject.SetActive(true);
			LevelManager.getPtr().getPanelPause().gameObject.SetActive(false);
			Time.timeScale = 1.0f;
			break;
			
		case ElementHud.eRetry:
			// When connected, this closes the fall panel, restores the HUD without the button
			// panel, and respawns in place. Offline, the whole scene reloads.
			if(PhotonNetwork.connected){
				LevelManager.getPtr().getPanelFall().gameObject.SetActive(false);
				LevelManager.getPtr().getPanelHUD().gameObject.SetActive(true);
				LevelManager.getPtr().getPanelButton().gameObject.SetActive(false);
				LevelManager.getPtr().getPanelPause().gameObject.SetActive(false);
				
				LevelManager.getPtr().getMotorCycle().Respawn();
			}
			else{
				// LevelManager's object is destroyed before the reload. Time is reset to 1 because
				// a pause sets it to 0, and that value would carry into the reloaded scene.
				Destroy(LevelManager.getPtr().gameObject);
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			break;
			
		case ElementHud.eToMainMenu:
				Destroy(LevelManager.getPtr().gameObject);
				Time.timeScale = 1.0f;
				// The interstitial is requested and Photon disconnected before the main menu scene
				// loads by its Scenes index.
				ShowPubli();
				if(PhotonNetwork.connected){
					PhotonNetwork.Disconnect();
				}
				Application.LoadLevel((int)GameManager.Scenes.eMainMenu);			
			break;
			
		case ElementHud.eNextLevel:
				Destroy(LevelManager.getPtr().gameObject);
				// GameManager supplies the build index of the next scene.
				Application.LoadLevel(GameManager.getPtr().getNextScene());			
			break;
			
		case ElementHud.eContinueFall:
			if(PhotonNetwork.connected){
				LevelManager.getPtr().getPanelFall().gameObject.SetActive(false);
				LevelManager.getPtr().getPanelHUD().gameObject.SetActive(true);
				if(LevelManager.getPtr().getPanelButton().gameObject != null){
					LevelManager.getPtr().getPanelButton().gameObject.SetActive(false);
				}
				LevelManager.getPtr().getPanelPause().gameObject.SetActive(false);
				
				LevelManager.getPtr().getMotorCycle().Respawn();
			}
			else{
				Time.timeScale = 1.0f;
				Application.LoadLevel(Application.loadedLevel);
			}
			break;
		
		default:
				
			break;
		};
	}
}
