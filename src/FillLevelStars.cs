/*
 * Shows as many of the three star objects as GameManager saved for the level numbered in
 * characters 7 and 8 of this object's name. It does this on start and again on every enable.
 */
using UnityEngine;
using System;

public class FillLevelStars : MonoBehaviour {
	
	public GameObject[] Stars;
	
	void Start () {
		for(int i=0; i<3; i++){
			Stars[i].SetActive(false);
		}

		int level = Convert.ToInt32(gameObject.name.Substring(7,2));

		int starsToCompleted = GameManager.getPtr().getLevelStars(level);

		for(int i=0; i<starsToCompleted; i++){
			Stars[i].SetActive(true);
		}
	}

	void OnEnable(){
		for(int i=0; i<3; i++){
			Stars[i].SetActive(false);
		}
		
		int level = Convert.ToInt32(gameObject.name.Substring(7,2));
		
		int starsToCompleted = GameManager.getPtr().getLevelStars(level);
		
		for(int i=0; i<starsToCompleted; i++){
			Stars[i].SetActive(true);
		}
	}
}
