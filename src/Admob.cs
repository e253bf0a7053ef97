/*
 * Starts an AdMob banner on Android through the shared AndroidAdMobController and keeps it in a
 * static field so other scripts can move or resize it. Each change destroys the current banner by
 * id and creates a replacement, reusing whatever is not being changed. Change calls do nothing
 * until Start has created a banner.
 */
using UnityEngine;

public class Admob : MonoBehaviour {


	
	[HideInInspector]
	public static GoogleMobileAdBanner  instance;
	
	public string _idAndroid = "YOUR_ADMOB_AD_UNIT_ID";
	
	public TextAnchor posicion = TextAnchor.LowerCenter;

	[SerializeField]
	public GADBannerSize tipo = GADBannerSize.BANNER;
		void Start () {
		
		
		// The controller is initialised with the unit id before any banner is created.
		SA_Singleton<AndroidAdMobController>.instance.Init(_idAndroid);


		SA_Singleton<AndroidAdMobController>.instance.SetGender(GoogleGenger.Unknown);



		instance = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(posicion,tipo);
		
		
	}



	public static void ChangePos(TextAnchor pos)
	{

		if (instance!=null) {
			// Keep the old size so only the anchor changes.
			GADBannerSize tipo = instance.size;
			SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(instance.id);
			instance = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(pos,tipo);
		}
	}

		
	
	public static void ChangeSize(GADBannerSize size)
	{
		
		if (instance!=null) {
			TextAnchor pos = instance.anchor;
			SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(instance.id);
			instance = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(pos,size);

		}
	}
	
	public static void ChangeBoth(TextAnchor pos,GADBannerSize size)
	{
		if (instance!=null) {
		// Nothing from the old banner is reused here; both values come from the caller.
		SA_Singleton<AndroidAdMobController>.instance.DestroyBanner(instance.id);
		instance = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(pos,size);
	}
		}


}
