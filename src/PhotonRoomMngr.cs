/*
 * Network-instantiates the PhotonRoom prefab on enable and, on disable, destroys it only if this
 * client owns it.
 */
using UnityEngine;

public class PhotonRoomMngr : MonoBehaviour {

    GameObject RoomInstance;

    public void OnEnable()
    {
        RoomInstance = PhotonNetwork.Instantiate("PhotonRoom", Vector3.zero, Quaternion.identity, 0);
    }

    public void OnDisable()
    {
        if (RoomInstance.GetPhotonView().isMine)
            PhotonNetwork.Destroy(RoomInstance);
    }
}
