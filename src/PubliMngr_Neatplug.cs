using UnityEngine;

/// <summary>
/// Interstitial ads through Neatplug's AdmobAd: one is loaded ahead, and each one shown is
/// followed by loading the next, as AndroidBackButton does on quitting.
/// </summary>
public class PubliMngr_Neatplug : MonoBehaviour {

	void Awake() {
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public void ShowInterstitialPubli() {
		AdmobAd.Instance().ShowInterstitialAd();
		AdmobAd.Instance().LoadInterstitialAd(true);
	}
}
