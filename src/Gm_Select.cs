/*
 * Level select screen: the saved "lv" (1 when unset) unlocks that many slots by showing their text
 * and background, and only unlocked levels can start. It also pauses and resumes time around the
 * settings panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gm_Select : MonoBehaviour {
	public GameObject settingObj;
	public Sprite sp_bg_unblock;
	public GameObject[] text;
	public Image[] img_bg;
	private int cur_level;
	// Use this for initialization
	void Start () {
		cur_level = PlayerPrefs.GetInt ("lv", 1);
		_setLevel ();
	}
	private void _setLevel(){
		// A cur_level past the last slot shows every slot unlocked.
		for (int i = 0; i < cur_level && i < text.Length; i++) {
			text [i].SetActive (true);
			img_bg [i].sprite = sp_bg_unblock;
		}
	}
	public void btBack(string scene){
		SceneManager.LoadScene (scene);
	}
	public void btFight(int i_level){
		// Saves the chosen level as "cur_level" for the Play scene; a locked level does nothing.
		if (i_level <= cur_level) {
			PlayerPrefs.SetInt ("cur_level", i_level);
			PlayerPrefs.Save ();
			SceneManager.LoadScene ("Play");
		}
	}
	public void Bt_SettingToPlay(){
		Time.timeScale = 1;
		settingObj.SetActive (false);
	}
	public void Bt_Setting(){
		Time.timeScale = 0;
		settingObj.SetActive (true);
	}
}
