/*
 * Keeps the shop's coin count, showing it and saving it to PlayerPrefs "coin" on every change, and
 * switches between the skill and attribute panels. Purchases go through checkCoinUpgrade or
 * checkBuySkill, which deduct only when the cost is affordable. The static ins lets the tab
 * buttons reach this instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GM_Shop : MonoBehaviour {
	public GameObject panel_Skill,panel_Attribute;
	public Text txt_coin;
	public Sprite[] sp_btUpSkill,sp_btAttribute;
	/// <summary>
	/// Only isAttribute starts true, so the first deSelected call hides the attribute panel.
	/// </summary>
	public bool isSkill,isAttribute = true;
	public int[] coin_UpAttribute,coin_BuySkill;

	public static GM_Shop ins;
	public Button bt_Skill,bt_Attribute;
	private int coin;
	void Awake(){
		ins = this;
	}
	// Use this for initialization
	void Start () {
		coin = PlayerPrefs.GetInt ("coin", 0);
		saveCoin ();
		txt_coin.text = coin.ToString ();
	}

	public bool checkCoinUpgrade(int i){
		// With 120 coins, a cost of 100 leaves 20 and returns true; a cost of 150 returns false
		// and changes nothing.
		if (coin >= coin_UpAttribute [i]) {
			coin -= coin_UpAttribute[i];
			saveCoin ();	
			return true;
		}
		return false;
	}
	public bool checkBuySkill(int i){
		if (coin >= coin_BuySkill [i]) {
			coin -= coin_BuySkill[i];
			saveCoin ();	
			return true;
		}
		return false;
	}

	public void btPlay(){
		SceneManager.LoadScene("Play");
	}
	public void btBack(){
		SceneManager.LoadScene ("Home");
	}
	public void btSkill(){
		deSelected ();
		isSkill = true;
		panel_Skill.SetActive (true);
		bt_Skill.image.sprite = sp_btUpSkill [1];
	}
	public void btAttribute(){
		deSelected ();
		isAttribute = true;
		panel_Attribute.SetActive (true);
		bt_Attribute.image.sprite = sp_btAttribute [1];
	}
	public void addCoin(int gold){
		coin += gold;
		saveCoin ();
	}
	private void saveCoin(){
		txt_coin.text = coin.ToString ();
		PlayerPrefs.SetInt ("coin", coin);
		PlayerPrefs.Save ();
	}
	void deSelected(){
		// Only one panel is switched off per call, and the attribute panel goes first when both
		// are marked.
		if (isAttribute) {
			isAttribute = false;
			panel_Attribute.SetActive (false);
			bt_Attribute.image.sprite = sp_btAttribute [0];
		} else if(isSkill) {
			isSkill = false;
			panel_Skill.SetActive (false);
			bt_Skill.image.sprite = sp_btUpSkill [0];
		}
	}
	public int getCoinUpAttribute(int i){
		return coin_UpAttribute [i];
	}
	public int getCoinBuySkill(int i){
		return coin_BuySkill [i];
	}

}
