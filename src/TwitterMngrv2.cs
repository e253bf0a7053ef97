using UnityEngine;

/// <summary>
/// Signs in to Twitter and posts a text, with a picture or a screenshot of the screen; after a
/// post the onPostPanel that the button handed over is shown.
/// </summary>
public class TwitterMngrv2 : MonoBehaviour {

	public static bool IsAuthenticated = false;
	public GameObject onPostPanel;

	public void Login() {
		SocialNetwork.Twitter.Login();
		IsAuthenticated = SocialNetwork.Twitter.signedIn;
	}

	public void PostMsg(string text) {
		Posted(SocialNetwork.Twitter.Post(text, null));
	}

	public void PostScreenShoot(string text, Texture2D image) {
		Posted(SocialNetwork.Twitter.Post(text, image != null ? image : FacebookMngrv2.TakeScreenshot()));
	}

	void Posted(bool posted) {
		if (posted && onPostPanel != null) {
			onPostPanel.SetActive(true);
		}
	}
}
