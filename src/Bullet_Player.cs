using UnityEngine;

public class Bullet_Player : MonoBehaviour
{

	public float speed;                 		// Tốc độ	
    [HideInInspector]
    public Vector2 localScale = new Vector2(1f,1f);
	public int damage;							// Sát thương
	public GameObject effVacham;		// Hiệu ứng vào chạm
	public Transform trans_vacham; 	// Vị trí hiệu ứng

    private Vector2 vectorMove;
    private float _waitTime;
    private void Awake()
    {
        // The hero's bullets pass through everything on the "player" layer.
        Physics2D.IgnoreLayerCollision(gameObject.layer, LayerMask.NameToLayer("player"));
    }

    void OnEnable()
    {
        // Reset on every enable because pooled bullets are reused.
        _waitTime = 0;
    }

    public void setVectorMove(Vector2 vtDirect)
    {
        vectorMove = vtDirect;
        // Faces the bullet the way it flies.
        if (vtDirect.x < 0f)
            transform.localScale = new Vector2(-localScale.x, transform.localScale.y);
        else
            transform.localScale = new Vector2(localScale.x, transform.localScale.y);
    }

	void Update () 
	{
            // A bullet lives about 4 seconds after being enabled, then goes back to the pool.
            if (_waitTime < 4)
            {
                _waitTime += Time.deltaTime;
                transform.Translate(vectorMove * Mathf.Lerp(0, speed, Time.deltaTime));
            }
            else
            {
                SmartPool.Despawn(this.gameObject);
            }
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
        // Any trigger despawns the bullet; only the enemy tag takes damage.
        SmartPool.Despawn(this.gameObject);
        SmartPool.Spawn(effVacham, trans_vacham.position, Quaternion.identity);
        if (coll.gameObject.tag == "enemy")
		{
            coll.gameObject.GetComponent<IsHit>()._IsHit(damage);
		}
	}
}
