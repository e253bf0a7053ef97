/*
 * Keeps this game object alive across scene loads from the moment it awakes.
 */
using UnityEngine;

public class TestDontDestroyOnLoad : MonoBehaviour
{
	void Awake() 
	{
		DontDestroyOnLoad (gameObject);
	}

}
