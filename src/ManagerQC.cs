/*
 * Rations rewarded video ads. A daily allowance (numberQCDay) is turned into available views
 * (numberQC) one at a time, each after a countdown of timeWait seconds, and a watched video grants
 * 1000 coins. The counters and the remaining countdown are kept in PlayerPrefs and reloaded in
 * Start, which subtracts the time passed since the last tick and restores the inspector values
 * when the day or month has changed. CouterTime ticks once a second while allowance remains, and
 * checkGift animates a gift icon while a view is available. Playback is requested through
 * Ads_Video.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class ManagerQC : MonoBehaviour {
	public static ManagerQC instance;
	public Transform trans_alert;
	public GameObject popupText,canvas;
	public Animation animGift;
	public GameObject effect;
	/// <summary>
	/// Inspector values give the starting allowance and the countdown length. On a later start on
	/// the same day they are replaced from PlayerPrefs.
	/// </summary>
	[SerializeField]
	private int numberQC,numberQCDay,timeLive, timeWait;
	[SerializeField]
	private GameObject DialogQC,DialogReciveKC;
	/// <summary>
	/// Tracks whether the gift animation is on, so checkGift runs only when that changes.
	/// </summary>
	private bool checkQC;
		
	int secsInAMin = 60;
	int secsInAnHour = 3600;
	int secsInADay = 86400;
	/// <summary>
	/// Counts every month as 30 days. The day and month terms cancel out, because the stored stamp
	/// is only subtracted when day and month both match.
	/// </summary>
	int secsMonth = 2592000;

	void Start () {
		instance = this;
		// First run: starts the allowance, grants one view at once through HelperDiamond and
		// starts the countdown.
		if (!PlayerPrefs.HasKey ("TimeAdvertisement")) {
			PlayerPrefs.SetInt ("Day", DateTime.Now.Day);
			PlayerPrefs.SetInt ("Month", DateTime.Now.Month);
			PlayerPrefs.SetInt ("NumberQCDay", numberQCDay);
			PlayerPrefs.SetInt ("NumberQC", numberQC);
			timeLive = timeWait;
			PlayerPrefs.SetInt ("TimeAdvertisement", timeLive);
			HelperDiamond ();
			StartCoroutine (CouterTime ());
		} else {
			// Builds the same seconds stamp as converttoSec and compares it with the one saved on
			// the last tick.
			int s = DateTime.Now.Second;
			int m = DateTime.Now.Minute*secsInAMin;
			int h = DateTime.Now.Hour*secsInAnHour;
			int d = DateTime.Now.Day*secsInADay;
			int mo = DateTime.Now.Month*secsMonth;
			int secNow = s + m + h + d + mo;
			int difsec = secNow - PlayerPrefs.GetInt ("TimeLastAdvertisement");
			if (DateTime.Now.Month - PlayerPrefs.GetInt ("Month") == 0) {
				if (DateTime.Now.Day - PlayerPrefs.GetInt ("Day") == 0) {
					// Same day: the countdown resumes minus the time away. For example, 300 stored
					// and 120 seconds away gives 180. The result can go negative, which the next
					// tick treats as finished.
					timeLive = PlayerPrefs.GetInt ("TimeAdvertisement") - difsec;
					numberQC = PlayerPrefs.GetInt ("NumberQC");
					numberQCDay = PlayerPrefs.GetInt ("NumberQCDay");
				} else if (DateTime.Now.Day - PlayerPrefs.GetInt ("Day") > 0) {
					timeLive = timeWait;				
					PlayerPrefs.SetInt ("TimeAdvertisement", timeLive);
					PlayerPrefs.SetInt ("NumberQCDay", numberQCDay);
					PlayerPrefs.SetInt ("NumberQC", numberQC);
					PlayerPrefs.SetInt ("Day", DateTime.Now.Day);
				}
			} else {
				timeLive = timeWait;
				PlayerPrefs.SetInt ("TimeAdvertisement", timeLive);
				PlayerPrefs.SetInt ("NumberQCDay", numberQCDay);
				PlayerPrefs.SetInt ("NumberQC", numberQC);
				PlayerPrefs.SetInt ("Day", DateTime.Now.Day);
				PlayerPrefs.SetInt ("Month", DateTime.Now.Month);
			}
			// A saved view left over turns the gift animation back on.
			if (numberQC > 0 && !checkQC) {
				checkQC = true;
				checkGift (true);
			}
			if (numberQCDay > 0) {
				StartCoroutine (CouterTime ());
			}
		}
	}
	public void EndWatchVideo(){
		GM_Shop.ins.addCoin(1000);
		DialogReciveKC.SetActive (true);
	}
	public void loadedVideo(){
		CreateTextAlert (" Loaded Ads ");
	}
	/// <summary>
	/// Each tick saves the remaining time and a timestamp so a restart can resume. Reaching zero
	/// moves one view from the daily allowance to the available pool and restarts the countdown.
	/// The coroutine repeats by starting a new copy of itself while allowance remains.
	/// </summary>
	private IEnumerator CouterTime(){
		yield return new WaitForSeconds (1f);
		timeLive--;
		PlayerPrefs.SetInt ("TimeAdvertisement", timeLive);
		converttoSec ();
		if (timeLive <= 0) {
			if (!checkQC) {
				checkQC = true;
				checkGift (true);
			}
			numberQCDay--;
			PlayerPrefs.SetInt ("NumberQCDay", numberQCDay);
			numberQC++;
			PlayerPrefs.SetInt ("NumberQC", numberQC);
			timeLive = timeWait;
			PlayerPrefs.SetInt ("TimeAdvertisement", timeLive);
		}
		if (numberQCDay > 0) {
			StartCoroutine (CouterTime ());
		}
	}
	/// <summary>
	/// With views available it opens the confirm dialog. Otherwise it reports the countdown split
	/// into parts; 3725 gives 1 hour 2 min 5 sec. A negative timeLive matches no branch and shows
	/// nothing.
	/// </summary>
	private void ShowDialogQC(){
		if (numberQC > 0) {
			DialogQC.SetActive (true);
		} else {
			int h,m,s;
			h = (timeLive/secsInAnHour);
			m = (timeLive - h*secsInAnHour)/secsInAMin;
			s = (timeLive - (h*secsInAnHour)-(m*secsInAMin));
			if (timeLive >= secsInAnHour) {
				string alert = "You have " + h + " hour " + m + " min " + s + " sec left";
				CreateTextAlert (alert);		
			}else if (timeLive >= secsInAMin && timeLive < secsInAnHour) {
				string alert = "You have " + m + " min " + s + " sec left";
				CreateTextAlert (alert);		
			}else if (timeLive >= 0 && timeLive < secsInAMin) {
				string alert ="You have "+s+" sec left";
				CreateTextAlert (alert);		
			}
		}
	}
	public void btnShowDialogQC(){
		// A loaded video is checked first, so any not-loaded state gets the connection message.
		if (Ads_Video.instance.checkLoadVideo ()) {
			// Both counters at zero means the day's allowance is used up.
			if( numberQCDay == 0 && numberQC == 0){
				CreateTextAlert ("You have run out of day advertisement.");				
			}else
				ShowDialogQC ();
		} else {
			CreateTextAlert ("You need internet connection...");
		}
	}
	public void btnYesWatchQC(){
		DialogQC.SetActive (false);
		Ads_Video.instance.ShowVideo ();
	}
	public void btnNoWatch(){
		DialogQC.SetActive (false);
	}
	public void btnReciveDiamond(){
		DialogReciveKC.SetActive (false);
		// Consumes one view; the gift animation stops once none are left.
		numberQC--;
		PlayerPrefs.SetInt ("NumberQC",numberQC);
		if (numberQC == 0) {
			if (checkQC) {
				checkQC = false;
				checkGift (false);
			}
		}
	}
	/// <summary>
	/// Stores the seconds stamp that Start later subtracts to find the time passed.
	/// </summary>
	private void converttoSec(){
		DateTime dateTime = DateTime.Now;
		int s = dateTime.Second;
		int m = dateTime.Minute*secsInAMin;
		int h = dateTime.Hour*secsInAnHour;
		int d = dateTime.Day*secsInADay;
		int mo = dateTime.Month*secsMonth;
		int secNow = s + m + h + d + mo;
		PlayerPrefs.SetInt ("TimeLastAdvertisement",secNow);
	}
	/// <summary>
	/// Grants one view straight from the daily allowance without waiting for the countdown.
	/// </summary>
	public void HelperDiamond(){
		numberQC++;
		PlayerPrefs.SetInt ("NumberQC",numberQC);
		numberQCDay--;
		PlayerPrefs.SetInt ("NumberQCDay",numberQCDay);
		if (!checkQC) {
			checkQC = true;
			checkGift (true);
		}
	}
	
	public void CreateTextAlert(string text){
		// The pooled popup is reparented under the canvas, keeping its local values, and then
		// given its text.
		GameObject go = SmartPool.Spawn(popupText,trans_alert.position,Quaternion.identity);
		go.transform.SetParent (canvas.transform, false);
		go.GetComponent<FloatingText>().SetText (text);
	}
	/// <summary>
	/// Turning the effect off also restores a 1:1 scale, so the icon does not keep the pose the
	/// animation left.
	/// </summary>
	private void checkGift(bool val){
		animGift.enabled = val;
		effect.SetActive (val);
		if (!val)
			animGift.gameObject.transform.localScale = new Vector2 (1f, 1f);
	}
}
