using UnityEngine;
using System.Collections;

/// <summary>
/// The skills paid with mana; each indexes mana_skill.
/// </summary>
public enum SKILL{Shoot,Kame,SpecialCombo};
public class Attribute_Player : MonoBehaviour {

	public int health = 100;						// máu tối đa
	public int mana = 100;							// mana tối đa
	public int[] mana_skill = {10,30,40};			// mana của từng kỹ năng, theo SKILL
	public float time_shield = 3;					// thời gian khiên

	private int[] up_health = {0,20,40,60,80};
	private int[] up_mana = {0,20,40,60,80};
	private int cur_health,cur_mana;
	private bool isShield;

	void Start () {
		// The stored "health" and "energy" levels (0 to 4) raise the maxima once per load.
		health += up_health [PlayerPrefs.GetInt ("health", 0)];
		mana += up_mana [PlayerPrefs.GetInt ("energy", 0)];
		cur_health = health;
		cur_mana = mana;
	}
	/// <summary>
	/// A hit from a hitter of scale cref_scale; ignored while shielded or dead.
	/// </summary>
	public void _TruMau(int damage, Vector2 cref_scale){
		if (isShield || cur_health <= 0)
			return;
		cur_health -= damage;
		if (cur_health < 0)
			cur_health = 0;
		UI_Player.ins.showHealth ((float)cur_health / health);
		Player.ins._PushBack (cref_scale);
		if (cur_health == 0)
			Player.ins.Death (true);
	}
	public bool checkMana(SKILL skill){
		return cur_mana >= mana_skill [(int)skill];
	}
	public void useSkill(SKILL skill){
		cur_mana -= mana_skill [(int)skill];
		UI_Player.ins.showMana ((float)cur_mana / mana);
	}
	public void fullManaHP(){
		cur_health = health;
		cur_mana = mana;
		UI_Player.ins.showHealth (1);
		UI_Player.ins.showMana (1);
	}
	public void resetPlayer(){
		fullManaHP ();
	}
	public void PickUpShield(){
		StartCoroutine (_Shield ());
	}
	IEnumerator _Shield(){
		isShield = true;
		yield return new WaitForSeconds (time_shield);
		isShield = false;
	}
}
