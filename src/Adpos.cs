/*
 * Applies a scene-specific banner layout at Start by calling the Admob change method that cambio
 * selects; None leaves the banner as it is.
 */
using UnityEngine;

public class Adpos:MonoBehaviour {

	
	
	public TextAnchor posicion = TextAnchor.LowerCenter;
	
	[SerializeField]
	public GADBannerSize tipo = GADBannerSize.BANNER;
	
	public enum CPT { None, PosOnly, SizeOnly, Both};

	public CPT cambio = CPT.Both;


	// Use this for initialization
	void Start () {



		switch (cambio)
		{
		case CPT.PosOnly : 
			Admob.ChangePos(posicion);
			break;
			
		case CPT.SizeOnly :
			Admob.ChangeSize(tipo);
			break;
			
		case CPT.Both :
			Admob.ChangeBoth(posicion,tipo);
			break;
		}

		 
		
	}

	
	
}
