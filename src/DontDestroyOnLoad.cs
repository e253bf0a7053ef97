/*
 * Keeps its object alive through later scene loads, starting from its first Start.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {
	void Start(){
		DontDestroyOnLoad(gameObject);
	}

}
