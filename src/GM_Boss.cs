using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Shared boss logic: patrols between trans_start and trans_end, raycasts for the player, punches
/// within kc_combo, shoots only when not isEnemy, and is knocked back by hits. Needs an Animator
/// and an Attribute_Boss on the same object, plus objects tagged trans_start and trans_end in the
/// scene.
/// </summary>
public abstract class GM_Boss : MonoBehaviour, IsHit {
    public bool isEnemy = true ;         // nếu là địch thì to
    public bool isLeft;                 // điều khiển vị trí boss di chuyển trong map
    public bool isRun;                  // boss có được chạy không
    public bool isScanSkill = true;     // boss có tìm kiếm chỉ số để sử dụng kỹ năng hay không
    public bool isScanPlayer;           // nếu trong sách có order thì lại ng về đấm đá
    public float speedMove = 1;         // tốc độ chạy

    public GameObject pref_bullet;      // đạn
    public bool isShoot;                // boss có thể bắn được không
    public float kc_combo = 1;          // khoảng cách từ quái đến người chơi để tấn công
    public int max_bullet = 2;          // số đạn max
    public int max_combo = 1;           // số đấm đá max
    public int damage = 8;              // vật lý của đòn đánh

    [HideInInspector]
    public Vector2 vt_direc = Vector2.left;
    [HideInInspector]
    public Vector2 vt_player = Vector2.left;
    [HideInInspector]
    public float kc_shoot = 4;          // khoảng cách để bắn đạn

    public Transform trans_scan;        // transform để bắn raycast tìm người chơi
    public Transform trans_skill;       // transform để bắn raycast tìm dính đòn
    public Transform trans_fire;        // transform để bắn đạn

    private Animator anim;      // animator boss
    private Attribute_Boss att_boss;    // máu của boss

    private RaycastHit2D ray2D_left;            // raycast2D chiều bên trái
    private RaycastHit2D ray2D_right;           // raycast2D chiều bên phải
    private RaycastHit2D ray2d_scan_kick;
    private RaycastHit2D ray2d_scan_punch;

    //raycast2D hit player
    private RaycastHit2D ray2D_skill;
    private GameObject player;      // đối tượng người chơi

    public bool isPlayer;           // nếu nhìn thấy player thì TRUE
    private bool isSkill;           // nếu có skill thì trở thành true

    private bool isHit;             // nếu trúng đòn đánh thủ
    private bool isHit2;           //nếu trúng đòn đánh lần 2

    private bool isDeath;           // nếu death chuyển thành true

    private bool is_Player_Combo;   // kiểm tra chạm 2 cái thì true
    private int x_back;

    private int rd_back;

    private string cur_anim = "idle";     // animation hiện tại
    private int i_skill = 1;        // số lượng của chưởng cần tung ra
    private int i_hit;              // số lần player đánh đc quái
    private float time_shoot;       // thời gian bắn đạn
    private float time_player_combo;// thời gian combo của player; nếu >1f thì trừ 0 

    private Transform trans_start;  // vị trí bắt đầu
    private Transform trans_end;    // vị trí kết thúc

    private Vector2 vt_scale;       // kích thước ban đầu
    //--------------------------------AWAKE
    public abstract void _Awake();
    void Awake()
    {
        _Awake();
    }
    //--------------------------------START
    public abstract void _Start();
    void Start()
    {
        trans_start = GameObject.FindGameObjectWithTag("trans_start").transform;    // tìm vị trí bắt đầu
        trans_end   = GameObject.FindGameObjectWithTag("trans_end").transform;      // tìm vị trí kết thúc
        vt_scale = transform.localScale;    // scale bắt đầu
        anim = GetComponent<Animator>();    // animator của quái

        // Length of the clip named "shoot", or 0 if there is none; it is the wait between bullets
        // in a volley.
        time_shoot = AnimationLength("shoot");  // thời gian để lấy đạn

        att_boss = GetComponent<Attribute_Boss>();      // máu boss
        att_boss.setEnemy(isEnemy);

        if (isRun)  // là tấn công thì bước đến và chon kỹ năng
            _setMove();
        _Start();
    }
    //--------------------------------UPDATE
    public abstract void _Update();
    void Update()
    {
        if (!isDeath)
        {
            _scanPlayer();

            // Each hit restarts this window, so three hits must land within 1.5 s of each other to
            // reach hit_2.
            if (is_Player_Combo)  // kiểm tra thời gian combo của player
            {
                time_player_combo += Time.deltaTime;
                if (time_player_combo > 1.5f)         // nếu >1.5 thì reset lại
                {
                    is_Player_Combo = false;
                    i_hit = 0;                          // combo có 2 cú thì này = 0
                }
            }
            if (isRun && !isHit) { move(); }            // di chuyển
            if (isSkill ) { 
                Skill();
            }
            // _beforeShoot clears isShoot at once, so the volley coroutine starts only once per
            // cycle.
            if (isShoot && !isEnemy ) { beforeShoot(); }  // quái bắn

            if (player != null) { scanSkillNormal(); }    // scan player

            _Update();  // void update được viết trong child

        }
        // Knockback runs even after death. During hit_2 or death it slides 2 units/s every frame;
        // otherwise it moves one frame at 13..24 units/s, and then x_back is cleared.
        if (x_back != 0) {
            if (isHit2)
                rd_back = 2;
            else
                rd_back = UnityEngine.Random.Range(13, 25);
            if (x_back == -1)
                transform.Translate(Vector2.left * Time.deltaTime * rd_back);
            else
                transform.Translate(Vector2.right * Time.deltaTime * rd_back);
            if (!isHit2)
                x_back = 0;
        }
    }

    /// <summary>
    /// Bắt đầu kỹ năng
    /// </summary>
    public void startSkill()
    {
        isSkill = true;
        // i_skill 1 and 2 pick sounds 2 and 3; any higher value shares sound 4.
        if (i_skill == 1)
            GM_Sound.ins.Sound_1("player", 2);
        else if (i_skill == 2)
            GM_Sound.ins.Sound_1("player", 3);
        else
            GM_Sound.ins.Sound_1("player", 4);
    }
    /// <summary>
    /// Kết thúc skill
    /// </summary>
    public void endSkill()
    {
        // Pause before moving again: 0.5 s when not isEnemy, 1 s when isEnemy.
        if(!isEnemy)
            Invoke("_enableSkill", 0.5f);
        else
            Invoke("_enableSkill", 1f);
        changeAnimation("idle");
    }
    /// <summary>
    /// Trươc khi bắn skill
    /// </summary>
    public void beforeShoot()
    {
        StartCoroutine(_beforeShoot());
    }
    /// <summary>
    /// Bắt đầu bắn skill
    /// </summary>
    public void shootBullet()
    {
        // Re-arms the scan so the next frame can re-aim; the bullet's direction comes from the
        // current vt_player.
        ScanPlayer();
        GameObject o_skill = SmartPool.Spawn(pref_bullet, trans_fire.position,Quaternion.identity);
        o_skill.GetComponent<Bullet_Enemy>().setVectorMove(vt_player, transform.localScale);
    }

    /// <summary>
    /// Dò Player rồi thì dùng skill ra đòn
    /// </summary>
    private void scanSkillNormal()
    {
        // nếu boss là đich và đc phép tìm và khống cách đén player < kc
        if (isScanSkill && Vector2.Distance(transform.position, player.transform.position) < kc_combo)
        {
            // Cleared so the combo fires once per approach; _setUseSkill or _enemyBack set it
            // again.
            isScanSkill = false;
            isScanPlayer = true;
            randomSkill();
        }
    }
    /// <summary>
    /// Di chuyển bot
    /// </summary>
    private void move()
    {
        // Patrol goes back and forth. Scale and direction are rewritten only when the facing
        // actually differs.
        if (isLeft)
        {
            if (transform.position.x > trans_end.position.x)
            {
                if (transform.localScale.x != vt_scale.x)
                {
                    transform.localScale = new Vector2(vt_scale.x, vt_scale.y);
                    vt_direc = Vector2.left;
                }
                transform.position = Vector3.MoveTowards(transform.position, new Vector2(trans_end.position.x, transform.position.y), Time.deltaTime * speedMove);
            }
            else
                isLeft = false;
        }
        else if (transform.position.x < trans_start.position.x)
        {
            if (transform.localScale.x != -vt_scale.x)
            {
                transform.localScale = new Vector2(-vt_scale.x, vt_scale.y);
                vt_direc = Vector2.right;
            }
            transform.position = Vector3.MoveTowards(transform.position, new Vector2(trans_start.position.x, transform.position.y), Time.deltaTime * speedMove);
        }
        else if (transform.position.x >= trans_start.position.x)
        {
            isLeft = true;
        }
    }
    /// <summary>
    /// Skill vừa random
    /// </summary>
    /// 
    public void randomSkill()
    {
        // Not random: it cycles combo_1 .. combo_<max_combo>, e.g. max_combo 3 gives 1, 2, 3, 1.
        // Running stops until _setMove.
        isRun = false;
        changeAnimation("combo_" + i_skill);
        i_skill++;
        if (i_skill > max_combo)
            i_skill = 1;
    }

    /// <summary>
    /// Sử dụng skill rồi nếu trúng thì trừ máu player
    /// </summary>
    private void Skill()
    {
        // A 1-unit ray every frame while isSkill is set; the first hit clears it, so one swing
        // damages once.
        ray2D_skill = Physics2D.Raycast(trans_skill.position, vt_player, 1f, LayerMask.GetMask("player"));
        if (ray2D_skill.collider != null && ray2D_skill.collider.tag == "player")
        {
            isSkill = false;
            Player.ins._Attribute_Player()._TruMau(damage, transform.localScale);
        }
    }
    /// <summary>
    /// Dò player
    /// </summary>
    private void _scanPlayer()
    {
        // Facing comes from the scale sign, which must exactly equal +vt_scale.x or -vt_scale.x.
        if (transform.localScale.x == -vt_scale.x)
        {
            vt_direc = Vector2.right;
            vt_player = Vector2.right;
        }
        if (transform.localScale.x == vt_scale.x)
        {
            vt_direc = Vector2.left;
            vt_player = Vector2.left;
        }

        ray2D_left = Physics2D.Raycast(trans_scan.position, vt_direc, 10f, LayerMask.GetMask("player"));
        Debug.DrawRay(trans_scan.position, vt_direc * 10f, Color.red);
        // Opposite ray; if the player is behind, the boss turns around before locking on.
        ray2D_right = Physics2D.Raycast(trans_scan.position, -vt_direc, 10f, LayerMask.GetMask("player"));
        Debug.DrawRay(trans_scan.position, -vt_direc * 10f, Color.blue);

        if (ray2D_left.collider != null && ray2D_left.collider.tag == "player" && isScanPlayer == true)
        {
            vt_player = vt_direc;
            isScanPlayer = false;
            findPlayer(ray2D_left.collider.gameObject);
        }
        if (ray2D_right.collider != null && ray2D_right.collider.tag == "player" && isScanPlayer == true)
        {
            transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
            // When the new facing, as a direction, differs from the aim, the aim and the patrol
            // turn with it.
            if (-transform.localScale.x / vt_scale.x != vt_player.x)
            {
                vt_player = -vt_player;
                vt_direc = vt_player;
                isLeft = !isLeft;
            }
            isScanPlayer = false;
            findPlayer(ray2D_right.collider.gameObject);
        }

        
    }
    public void ScanPlayer()
    {
        isScanPlayer = true;
    }
    /// <summary>
    /// Boss bị hit
    /// </summary>
    /// 
    public void _IsHit(int damage_hit)
    {
        StartCoroutine(_Hit(damage_hit));
    }
    /// <summary>
    /// Boss bị chết
    /// </summary>
    public void Death()
    {
        StartCoroutine(_Death());
    }

    /// <summary>
    /// Chuyển đổi animation
    /// </summary>
    /// <param name="strAnim"></param>
    public void changeAnimation(string strAnim)
    {
        // "shoot" fires even when already current, so every bullet in a volley replays it.
        // Anything else repeats nothing and is ignored after death.
        if ((cur_anim != strAnim && !isDeath) || strAnim == "shoot")
        {
            cur_anim = strAnim;
            anim.SetTrigger(strAnim);
        }
    }
    /// <summary>
    /// vector để bắn đạn
    /// </summary>
    public void getVectorDerect()
    {
        if (transform.localScale.x == -vt_scale.x)
        {
            vt_direc = Vector2.right;
        }
        else
        {
            vt_direc = Vector2.left;
        }
    }
    void _enableSkill()
    {
        isSkill = false;
        _setMove();
    }
    //===============================================================================
    //===============================================================================
    //-------------------------------------------------------
    void findPlayer(GameObject _player)
    {
        // Only the first player seen is kept.
        if (isPlayer == false)
        {
            isPlayer = true;
            player = _player;
        }
    }
    /// <summary>
    /// Boss bị player đánh trúng
    /// </summary>
    /// <param name="damage_hit"></param>
    /// <returns></returns>
    IEnumerator _Hit(int damage_hit)
    {
        is_Player_Combo = true; time_player_combo = 0;
        setBackBoss();
        FloatingTextController.ins.CreateFloatingText(damage_hit + "", transform);
        GM_ComboHit.ins.HitComBo(1);

        att_boss.Is_Hit(damage_hit);
        i_hit++;
        // During a hit reaction, further hits still deal damage and count, but start no new
        // reaction.
        if (!isHit)  // nếu chưa bị hit thì khởi double hit
        {
            isHit = true;
            // On the third hit in the window, the collider is off for 2.2 s (0.7 + 1.5) and the
            // sliding knockback lasts the first 0.7 s.
            if (i_hit > 2)  // nếu đánh đến 3 đòn
            {
                i_hit = 0;
                isHit2 = true;
                // Integer range, so the sound index is 0..4.
                GM_Sound.ins.Sound_1("enemy", Random.Range(0, 5));
                GetComponent<Collider2D>().enabled = false;
                changeAnimation("hit_2");
                yield return new WaitForSeconds(0.7f);
                isHit2 = false;
                yield return new WaitForSeconds(1.5f);
                GetComponent<Collider2D>().enabled = true;
            }
            else  // hit thường
            {
                changeAnimation("hit");
                yield return new WaitForSeconds(0.5f);
            }
            isHit = false;
            _setMove();
        }
    }
    void _setMove()
    {
        _setUseSkill();     // chọn kỹ năng
        // When not isEnemy and the player is known, the patrol heads toward the player.
        if (!isEnemy && isPlayer)     // nếu là player
        {
            if (transform.position.x > player.transform.position.x)
                isLeft = true;
            else
                isLeft = false;
        }
        changeAnimation("run");
        isRun = true;
    }
    void _setUseSkill()
    {
        // rd is 0..19. When isEnemy, 11..19 (9 in 20) enables the combo scan, otherwise the patrol
        // reverses. When not isEnemy, 7..19 (13 in 20).
        int rd = Random.Range(0, 20);
        if (isEnemy)
        {
            if (rd > 10)
                isScanSkill = true;

            else
                isLeft = !isLeft;
        }
        else
        {
            ScanPlayer();
            if (rd > 6)
                isScanSkill = true;
        }
    }
    void setBackBoss()
    {
        if (player != null)
        {
            // Pushes away from the player: 1 is right, -1 is left. With no player found there is
            // no knockback.
            if (player.transform.position.x <= transform.position.x)
            {
                x_back = 1;
            }
            else
            {
                x_back = -1;
            }
        }
    }
    /// <summary>
    /// If several clips share the name, the last one wins.
    /// </summary>
    float AnimationLength(string name)
    {
        float length = 0;
        RuntimeAnimatorController ac = anim.runtimeAnimatorController;
        for (int i = 0; i < ac.animationClips.Length; i++)
            if (ac.animationClips[i].name == name)
                length = ac.animationClips[i].length;
        return length;
    }
    /// <summary>
    /// Timeline: 0.2 s, then max_bullet times time_shoot, then 0.5 s idle, then moving again, then
    /// 6 or 7 s (integer range excludes 8) before the next volley. E.g. 2 bullets at 0.4 s take 1.5
    /// s.
    /// </summary>
    IEnumerator _beforeShoot()
    {
        isRun = false;
        isShoot = false;
        ScanPlayer();
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < max_bullet; i++)
        {
            changeAnimation("shoot");
            yield return new WaitForSeconds(time_shoot);
        }
        changeAnimation("idle");
        yield return new WaitForSeconds(0.5f);
        _setMove();
        yield return new WaitForSeconds(Random.Range(6, 8));
        isShoot = true;
    }
    IEnumerator _enemyBack()
    {
        // Touching the player reverses the patrol; scans come back after 1 s.
        isLeft = !isLeft;
        yield return new WaitForSeconds(1f);
        ScanPlayer();
        isScanSkill = true;
    }
    IEnumerator _Death()
    {
        setBackBoss();
        // isHit2 keeps the death knockback sliding every frame until the object is destroyed.
        isHit2 = true;
        // Must come before isDeath is set, because changeAnimation ignores everything but "shoot"
        // once dead.
        changeAnimation("death");
        isDeath = true;
        Drop_Item.ins.Drop(transform);
        GM_Map.ins.EnemyDeath();
        yield return new WaitForSeconds(1f);
        // The object is removed about 2 s after death: a 1 s wait plus a 1 s delay.
        Destroy(gameObject, 1f);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "player")
            StartCoroutine(_enemyBack());
    }
}
