/*
 * Picks a position and a texture by the selected world, which is 1-based, so world 1 uses index 0.
 * Either step is skipped when its array is null, empty or too short.
 */
using UnityEngine;

public class Skin : MonoBehaviour {

	public Texture2D[] _list;
    public Vector3[] _fixedPosition;
	void Start()
	{
        int count = GameManager.getPtr().getSelectedWorld() - 1;
        
        
        if (_fixedPosition != null && _fixedPosition.Length > 0 && count < _fixedPosition.Length && count >= 0)
        {
            this.transform.position = _fixedPosition[count];
        }
        
       
        if (_list != null && _list.Length > 0 && count < _list.Length && count >= 0)
        {
		  this.renderer.material.mainTexture = _list[count];
        }
        
	}
}
