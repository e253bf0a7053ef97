using UnityEngine;

[RequireComponent(typeof(PhotonView))]
public class NetworkController : MonoBehaviour
{
	private PhotonView photonView;
	public float speed = 5.0f;
	// Collecting the last recieved data to keep it up to date
	private Vector3 correctObjectPos = Vector3.zero;
	private Quaternion correctObjectRot = Quaternion.identity;

	void Awake ()
	{
		photonView = GetComponent<PhotonView> ();
		//make the rigidbody kinematic if it's not our character...
		if (!photonView.isMine) {
			var rb = GetComponent<Rigidbody> ();
			if (rb != null) {
				// disable rb simulation
				rb.isKinematic = true;
			}
		}
	}

	void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting) {
			stream.SendNext (transform.position);
			stream.SendNext (transform.rotation);
		} else {
			//Recive
			correctObjectPos = (Vector3)stream.ReceiveNext ();
			// Read in the same order the writer sends: position, then rotation.
			correctObjectRot = (Quaternion)stream.ReceiveNext ();
		}
	}

	void Update ()
	{
		// Each frame closes a Time.deltaTime * speed fraction of the gap, so at speed 5 and 60 fps
		// that is about 8%. Lerp clamps at 1, so long frames snap straight to the target.
		if (!photonView.isMine) {
			//Update remote player (smooth this, this looks good, at the cost of some accuracy)
			transform.position = Vector3.Lerp (transform.position, this.correctObjectPos, Time.deltaTime * speed);
			transform.rotation = Quaternion.Lerp (transform.rotation, this.correctObjectRot, Time.deltaTime * speed);
		}
	}
}
