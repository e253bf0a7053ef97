/*
 * Switches a smoke emitter on while bikePanel is active and off otherwise, polling the panel in
 * Update each frame.
 */
using UnityEngine;

public class AnimacionMotoNieve : MonoBehaviour {
	public GameObject bikePanel ;
	public ParticleSystem smokeEffect;
	public bool isActive;

	void SetActive(bool _active){
		isActive = _active;
	}

	void Start(){
		smokeEffect.enableEmission = isActive;
	}

	void OnEnable(){
		if (bikePanel.activeSelf)
			SetActive (true);
		
	}
	
	void OnDisable(){
		SetActive (false);
		
		
	}
	void Update() {
		if (bikePanel.activeSelf)
			SetActive (true);
		else
			SetActive (false);
		if (isActive) {
			// Emission is written only when it differs from the wanted state.
			if (!smokeEffect.enableEmission) {
				smokeEffect.enableEmission = true; 
			}
			
		} else if (smokeEffect.enableEmission) {
			smokeEffect.enableEmission = false;
		}
	}
}
