using UnityEngine;

using GoogleMobileAds.Api;

public class OdulluReklam : MonoBehaviour {

	private RewardBasedVideoAd rewardBasedVideo;
	private static OdulluReklam odullureklamKontrol;

	private void Start()
    { 

		if (odullureklamKontrol == null)
		{

			DontDestroyOnLoad(gameObject);
			odullureklamKontrol = this;

			string appId = "YOUR_ADMOB_APP_ID";
			MobileAds.Initialize(appId);

			this.rewardBasedVideo = RewardBasedVideoAd.Instance;

			RequestRewardBasedVideo();

		}
		else
		{
			Destroy(gameObject);
		}
}
	public void RequestRewardBasedVideo()
	{
		#if UNITY_ANDROID
		string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
		#elif UNITY_IPHONE
		string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
		#else
		string adUnitId = "unexpected_platform";
		#endif

		AdRequest request = new AdRequest.Builder().Build();
		this.rewardBasedVideo.LoadAd(request, adUnitId);
	}

	public void RewardVideoGoster()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
			RequestRewardBasedVideo();
		}

	}
}
