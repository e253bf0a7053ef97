/*
 * Lets the player cycle through bike models and their skins, starting from the choice stored in
 * GameManager and saving every change back to it. Only the bike at index i is shown. The skin
 * count is taken from bike1Materials, and j picks from the material array that matches bikes 0 to
 * 2.
 */
using UnityEngine;

public class SelectBike : MonoBehaviour
{
	
	int i;
	int j;
	public GameObject[] bikes;
	public Material[] bike1Materials;
	public Material[] bike2Materials;
	public Material[] bike3Materials;
	
	MeshRenderer[] bikeRenderers;

	// Use this for initialization
	void Start ()
	{
		i = GameManager.getPtr ().getSelectedBike ();
		j = GameManager.getPtr ().getSelectedBikeSkin ();

		RefreshBike (0);
		RefreshSkin (0);
	}

	public void NextBike ()
	{
		RefreshBike (1);
	}

	public void LastBike ()
	{
		RefreshBike (-1);
	}

	public void NextSkin ()
	{
		RefreshSkin (1);
	}

	public void LastSkin ()
	{
		RefreshSkin (-1);
	}

	void RefreshBike (int b)
	{
		bikes [i].SetActive (false);
		i += b;
		// Wraps both ways: with 3 bikes, i=2 plus 1 gives 0, and i=0 minus 1 gives 2.
		if (i >= bikes.Length) {
			i = 0;
		} else if (i < 0) {
			i = bikes.Length - 1;
		}
		GameManager.getPtr ().setSelectedBike (i);
		bikes [i].SetActive (true);
		// Reapplies the skin so the newly shown bike gets its material.
		RefreshSkin (0);
	}

	void RefreshSkin (int b)
	{
		j += b;
		if (j >= bike1Materials.Length) {
			j = 0;
		} else if (j < 0) {
			j = bike1Materials.Length - 1;
		}

		GameManager.getPtr ().setSelectedBikeSkin (j);

		// Every child renderer receives the same material.
		bikeRenderers = bikes [i].transform.GetComponentsInChildren<MeshRenderer> ();

		foreach (MeshRenderer bikeRenderer in bikeRenderers) {
			switch (i) {
			case 0:
				bikeRenderer.material = bike1Materials [j];
				break;
			case 1:
				bikeRenderer.material = bike2Materials [j];
				break;
			case 2:
				bikeRenderer.material = bike3Materials [j];
				break;
			}

		}

	}



}
