/*
 * Moves this camera to the CamPos child of a "Worlds"-tagged object whose name contains the
 * selected world as text. The match is a substring test, so "1" also matches "World10". When
 * several objects match, the last one in the array wins.
 */
using UnityEngine;

public class CamaraWorld : MonoBehaviour {

	// Use this for initialization
	void Start () {

        GameObject[] aux = GameObject.FindGameObjectsWithTag("Worlds");

        string toFind = GameManager.getPtr().getSelectedWorld()+"";

        for(int i =0 ;i<aux.Length;i++)
        {
            if(aux[i].name.Contains(toFind))
            {
                this.transform.position = aux[i].transform.FindChild("CamPos").position;
            }
        }
	}
}
