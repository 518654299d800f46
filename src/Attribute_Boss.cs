/*
 * Tracks a boss's health and shrinks its health bar on each hit. When health reaches zero it hides
 * the bar, adds coins, disables the collider and passes death to the IsHit component on the same
 * object. Start copies health into cur_health, so it has to run before any hit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Attribute_Boss : MonoBehaviour {

    public GameObject health_bar;                   // thanh máu
	public GameObject healthObj;					// object máu

    public int health;                              // máu boss
    private bool isEnemy;
    public int coin = 100;

    private int cur_health;                         // máu cur boss
    private float f_health;                         // cur/health
    private void Start()
    {
        cur_health = health;
    }
    private void Update()
    {
        
    }
    // boss is hit
    public void Is_Hit(int h)
    {
        // rd is 0 to 29: 21–29 picks particle 4, 11–20 picks particle 5, and 0–10 picks particle
        // 3.
        int rd = Random.Range(0, 30);
        if (rd > 20)
            GM_Particle.ins.randomParticle(4, transform);
        else if (rd > 10)
            GM_Particle.ins.randomParticle(5, transform);
        else
            GM_Particle.ins.randomParticle(3, transform);
        cur_health = cur_health - h;
        // The float cast avoids integer division: 150 of 200 gives 0.75, not 0.
        f_health = (float)cur_health/health;
        health_bar.transform.localScale = new Vector2(f_health,1f);
		// Using <= also catches a hit that takes health below zero, for example 5 left and 8
		// damage.
		if (cur_health <= 0) 			// nếu máu = 0 -> chết
        {
            _Death ();
        }
    }
    public void Victory()
    {
        StartCoroutine(_Victory());
    }
    public void setEnemy(bool val)
    {
        isEnemy = val;
    }
    // when die
	private void _Death()
	{
		healthObj.SetActive (false);
        GM_Coin.ins.AddCoin(coin);
        GetComponent<Collider2D>().enabled = false;
        GetComponent<IsHit>().Death();
    }
    IEnumerator _Victory()
    {
        GM_UI_Play.ins.showVictory();
        yield return new WaitForSeconds(0.5f);
    }
}
