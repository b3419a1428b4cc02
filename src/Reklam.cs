using UnityEngine;

using GoogleMobileAds.Api;

public class Reklam : MonoBehaviour {

private InterstitialAd interstitial;
private static Reklam reklamKontrol;

private void Start()
    { 

		if (reklamKontrol == null)
		{

			DontDestroyOnLoad(gameObject);
			reklamKontrol = this;

			string appId = "YOUR_ADMOB_APP_ID";
			MobileAds.Initialize(appId);

			RequestInterstitial();

		}
		else
		{
			Destroy(gameObject);
		}
}
	public void RequestInterstitial()
	{
		#if UNITY_ANDROID
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif

		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}

	public void ReklamiGetir()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
			RequestInterstitial();
		}

	}
	

}
