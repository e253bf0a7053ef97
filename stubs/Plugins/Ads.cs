// Stand-in for the ad plug-ins: the Android AdMob controller's banners and Neatplug's AdmobAd
// interstitials. Nothing is shown; each call prints what it did, and `show` lists the banner.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GADBannerSize { BANNER }

public enum GoogleGenger { Unknown }

public class GoogleMobileAdBanner
{
	public int id;
	public TextAnchor anchor;
	public GADBannerSize size;
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
	static int nextId;
	static List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();

	static AndroidAdMobController()
	{
		Engine.ShowExtras.Add(() => string.Join("\n", banners.Select(b => "banner " + b.id + " at " + b.anchor + ", " + b.size)));
		Engine.Resetting += () => banners.Clear();
	}

	public static List<GoogleMobileAdBanner> Banners { get { return banners; } }

	/// <summary>
	/// Init and SetGender only log here, while the real AdMob controller passes them on to the
	/// Android plug-in and its ad SDK.
	/// </summary>
	public void Init(string adUnitId) { Debug.Log("AdMob: init " + adUnitId); }
	public void SetGender(GoogleGenger gender) { Debug.Log("AdMob: gender " + gender); }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner { id = ++nextId, anchor = anchor, size = size };
		banners.Add(banner);
		Debug.Log("AdMob: banner " + banner.id + " at " + anchor + ", " + size);
		return banner;
	}

	public void DestroyBanner(int id)
	{
		banners.RemoveAll(b => b.id == id);
		Debug.Log("AdMob: banner " + id + " removed");
	}
}

public class AdmobAd
{
	static AdmobAd instance = new AdmobAd();
	bool loaded;
	public int shown;

	static AdmobAd() { Engine.Resetting += () => instance = new AdmobAd(); }

	public static AdmobAd Instance() { return instance; }

	/// <summary>
	/// The hide argument is ignored, and the ad counts as loaded at once, unlike a real
	/// interstitial, which loads over the network and is ready only later.
	/// </summary>
	public void LoadInterstitialAd(bool hide)
	{
		loaded = true;
		Debug.Log("AdmobAd: interstitial loaded");
	}

	public void ShowInterstitialAd()
	{
		if (!loaded) { Debug.Log("AdmobAd: no interstitial is loaded"); return; }
		loaded = false;
		shown++;
		Debug.Log("AdmobAd: interstitial shown");
	}
}
