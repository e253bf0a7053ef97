/*
 * On release, shows the destino object and hides this button's parent object.
 */
using UnityEngine;

public class BrowseButton : MonoBehaviour 
{
    public GameObject destino;

	void OnPress (bool isDown)
	{
        if (!isDown)
        {
            destino.SetActive(true);
            this.transform.parent.gameObject.SetActive(false);
        }
	}

}
