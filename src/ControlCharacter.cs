/*
 * Animates the character in the personalize screens. On enable and disable it plays the idle clip;
 * Next or Last plays the skin-selected clip once, then returns to idle when that clip ends.
 */
using UnityEngine;

public class ControlCharacter : MonoBehaviour {
		
	public AnimationClip			   idle;
	public AnimationClip			   skinSelected;

	GameObject						   characterObj;
	
	void OnEnable(){
		// The character is taken as the root of whatever skinned mesh FindObjectOfType returns.
		characterObj = FindObjectOfType<SkinnedMeshRenderer>().transform.root.gameObject;
		
		characterObj.animation.clip			= idle;
		characterObj.animation["Idle"].speed= 1;
		characterObj.animation.Play();	
	}
	
	void OnDisable(){
		characterObj.animation.clip			= idle;
		characterObj.animation["Idle"].speed= 1;
		characterObj.animation.Play();	
	}
	
	public void Next(){
		Refresh(0);
	}
	
	public void Last(){
		Refresh(0);
	}
	
	void Refresh(int b){
		// Cancelled first, so rapid presses do not switch to idle mid-clip.
		CancelInvoke("PlayIdleAnimation");
		
		#region Movimientos del chico
		characterObj.animation.clip = skinSelected;
		characterObj.animation ["SkinSelected"].speed = 1;
		characterObj.animation.Play ();		

		Invoke ("PlayIdleAnimation", (characterObj.animation["SkinSelected"].length - characterObj.animation["SkinSelected"].time));
		#endregion
	}

	void PlayIdleAnimation(){
		characterObj.animation.clip			= idle;
		characterObj.animation["Idle"].speed= 1;
		characterObj.animation.Play();	
	}
}
