/*
 * Posts to Twitter through the TwitterMngrv2 singleton when the button is released. If the user is
 * not yet authenticated, it calls Login first and retries three seconds later. With
 * postScreenshoot true, the configured text and the image field go to PostScreenShoot; otherwise a
 * fixed message goes to PostMsg.
 */
using UnityEngine;

public class BotonTwitter : MonoBehaviour
{
    Texture2D image;
    public GameObject onPostPanel;

    public string text = "Playing Kartoon Racing";

    /// <summary>
    /// if Post screenshoot checked.
    /// </summary>
    private bool postScreenshoot = true;

    void PostMessage()
    {
        Debug.Log("Twitter - PostMessage: IsAuthenticated?");

        if (TwitterMngrv2.IsAuthenticated == true)
        {
            Debug.Log("Twitter: posting screenshoot.");
            Singletone<TwitterMngrv2>.instance.onPostPanel = onPostPanel;

            if (postScreenshoot == true)
                Singletone<TwitterMngrv2>.instance.PostScreenShoot(text, image);                // postScreenchoot is True
            else
                Singletone<TwitterMngrv2>.instance.PostMsg("Hi there, testing Bubase Hero..."); // postScreenchoot is False
        }

    }

    void OnPress(bool isPressed)
    {
        if (enabled == true)
            if (isPressed == false)
                if (TwitterMngrv2.IsAuthenticated == false)
                {
                    Singletone<TwitterMngrv2>.instance.Login();
                    // This does not wait for Login to finish; if authentication is still false
                    // after 3 seconds, PostMessage posts nothing.
                    Invoke("PostMessage",3);
                }
                else
                {
                    PostMessage();
                }
    }
}
