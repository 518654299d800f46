/*
 * Drives the hero: Update turns keys into run and idle calls, FixedUpdate sets the rigidbody's
 * horizontal velocity, and the skill methods spend mana through Attribute_Player and hand hit work
 * to Skill_Player. Each action first passes _checkAction, and each animation change goes through
 * changeAnimation, which fires a trigger only when the animator is in the state it last set.
 * Coroutines time the combo, kame and death sequences by clip lengths or fixed waits, then clear
 * their blocking flags. The static ins gives other classes access to the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Player : MonoBehaviour {
	public Transform trans_effDie;
	public GameObject[] arr_kame_charge;
	public GameObject[] arr_kame_zoko;
	public GameObject eff_saiyan,eff_combo_4;
	private GameObject eff_kame_charge,eff_kame_zoko;
	[HideInInspector] public static Player ins;

	private Rigidbody2D rb2D;
	private Animator anim;
	private Vector2 vectorMove,vt_direct = Vector2.left;
	private Attribute_Player att_player;
	private Skill_Player skill_player;

	public float speed = 50;
	public int life = 3;
	public bool isSkillNormal = true;
	private string cur_anim = "idle";
	private bool isDie,isSaiyan;
	private bool isSkillKame,isSpecialCombo,isMoveToSkill;
	private int i_kame,i_combo;

	private int x_back = 1;
	private Vector2 vt_scale;
	private bool isPushBack;

	/// <summary>
	/// Bonus speed per saved "speed" level; getUpAttribute reads index 0 to 4, so level 2 gives 50
	/// + 15 = 65.
	/// </summary>
	private int[] up_Speed = {5,10,15,20,25};
	#region setter
	private int horizontal;
	public int Horizontal{ set { horizontal = value; }}

	#endregion
	void Awake(){
		ins = this;
	}
	// Use this for initialization
	void Start () {
		getUpAttribute ();
		isSkillNormal = true;
		vt_scale = transform.localScale;
		att_player = gameObject.GetComponent<Attribute_Player>();
		skill_player = GetComponent<Skill_Player> ();
		rb2D = gameObject.GetComponent<Rigidbody2D> ();
		anim = gameObject.GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Q))
			changeAnimation ("combo_4");
		if (Input.GetKeyDown (KeyCode.D))
			_ToRun (1);
		if (Input.GetKeyDown (KeyCode.A))
			_ToRun (-1); 

		if (Input.GetKeyUp (KeyCode.D) || Input.GetKeyUp (KeyCode.A))
			_ToIdle ();
	}
	void FixedUpdate(){
		if(horizontal != 0 && _checkAction())
			changeAnimation ("run");
		// In FixedUpdate, Time.deltaTime is the physics step: with 0.02 s and speed 55, horizontal
		// 1 gives 1.1 units a second, and vertical velocity is kept.
		rb2D.velocity = new Vector2 (Time.deltaTime *speed* horizontal, rb2D.velocity.y);
		if (isPushBack) {
			isPushBack = false;
			// A push-back overrides the run velocity for one step, against the sign of x_back:
			// x_back 1 gives 0.02 × -490 = -9.8.
			rb2D.velocity = new Vector2 (Time.deltaTime * -x_back *490 , rb2D.velocity.y);
		}
		if (isMoveToSkill) {
			isMoveToSkill = false;
			// Lunges for one step in the facing direction, scaled by the current x scale.
			rb2D.velocity = new Vector2 (Time.deltaTime * transform.localScale.x*850 , rb2D.velocity.y);
		}
	}
	//MOVE
	public void _ToRun(int i){
		if (!_checkAction ())
			return;
		if (i == 1)
			transform.localScale = new Vector2 (vt_scale.x, vt_scale.y);
		else if (i == -1)
			transform.localScale = new Vector2 (-vt_scale.x, vt_scale.y);
		horizontal = i;
	}
	public void _ToIdle() {
		if (!_checkAction () || horizontal == 0)
			return;
		horizontal = 0;
		changeAnimation ("idle");
	}
	//SKILL
	public void SkillNormal(){
		// A normal hit needs a standing player and a finished previous swing; checkSkillNormal
		// reopens the swing once the animator is back in idle.
		if (!_checkAction () || horizontal != 0 || !checkSkillNormal ())
			return;
		isSkillNormal = false;
		isMoveToSkill = true;
		if (i_combo == 0)
			changeAnimation ("combo_1");
		else if (i_combo == 1)
			changeAnimation ("combo_2");
		else if (i_combo == 2)
			changeAnimation ("combo_3");
		// i_combo cycles 0, 1, 2, 0, so the three punches alternate.
		i_combo ++;
		if (i_combo >= 3)
			i_combo = 0;
	}
	public void SkillSpecialComBo(){
		if (att_player.checkMana (SKILL.SpecialCombo) && _checkAction ()) {
			StartCoroutine (_UseSpecialCombo ());
		}
	}
	public void SkillShoot(){
		if (att_player.checkMana (SKILL.Shoot) && _checkAction ()) {
			changeAnimation ("shoot");
		}
	}
	public void SkillKameZoko(int i){
		if (att_player.checkMana (SKILL.Kame) && _checkAction ()) {
			i_kame = i;
			eff_kame_charge = arr_kame_charge [i_kame];
			eff_kame_zoko = arr_kame_zoko [i_kame];
			changeAnimation ("kame");
		}
	}
	public void Death(bool val){
		StartCoroutine (_Death (val));
	}
	public void whenShowPopup(){
		isDie = true;
		horizontal = 0;
	}
	public void _PushBack(Vector2 cref_scale){
		isPushBack = true;
		if (cref_scale.x > 0)
			x_back = 1;
		else
			x_back = -1;
	}
	void _reRun(){
		Debug.Log ("_reRun");
		changeAnimation ("run");
	}
	public void SkillSaiyan(){
		if (!_checkAction () || !UI_Player.ins.checkUseSayja ())
			return;
		eff_saiyan.SetActive (true);
		att_player.fullManaHP ();
		UI_Player.ins.setCooldownSayja ();
		Invoke ("hideEffSaiyan", 1.5f);

	}
	private void hideEffSaiyan(){
		if (!isSaiyan)
			eff_saiyan.SetActive (false);
	}
	void EndSkillNormal(){
		isSkillNormal = true;
		changeAnimation ("idle");
	}
	public void changeAnimation(string strAnim){
		// Kame, the special combo, or a repeat of the current animation blocks the change. The
		// exceptions are combo_1 during the special combo and combo_4, which always passes; for
		// example, "run" during the combo is dropped.
		if ((isSkillKame || cur_anim == strAnim || isSpecialCombo) && !(isSpecialCombo && strAnim == "combo_1") && strAnim != "combo_4")
			return;

		// The trigger fires only while the animator is in cur_anim, so a request made
		// mid-transition is logged and lost.
		if (anim.GetCurrentAnimatorStateInfo (0).IsName (cur_anim)) {
			cur_anim = strAnim;
			anim.SetTrigger (cur_anim);
		} else
			Debug.Log (cur_anim);
	}
	private void getUpAttribute(){
		int level = PlayerPrefs.GetInt ("speed",0);
		speed += up_Speed[level];
	}
	private bool checkSkillNormal(){
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
			isSkillNormal = true;
		return isSkillNormal;
	}
	private bool _checkAction(){
		if (isSaiyan || isDie || isSkillKame || isSpecialCombo)
			return false;
		return true;
	}
	void _skillKameCharge(){
		// Charging stops movement and sets isSkillKame, which blocks other actions and animation
		// changes until _endSkillKamezoko.
		horizontal = 0;
		isSkillKame = true;
		setVtDirect ();
		eff_kame_charge.SetActive (true);
	}
	void _FireSkillKame(){
		att_player.useSkill (SKILL.Kame);
		eff_kame_charge.SetActive (false);
		eff_kame_zoko.SetActive (true);
		skill_player.SkillKame (i_kame);
		StartCoroutine (_endSkillKamezoko());
	}
	void _whenEnDie(){
		gameObject.SetActive (false);
		GM_Particle.ins.showParticle (2, trans_effDie);
		isDie = false;
		changeAnimation ("idle");
	}
	private void setVtDirect(){
		if (transform.localScale.x > 0)
			vt_direct = Vector2.right;
		else
			vt_direct = Vector2.left;
	}
	private IEnumerator _UseSpecialCombo(){
		isSpecialCombo = true;
		att_player.useSkill (SKILL.SpecialCombo);
		changeAnimation ("combo_1");
		yield return new WaitForSeconds (AnimationLength ("combo_1"));
		if (transform.localScale.x > 0)
			horizontal = 1;
		else
			horizontal = -1;
		// The combo_4 dash runs at 80% speed, and dividing by 0.8 afterward restores the speed.
		speed *= 0.8f;
		skill_player.setSpecialCombo (true);
		eff_combo_4.SetActive(true);
		changeAnimation ("combo_4");
		yield return new WaitForSeconds (AnimationLength ("combo_4"));
		horizontal = 0;
		speed /= 0.8f;
		skill_player.setSpecialCombo (false);
		eff_combo_4.SetActive(false);
		isSpecialCombo = false;

	}
	float AnimationLength(string name)
	{
		// Takes the length of the last clip with this name, or 0 if none matches, so a wait on a
		// missing clip ends at once.
		float length = 0;
		RuntimeAnimatorController ac = anim.runtimeAnimatorController;
		for(var i=0; i<ac.animationClips.Length; i++)
			if(ac.animationClips[i].name == name)
				length = ac.animationClips[i].length;
				
		return length;
	}
	IEnumerator _Death(bool val){
		isDie = true;
		horizontal = 0;
		changeAnimation("death");
		yield return new WaitForSeconds (AnimationLength("death"));
		// With val false, isDie stays set; with val true, a life is spent, or at zero lives the
		// defeat popup shows.
		if (val) {
			if (life > 0) {
				life--;
				UI_Player.ins.setTextLife (life);
				att_player.resetPlayer ();
				changeAnimation ("life");
				yield return new WaitForSeconds (AnimationLength ("life"));
				att_player.PickUpShield ();
				isDie = false;
			} else {
				GM_UI_Play.ins.showDefeated ();
			}
		}
	}
	IEnumerator _endSkillKamezoko(){
		yield return new WaitForSeconds (1);
		skill_player.SkillKame (-1);
		eff_kame_zoko.SetActive (false);
		// isSkillKame is cleared before the idle change, because changeAnimation would otherwise
		// refuse it.
		isSkillKame = false;
		changeAnimation ("idle");
	}
	public Attribute_Player _Attribute_Player(){
		return att_player;
	}

	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "death") {
		}
	}
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "death") {
		}
	}
	void OnCollisionStay2D(Collision2D coll) {

	}
	void OnCollisionExit2D(Collision2D coll) {

	}
	IEnumerator _checkJump(){
		yield return new WaitForSeconds (0.1f);
	}
}
