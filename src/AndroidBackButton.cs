using UnityEngine;

public class AndroidBackButton : MonoBehaviour {
	public GameManager.Scenes _indiceDeEscenaAIr;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){
			// eNone quits the app, eGame toggles pause, and any other value loads that scene by
			// its index.
			switch(_indiceDeEscenaAIr){
			case GameManager.Scenes.eNone:
				// Sale del juego
				AdmobAd.Instance().ShowInterstitialAd();
				AdmobAd.Instance().LoadInterstitialAd(true);
				Application.Quit();
				break;
			case GameManager.Scenes.eGame:

				// Si la escena es juego...
				if (!LevelManager.getPtr().getPanelPause().gameObject.activeSelf){
					LevelManager.getPtr().getPanelHUD().gameObject.SetActive (false);
					LevelManager.getPtr().getPanelButton().gameObject.SetActive (false);
					LevelManager.getPtr().getPanelPause().gameObject.SetActive(true);
					Time.timeScale = 0;
				}else{
					// Si se presiona back cuando el pause está activo quiere decir que quiere volver a la pantalla de niveles
					// En ese caso se destruye el levelManager y se abre la misma
					Destroy(LevelManager.getPtr().gameObject);
					Application.LoadLevel((int)GameManager.Scenes.eMainMenu);
					// Time has to run again, since the pause had frozen it at 0.
					Time.timeScale = 1;
				}
			break;
			default:
				// Si no cambia la escena
				Application.LoadLevel((int)_indiceDeEscenaAIr);
			break;
			}
		}	
	}
	
	
	public void changeScena(GameManager.Scenes indiceDeEscenaAIr){
		_indiceDeEscenaAIr = indiceDeEscenaAIr;
	}
}
