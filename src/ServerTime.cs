/*
 * Draws a centred label 200 pixels wide that shows Photon server time minus the local
 * Environment.TickCount in milliseconds. A button under it requests a fresh server timestamp.
 */
using System;
using UnityEngine;


public class ServerTime : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(Screen.width/2-100, 0, 200, 30));
        GUILayout.Label(String.Format("Time Offset: {0}", PhotonNetwork.networkingPeer.ServerTimeInMilliSeconds - Environment.TickCount));
        if (GUILayout.Button("fetch"))
        {
            PhotonNetwork.FetchServerTimestamp();
        }
        GUILayout.EndArea();
    }
}
