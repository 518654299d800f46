/*
 * Drives the in-level popups and moves between levels. It reads the level being played from
 * PlayerPrefs, shows the victory, defeat, pause, settings, video-ad and no-internet panels, and
 * reloads or switches scenes. Gameplay objects in hideObj are hidden while a result popup is up
 * and restored by showUI, which also sets time scale back to 1. Pause and settings freeze time
 * with Time.timeScale = 0, so every scene load here resets the scale to 1 first. Other scripts
 * reach this class through the static ins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GM_UI_Play : MonoBehaviour
{
    public GameObject[] hideObj;
    public GameObject victoryObj, defeatedObj, pauseObj, settingObj, videoObj, internetObj, eff_win;
    public Transform[] trans_eff_win;
    public Text txt_level_loser, txt_coin_loser, txt_level_victory, txt_coin_victory, txt_level;
    /// <summary>
    /// Assigned in Start, so code that runs earlier in the first frame does not see this instance.
    /// </summary>
    public static GM_UI_Play ins;
    /// <summary>
    /// Level being played, read once in Start. It defaults to 1 when "cur_level" was never saved.
    /// </summary>
    private int lv;
    // Start is called before the first frame update
    void Start()
    {
        ins = this;
        lv = PlayerPrefs.GetInt("cur_level", 1);
        if (txt_level != null) txt_level.text = "Level: " + (lv);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
        }
    }
    public void showVictory()
    {
        // Ad errors are swallowed so the victory flow always goes on.
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch { }
        // The coroutine runs over several frames, so the unlock below is saved before the popup
        // appears.
        StartCoroutine(_showVictory());
        // Unlocks the next level only when the stored highest level is not already past the
        // current one. For example, stored 3 while playing 3 becomes 4, but replaying level 2
        // leaves it at 3.
        if (PlayerPrefs.GetInt("lv", 0) <= lv)
        {
            PlayerPrefs.SetInt("lv", (lv + 1));
            PlayerPrefs.Save();
        }
    }
    public void showDefeated()
    {       
        try {
            MyAdvertisement.ShowFullNormal();
        }
        catch { }
        // Passing false keeps time running while the defeat panel is shown.
        hideUI(false);
        Player.ins.Death(false);
        txt_level_loser.text = "LEVEL: " + (lv);
        txt_coin_loser.text = GM_Coin.ins.getCoin().ToString();
        GM_Sound.ins.Sound_1("effect", 2);
        defeatedObj.SetActive(true);
    }
    public void showVideoAds()
    {
        // With no connection a notice is shown for three seconds, and the level is then treated as
        // lost instead of offering the video panel.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            StartCoroutine(_checkInternet());
        }
        else
        {
            videoObj.SetActive(true);
        }
    }
    public void hideVideoAds() {
        videoObj.SetActive(false);
    }
    public void showPause()
    {
        Time.timeScale = 0;
        pauseObj.SetActive(true);
    }
    public void btPlay()
    {
        // showUI restores the time scale, so resuming needs no separate reset.
        showUI();
        pauseObj.SetActive(false);
    }
    public void btSetting()
    {
        Time.timeScale = 0;
        pauseObj.SetActive(false);
        GM_Setting.ins.showSetting();
    }
    public void btSettingToPlay()
    {
        showUI();
        settingObj.SetActive(false);
    }
    public void btRePlay()
    {
        // Time.timeScale is global and outlives a scene load, so a paused scale would carry into
        // the reloaded scene.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void nextScene()
    {        
        Time.timeScale = 1;
        // Advances the level that the Play scene reads in Start; finishing level 4 stores 5.
        PlayerPrefs.SetInt("cur_level", (lv+1));
        PlayerPrefs.Save();
        SceneManager.LoadScene("Play");
    }
    public void btChangeScene(string scene)
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(scene);
    }
    private void hideUI(bool val)
    {
        // Only a true argument also freezes time; both callers here pass false.
        if(val)Time.timeScale = 0;
        for (int i = 0; i < hideObj.Length; i++)
        {
            hideObj[i].SetActive(false);
        }
    }
    private void showUI()
    {
        Time.timeScale = 1;
        for (int i = 0; i < hideObj.Length; i++)
        {
            hideObj[i].SetActive(true);
        }
    }

    /// <summary>
    /// Saves coins and notifies the player, then spawns one win effect per anchor half a second
    /// apart. With 4 anchors the panel appears after about 4 × 0.5 + 0.3 = 2.3 seconds.
    /// </summary>
    IEnumerator _showVictory()
    {
        GM_Coin.ins.saveCoin();
        Player.ins.whenShowPopup();
        hideUI(false);
        for(int i = 0; i < trans_eff_win.Length; i++) {
            SmartPool.Spawn(eff_win, trans_eff_win[i].position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
        }
       
        yield return new WaitForSeconds(0.3f);
        txt_level_victory.text = "LEVEL: " + (lv);
        txt_coin_victory.text = GM_Coin.ins.getCoin().ToString();
        GM_Sound.ins.Sound_1("effect", 1);
        victoryObj.SetActive(true);
    }

    /// <summary>
    /// Shows the notice for 3 seconds of scaled time before falling back to the defeat flow.
    /// </summary>
    IEnumerator _checkInternet()
    {
        internetObj.SetActive(true);
        yield return new WaitForSeconds(3);
        internetObj.SetActive(false);
        showDefeated();
    }
}
