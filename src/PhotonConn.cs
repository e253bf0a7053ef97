/*
 * On each enable, asks the lobby to start a Photon connection if one does not exist yet.
 */
using UnityEngine;

public class PhotonConn : MonoBehaviour
{
    public PhotonLobby myPhotonLobby;

    private void OnEnable()
    {
        if (!PhotonNetwork.connected)
        {
            myPhotonLobby.SetConection(true);
            Debug.Log("Photon Connected.");
        }
    }
}
