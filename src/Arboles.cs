/*
 * Scatters random prefabs along a line when the scene starts. It steps along transform.right. At
 * each step, with chance probabilidad, it casts a ray down onto the Ground layer from a random
 * forward or backward offset between zonaMuerta and radio. It then places a prefab just above the
 * hit point with a random yaw and parents it here.
 */
using UnityEngine;

public class Arboles : MonoBehaviour {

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
		// The count is the floor of the world-X gap to xEnd over distancia. A 10-unit gap at
		// distancia 1 gives 10 steps, and an xEnd behind gives none.
		int numPlantas=	Mathf.FloorToInt((xEnd.position.x - transform.position.x)/distancia);
		Vector3 aux= transform.position;
		for(int i=0;i<numPlantas ;i++){
			if(Random.Range(0f,1f)<probabilidad){
				// Draws 51 to 99 give -1, so a backward offset comes up 49 times in 100.
				int signo= Random.Range(0, 100)>50? -1: 1;
				float radioEfectivo= Random.Range(zonaMuerta, radio);
				Vector3 origen= aux + transform.forward*radioEfectivo*signo;
				RaycastHit hit;
				if(Physics.Raycast(origen, -transform.up, out hit, float.MaxValue, 1<<LayerMask.NameToLayer("Ground"))){
					int rand= Random.Range(0, prefabs.Length);
					GameObject go= Instantiate(prefabs[rand], hit.point + Vector3.up*0.01f, Quaternion.Euler(0, Random.Range(0, 360), 0)) as GameObject;
					go.transform.parent= transform;
				}
			}

			aux+= transform.right*distancia;
		}
	}
}
