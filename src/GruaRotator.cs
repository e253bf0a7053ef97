/*
 * Turns the object about its Y angle at gradosPorSegundo degrees per second, in the direction set
 * by clockwise, holding X at 270.
 */
using UnityEngine;

public class GruaRotator : MonoBehaviour {
	public float gradosPorSegundo= 10;
	public bool clockwise= true;
	// Update is called once per frame
	void Update () {
		float y= transform.rotation.eulerAngles.y;
		if(clockwise){
			transform.rotation= Quaternion.Euler(270, y+Time.deltaTime*gradosPorSegundo, 0);
		}else{
			transform.rotation= Quaternion.Euler(270, y-Time.deltaTime*gradosPorSegundo , 0);
		}
	}
}
