/*
 * Applies the hero's damage: punch hits are raycasts from the current combo's points, the kame
 * beam is a raycast repeated while active, and shots spawn pooled bullets. Player switches these
 * on through IsNormal, SkillKame and setSpecialCombo, and Update checks for enemies each frame.
 * Punch damage gets the saved strength bonus at Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The hero's punches; the order is damage_combo's.
/// </summary>
public enum COMBO{Combo_1,Combo_2,Combo_3,Combo_4};
public class Skill_Player : MonoBehaviour {
	public GameObject pref_skill_1;
	public int[] damage_combo,damage_kame;
	public Transform trans_kame,trans_shoot;
	public Transform[] trans_combo_1,trans_combo_2,trans_combo_3,trans_combo_4;

	private int damage_kamezoko,damage_normal;
	private int i_normal = -1;
	private RaycastHit2D[] hit_normal,hit_kamezoko;
	private Transform[] trans_normal;
	private Vector2 vt_direct = Vector2.right;
	private GameObject bullet;
	private float kameLifeTimer;
	private int rd_sound_combat;
	private float kc_skill_normal = 0.8f;
	private bool isSkillNormal,isSpecialCombo,isSkillKame;

	/// <summary>
	/// Bonus damage per saved "strength" level, index 0 to 4; getAttStrength adds it to every
	/// punch.
	/// </summary>
	private int[] up_damage = {0,2,3,4,5};
	private Attribute_Player att_player;

	#region setter
	public bool isIdle = true;

	/// <summary>
	/// Setting a combo index opens a hit window for that punch's ray origins; disableHit closes it
	/// after 0.04 s unless a newer punch has reopened it.
	/// </summary>
	public int IsNormal{set{
			isSkillNormal = true;
			i_normal = value;
			getVectorDerect();
			rd_sound_combat = Random.Range (0,20);
			StartCoroutine (disableHit (i_normal));
		}}
	#endregion
	void Start () {
		getAttStrength ();
		att_player = gameObject.GetComponent<Attribute_Player> ();
	}

	void Update () {
		if (i_normal != -1)
			_skillNormal ();
		if (isSkillKame) {
			// The beam reaches 10 units along the facing direction and hits every enemy-layer
			// collider on it.
			hit_kamezoko = Physics2D.RaycastAll (trans_kame.position, vt_direct, 10, LayerMask.GetMask ("enemy"));
			if (hit_kamezoko.Length > 0) {
				// One timer paces the damage for every enemy on the beam. It advances once a frame,
				// and each 0.2 s tick damages every enemy on the beam.
				if (kameLifeTimer < 0.2f)
					kameLifeTimer += Time.deltaTime;
				else {
					kameLifeTimer = 0;
					for (int i = 0; i < hit_kamezoko.Length; i++) {
						hit_kamezoko [i].collider.gameObject.GetComponent<IsHit> ()._IsHit (damage_kamezoko);
					}
				}
			}
		}
	}
	private void _skillNormal(){
		// The reach is 0.8, and 3 during the special combo.
		hit_normal = Physics2D.RaycastAll (trans_normal[i_normal].position, vt_direct, kc_skill_normal, LayerMask.GetMask ("enemy"));
		Debug.DrawRay (trans_normal [i_normal].position, vt_direct * kc_skill_normal, Color.blue);
		if (hit_normal.Length > 0) {
			if (isSkillNormal = true) {
				// A hit closes the window at once, so each swing damages the enemies on the ray
				// once.
				i_normal = -1;
				isSkillNormal = false;
				for (int i = 0; i < hit_normal.Length; i++) {
					hit_normal [i].collider.gameObject.GetComponent<IsHit> ()._IsHit (damage_normal);
				}
			}
		}
	}
	IEnumerator disableHit(int i){
		yield return new WaitForSeconds (0.04f);
		// Comparing indices keeps a late wait from cutting off a newer punch's window.
		if(i == i_normal)
			i_normal = -1;
	}
	private void Shoot(){
		att_player.useSkill (SKILL.Shoot);
		getVectorDerect ();
		bullet = SmartPool.Spawn (pref_skill_1, trans_shoot.position, Quaternion.identity);
		bullet.GetComponent<Bullet_Player> ().setVectorMove (vt_direct);
	}
	public void setSpecialCombo(bool val){
		isSpecialCombo = val;
		if(isSpecialCombo)
			kc_skill_normal = 3f;
		else
			kc_skill_normal = 0.8f;
	}
	public void SkillKame(int i){
		if(i != -1){
			// An index picks the beam damage; -1 switches the beam off, as _endSkillKamezoko does.
			damage_kamezoko = damage_kame[i];
			isSkillKame = true;
			if(isSkillKame)
				getVectorDerect();

		} else
			isSkillKame = false;
	}
	private void setCombo(COMBO type_combo){
		// The enum's order is the index into damage_combo; for example, Combo_3 reads entry 2.
		damage_normal = damage_combo[(int)type_combo];
		switch (type_combo) {
		case COMBO.Combo_1:
			trans_normal = trans_combo_1;
			break;
		case COMBO.Combo_2:
			trans_normal = trans_combo_2;
			break;
		case COMBO.Combo_3:
			trans_normal = trans_combo_3;
			break;
		case COMBO.Combo_4:
			trans_normal = trans_combo_4;
			break;
		}
	}
	private void getAttStrength(){
		int level = PlayerPrefs.GetInt ("strength",0);
		for (int i = 0; i < damage_combo.Length; i++) {
			// At level 3 a punch of 10 becomes 14; this changes the array itself, once per Start.
			damage_combo [i] += up_damage [level];
		}
	}
	private void getVectorDerect(){
		if (transform.localScale.x < 0)
			vt_direct = Vector2.left;
		else 
			vt_direct = Vector2.right;
	}
	private IEnumerator _Shoot(){
		att_player.useSkill (SKILL.Shoot);
		getVectorDerect ();
		bullet = SmartPool.Spawn (pref_skill_1, trans_shoot.position, Quaternion.identity);
		bullet.GetComponent<Bullet_Player> ().setVectorMove (vt_direct);
		GM_Sound.ins.Sound_1 ("player",3);
		yield return new WaitForSeconds (0.3f);
		Player.ins._ToIdle ();
	}
}
