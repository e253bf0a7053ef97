using UnityEngine;

public class RotatorY : MonoBehaviour {

	public float gradosPorSegundo = 10.0f;
	// Update is called once per frame
	void Update () {
		// The euler angle read back comes in the range 0 to 360, so adding to it each frame keeps
		// the spin smooth.
		float angulo = transform.rotation.eulerAngles.y;
		transform.rotation = Quaternion.Euler(0.0f,angulo + ( Time.deltaTime * gradosPorSegundo ),0.0f);
	}
}
