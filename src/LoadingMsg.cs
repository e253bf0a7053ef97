/*
 * Hides a loading message, made of its UISprite and the UILabel on each direct child, on Start and
 * on every enable. ShowLoadingMsg shows them again, for instance when PhotonRoom broadcasts that
 * method name.
 */
using UnityEngine;

public class LoadingMsg : MonoBehaviour
{

    void Start()
    {
        GetComponent<UISprite>().enabled = false;

        // Only direct children are visited; labels further down the hierarchy keep their current
        // state.
        foreach (Transform child in this.transform)
        {
            UILabel l = child.GetComponent<UILabel>();

            if (l != null)
            {
                l.enabled = false;
            }
        }
    }

    void OnEnable()
    {
        GetComponent<UISprite>().enabled = false;

        foreach (Transform child in this.transform)
        {
            UILabel l = child.GetComponent<UILabel>();

            if (l != null)
            {
                l.enabled = false;
            }
        }
    }

    public void ShowLoadingMsg()
    {
        GetComponent<UISprite>().enabled = true;

        foreach (Transform child in this.transform)
        {
            UILabel l = child.GetComponent<UILabel>();

            if (l != null)
            {
                l.enabled = true;
            }
        }
    }
}
