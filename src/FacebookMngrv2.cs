using UnityEngine;

/// <summary>
/// Signs in to Facebook and posts a text, with a picture or a screenshot of the screen; after a
/// post the onPostPanel that the button handed over is shown.
/// </summary>
public class FacebookMngrv2 : MonoBehaviour {

	public static bool IsAuthenticated = false;
	public GameObject onPostPanel;

	public void Connect() {
		SocialNetwork.Facebook.Login();
		IsAuthenticated = SocialNetwork.Facebook.signedIn;
	}

	public void PostMessage(string text) {
		Posted(SocialNetwork.Facebook.Post(text, null));
	}

	public void PostSCreenshoot(string text, Texture2D image) {
		Posted(SocialNetwork.Facebook.Post(text, image != null ? image : TakeScreenshot()));
	}

	void Posted(bool posted) {
		if (posted && onPostPanel != null) {
			onPostPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Reads the whole screen into a new texture.
	/// </summary>
	public static Texture2D TakeScreenshot() {
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply();
		return tex;
	}
}
