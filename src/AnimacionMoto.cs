/*
 * Mirrors whether bikePanel is active onto a smoke particle emitter and a spinning back wheel.
 * Update re-reads the panel every frame, so OnEnable and OnDisable only set the flag early.
 */
using UnityEngine;

public class AnimacionMoto : MonoBehaviour {
	public GameObject bikePanel ;
	public GameObject backWheel;
	public ParticleSystem smokeEffect;
	public bool isActive;
	public float speed = 40.0f;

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
			if (!smokeEffect.enableEmission) {
				smokeEffect.enableEmission = true; 
			}
			// Turns about the local x axis at speed*10 degrees per second, scaled by frame time,
			// so the default speed of 40 gives 400 degrees each second.
			backWheel.transform.Rotate( speed*10 * Time.deltaTime,0,0);
		} else if (smokeEffect.enableEmission) {
			smokeEffect.enableEmission = false;
		}
	}
}
