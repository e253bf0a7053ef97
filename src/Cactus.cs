/*
 * Places random prefabs along a line at Start. It walks transform.right in distancia steps up to
 * xEnd's X. Each step, with chance probabilidad, casts down onto Ground from a random offset of
 * zonaMuerta to radio on either side. A hit spawns a prefab 1.5 units above it, tilted -90 on X,
 * as a child.
 */
using UnityEngine;

public class Cactus : MonoBehaviour {
	
	public enum Planta{
		Matojo,
		Palmera
	}
	
	public Planta planta;
	public GameObject[] prefabs;
	public Transform xEnd;
	public float radio=10;
	public float zonaMuerta=2;
	public float probabilidad=.5f;
	public float distancia=1f;
	// Use this for initialization
	void Start () {
		// This is the floor of the X distance over distancia, so a negative gap skips the loop
		// entirely.
		int numPlantas=	Mathf.FloorToInt((xEnd.position.x - transform.position.x)/distancia);
		Vector3 aux= transform.position;
		for(int i=0;i<numPlantas ;i++){
			if(Random.Range(0f,1f)<probabilidad){
				// Draws 51 to 99 pick -1, so the backward side wins 49 times in 100.
				int signo= Random.Range(0, 100)>50? -1: 1;
				float radioEfectivo= Random.Range(zonaMuerta, radio);
				Vector3 origen= aux + transform.forward*radioEfectivo*signo;
				RaycastHit hit;
				if(Physics.Raycast(origen, -transform.up, out hit, float.MaxValue, 1<<LayerMask.NameToLayer("Ground"))){
					int rand= Random.Range(0, prefabs.Length);
					GameObject go= Instantiate(prefabs[rand], hit.point + Vector3.up*1.5f, Quaternion.Euler(-90, Random.Range(-160, -200), 0)) as GameObject;
					go.transform.parent= transform;
				}
			}
			
			aux+= transform.right*distancia;
		}
	}
}
