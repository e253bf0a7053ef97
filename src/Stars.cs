/*
 * A collectible that is removed under a Photon connection. Otherwise it arms its trigger after one
 * second, and on first contact with the Motorcyle or Ragdoll layer it adds a star through
 * LevelManager, plays a sound and destroys itself.
 */
using UnityEngine;

public class Stars : MonoBehaviour {

    private bool starDetected;
    
    void Start() {
		if (PhotonNetwork.connected){
			Destroy(this.gameObject);
		}else{
        	Invoke("ActivateTrigger",1.0f);
		}
	}

    void ActivateTrigger() {
        collider.enabled = true;
    }

    void OnTriggerEnter(Collider obj) {
		bool bothersMe = (obj.gameObject.layer == LayerMask.NameToLayer("Motorcyle") || 
							obj.gameObject.layer == LayerMask.NameToLayer("Ragdoll"));
        if (bothersMe && !starDetected) {
            Debug.Log("OnTriggerEnter Star Detected. Nombre GO: " + this.name);
            // The object's own name is the key, so only CascoOro1, CascoOro2 or CascoOro3 also
            // marks a helmet as caught.
            LevelManager.getPtr().IncreaseCurrentStars(this.name);
            starDetected = true;
			obj.transform.root.BroadcastMessage("PlayStarSound");
			Destroy(this.gameObject);
		}
	}
	/// <summary>
	/// Retries collection while a bike stays inside the trigger; starDetected keeps the star from
	/// being counted twice.
	/// </summary>
	void OnTriggerStay (Collider obj) {
		if (starDetected){
			return;
		}

		bool bothersMe = (obj.gameObject.layer == LayerMask.NameToLayer("Motorcyle") || 
							obj.gameObject.layer == LayerMask.NameToLayer("Ragdoll"));

		if (bothersMe){
			Debug.Log("OnTriggerStay Star Detected. Nombre GO: " + this.name);
			OnTriggerEnter(obj);
		}
	}
}
