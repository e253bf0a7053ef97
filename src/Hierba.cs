/*
 * Scatters random plant prefabs along a line at Start. It steps along transform.right in distancia
 * steps up to xEnd's X. At each step, with chance probabilidad, it casts down onto Ground from a
 * random offset of zonaMuerta to radio on either side. Each hit spawns a prefab as a child, and
 * planta sets how high the prefab sits and how it is turned.
 */
using UnityEngine;

public class Hierba : MonoBehaviour {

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
		// This is the floor of the X distance over distancia; with a 7.5-unit gap and distancia 1
		// there are 7 steps.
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
					// The int Random.Range excludes its max, so every prefab can be picked.
					int rand= Random.Range(0, prefabs.Length);
					GameObject go;
					// Matojo sits 0.45 above the ground, yawed within ±30 degrees. Any other kind
					// sits 5.5 above, tilted -90 on X with a yaw from 0 to 359.
					if(planta==Planta.Matojo)
						go= Instantiate(prefabs[rand], hit.point + Vector3.up*0.45f, Quaternion.Euler( 0, Random.Range(-30f, 30f), 0)) as GameObject;
					else
						go= Instantiate(prefabs[rand], hit.point + Vector3.up*5.5f, Quaternion.Euler(-90, Random.Range(0, 360), 0)) as GameObject;

					go.transform.parent= transform;
				}
			}

			aux+= transform.right*distancia;
		}
	}
}
