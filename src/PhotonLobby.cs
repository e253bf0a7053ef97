/*
 * Either starts a Photon connection and sets the player name, scene syncing, cleanup and send
 * rates, or disconnects.
 */
using UnityEngine;

public class PhotonLobby : MonoBehaviour
{
    public int networkRate = 30;
    public int networkRateOnSerialize = 15;

    public void SetConection(bool _connect)
    {
        if (_connect)
        {
            PhotonNetwork.automaticallySyncScene = true;

            // Connects only from the freshly created peer state, so repeated calls while
            // connecting or connected do not start a second connection.
            if (PhotonNetwork.connectionStateDetailed == PeerState.PeerCreated)
                PhotonNetwork.ConnectUsingSettings("1.0");

            // A Guest name numbered 1 to 9998 is assigned only when no name is set, because the
            // upper bound of Random.Range for ints is exclusive.
            if (string.IsNullOrEmpty(PhotonNetwork.playerName))
                PhotonNetwork.playerName = "Guest" + Random.Range(1, 9999);

            PhotonNetwork.automaticallySyncScene = true;

            //Remove Player Objs from the server once they leave the server
            PhotonNetwork.autoCleanUpPlayerObjects = true;

            // Sets how many times per second packets are sent and how often serialization runs;
            // the defaults are 30 and 15.
            PhotonNetwork.sendRate = networkRate;
            PhotonNetwork.sendRateOnSerialize = networkRateOnSerialize;
        }
        else
        {
            PhotonNetwork.Disconnect();
        }
    }
}
