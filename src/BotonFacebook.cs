/*
 * Handles a button release that posts the configured text to Facebook through the FacebookMngrv2
 * singleton. When the user is not authenticated it calls Connect and runs PostMessage three
 * seconds later; when authenticated it posts at once. PostMessage checks authentication again at
 * the moment it runs, and posts only if it holds.
 */
using UnityEngine;
using System.Collections;

public class BotonFacebook : MonoBehaviour
{
    bool postScreenshoot = false;
    Texture2D image;
    public GameObject onPostPanel;

    public string text = "Playing Kartoon Racing";

    void PostMessage()
    {
        Debug.Log("Facebook - PostMessage: IsAuthenticated?");

        if (FacebookMngrv2.IsAuthenticated == true)
        {
            Debug.Log("Facebook - PostMessage: posting screenshoot");
            // The panel is handed to the manager before either post call, so it is already in
            // place for whichever one follows.
            Singletone<FacebookMngrv2>.instance.onPostPanel = onPostPanel;

            if (postScreenshoot == true)
                Singletone<FacebookMngrv2>.instance.PostSCreenshoot(text, image); // с картинкой
            else
                Singletone<FacebookMngrv2>.instance.PostMessage(text); //без картинки
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled == true)
            if (isPressed == false)
            {
                if (FacebookMngrv2.IsAuthenticated == false)
                {
                    Singletone<FacebookMngrv2>.instance.Connect();
                    // Invoke does not wait for Connect to finish; if authentication has not
                    // completed within 3 seconds, PostMessage sees IsAuthenticated false and posts
                    // nothing.
                    Invoke("PostMessage",3);
                }
                else
                {
                    PostMessage();
                }
            }
    }

    IEnumerator screenshot()
    {
        // ReadPixels has to run after the frame has finished rendering, so the capture waits for
        // the end of the frame.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        IOSSocialManager.instance.FacebookPost("Mortal Stree Fighter! https://itunes.apple.com/es/app/kartoon-racing/id868039146?mt=8", tex);
        // The captured texture is freed as soon as FacebookPost returns.
        Destroy(tex);
    }

}
