// Stand-in for the Google Mobile Ads plug-in. No ad service is rebuilt: an ad loads when this
// machine is on a network, and a shown ad is printed, a rewarded video as played to its end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		bool loaded;
		string adUnitId;

		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;

		public static RewardBasedVideoAd Instance
		{
			get { return instance ?? (instance = new RewardBasedVideoAd()); }
		}

		public void LoadAd(AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			loaded = Application.internetReachability != NetworkReachability.NotReachable;
		}

		public bool IsLoaded() { return loaded; }

		/// <summary>A loaded video plays to its end, rewards, closes, and is no longer loaded.</summary>
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			UnityPlayer.Out.WriteLine("ad: rewarded video " + adUnitId + " played to its end");
			OnAdRewarded?.Invoke(this, new Reward { Type = "coin", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = Application.internetReachability != NetworkReachability.NotReachable; }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			UnityPlayer.Out.WriteLine("ad: interstitial " + adUnitId + " shown");
		}
	}
}
