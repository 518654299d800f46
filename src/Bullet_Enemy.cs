/*
 * Moves a pooled enemy projectile in a set direction for up to four seconds, then returns it to
 * SmartPool. When it enters any trigger it despawns, spawns its impact effect, and damages the
 * player if the collider is tagged "player". setVectorMove gives it a direction after it spawns,
 * and OnEnable restarts the timer so a reused bullet gets its full lifetime.
 */
using UnityEngine;

public class Bullet_Enemy : MonoBehaviour
{

	public float speed;                 		// Tốc độ	
    [HideInInspector]
    public Vector2 localScale = new Vector2(1f,1f);
	public int damage;							// Sát thương
	public GameObject effVacham;		// Hiệu ứng vào chạm
	public Transform trans_vacham; 	// Vị trí hiệu ứng

    private Vector2 vectorMove;
    private float _waitTime;
    private Quaternion rotation;
    private Quaternion lockRotation;
    private void Awake()
    {
        // Bullets pass through everything on the "enemy" layer.
        Physics2D.IgnoreLayerCollision(gameObject.layer, LayerMask.NameToLayer("enemy"));
    }
    void Start()
    {
    }

    void OnEnable()
    {
        _waitTime = 0;
    }

    public void setVectorMove(Vector2 vtDirect, Vector2 scale)
    {
        vectorMove = vtDirect;
        // The sign of the shooter's x scale decides which way the bullet faces; its y scale stays
        // the same.
        if (scale.x < 0f)
            transform.localScale = new Vector2(-localScale.x,transform.localScale.y);
        else
            transform.localScale = new Vector2(localScale.x, transform.localScale.y);
    }

	void Update () 
	{
            if (_waitTime < 4)
            {
                _waitTime += Time.deltaTime;
                // Lerp clamps t to 0..1, so this step is speed * deltaTime; for example, speed 10
                // at 0.02 s moves 0.2 units.
                transform.Translate(vectorMove * Mathf.Lerp(0, speed, Time.deltaTime));
            }
            else
            {
                // For Smart Pool v5 use:
                SmartPool.Despawn(this.gameObject);
            }
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
        // Every trigger despawns the bullet, not only the player's.
        _disableSkill();
        if(coll.gameObject.tag == "player")
		{
            Player.ins._Attribute_Player()._TruMau(damage, transform.localScale);
		}
	}
	// kích hoạt hiệu ứng skill
	void _disableSkill()
	{
        // For Smart Pool v5 use:
        SmartPool.Despawn(this.gameObject);

        SmartPool.Spawn(effVacham, trans_vacham.position, Quaternion.identity);
	}
}
