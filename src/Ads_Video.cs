using UnityEngine;
using System;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Ads_Video : MonoBehaviour 
{

	static public Ads_Video instance;
	RewardBasedVideoAd rewardBasedVideo;

	void Start ()
	{
		if (instance == null) 
		{
			instance = this;
		}
		else
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);

		rewardBasedVideo = RewardBasedVideoAd.Instance;
		RequestRewardedVideo ();
	}

	public void ShowVideo()
	{
		rewardBasedVideo.Show ();
	}

	public bool checkLoadVideo()
	{
		return rewardBasedVideo.IsLoaded ();
	}

	private void RequestRewardedVideo()
	{
		#if UNITY_EDITOR
		string adUnitId = "ca-app-pub-3940256099942544/5224354917";
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd (request, adUnitId);
		#else
		string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd (request, adUnitId);
		#endif

		rewardBasedVideo.OnAdClosed += HandleVideoClosed;
		rewardBasedVideo.OnAdRewarded += HandleAdRewarded;
	}

	private void HandleVideoClosed(object sender, EventArgs eventArgs)
	{
		
	}

	private void HandleAdRewarded(object sender, Reward reward)
	{
		rewardBasedVideo.OnAdClosed -= HandleVideoClosed;
		rewardBasedVideo.OnAdRewarded -= HandleAdRewarded;
		rewardBasedVideo.OnAdRewarded -= HandleAdRewarded;

		RequestRewardedVideo();
		ManagerQC.instance.EndWatchVideo ();
	}

}
