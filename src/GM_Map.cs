/*
 * Runs one level by starting a countdown clock and an enemy spawner together in Start. The level
 * is won when enough enemies have died and lost when the clock reaches zero first. The spawner
 * raises max_enemy at the start of each wave, so the kill target grows as waves arrive, and
 * EnemyDeath counts each kill against it. DropEnemy places a random prefab at a random spawn point
 * and raises that point's sorting order, so later spawns draw above earlier ones. The static ins
 * gives other scripts the live instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GM_Map : MonoBehaviour
{
    public int total_wave = 1;
    public int min_drop_enemy = 1;
    public int max_drop_enemy = 5;
    public int total_boss;
    public GameObject[] boss_low;
    public GameObject[] boss_hight;
    public GameObject[] enemy_low;
    public GameObject[] enemy_hight;
    public Transform[] trans_enemy_low_left;
    public Transform[] trans_enemy_hight_left;
    public Transform[] trans_enemy_low_right;
    public Transform[] trans_enemy_hight_right;
    public int time;

    /// <summary>
    /// Spawn-point index i uses entry i of these tables, so each transform array can hold at most
    /// three points. For example, the first low spawn at point 0 gets order -149.
    /// </summary>
    private int[] order_low = { -150, -99, -49};
    private int[] order_hight = { 5, 36, 67 };
    public static GM_Map ins;
    int num_enemy = 0;
    int max_enemy = 0;
    bool isDefeated = false;
    bool isVictory = false;
    Text txt_time;
    void Start()
    {
        ins = this;
        // Bosses count toward the kill target, so they must also die before victory.
        max_enemy += total_boss;
        if (txt_time == null)
        { txt_time = GameObject.FindWithTag("txt_time").GetComponent<Text>(); }
        StartCoroutine(_clock());
        StartCoroutine(_dropEnemyAnyTime());
    }

    public void EnemyDeath()
    {
        num_enemy++;
        if (num_enemy >= max_enemy && !isDefeated)
        {
            isVictory = true;
            GM_UI_Play.ins.showVictory();
        }
    }


    IEnumerator _clock()
    {
        // With time = 3, the display reads 2, 1 and 0 a second apart, and defeat follows at 3 s
        // unless victory was set. After victory the loop keeps running but freezes the display.
        for (int i = time; i > 0;i-- )
        {
            if (!isVictory)
            {
                time--;
                txt_time.text = time.ToString();
            }
            yield return new WaitForSeconds(1f);
        }
        if (!isVictory)
        {
            isDefeated = true;
            GM_UI_Play.ins.showDefeated();
        }
    }

    public void DropEnemy(GameObject[] boss, Transform[] arr_trans_enemy,bool check_low)
    {

        int index_boss = Random.Range(0, boss.Length);
        int index = Random.Range(0, arr_trans_enemy.Length);
        int order = 0;
        if (check_low)
        {
            order_low[index]++;
            order = order_low[index];
        }
        else
        {
            order_hight[index]++;
            order = order_hight[index];
        }

        // Instantiate copies the source object's position, so the prefab is moved first to make
        // the clone appear at the chosen point.
        boss[index_boss].transform.position = arr_trans_enemy[index].position;
        GameObject enemy = Instantiate(boss[index_boss]);
        // Each prefab needs a SpriteRenderer on its root object.
        enemy.GetComponent<SpriteRenderer>().sortingOrder = order;
    }

    IEnumerator _dropEnemyAnyTime()
    {
        for (int i = 0; i < total_wave; i++)
        {
            // The integer Random.Range excludes its max, so the defaults give 1 to 4 enemies.
            int rd_enemy_right = Random.Range(min_drop_enemy, max_drop_enemy);
            int rd_enemy_left = Random.Range(min_drop_enemy, max_drop_enemy);
            // Each side count is spawned twice below (right, left, right, left), hence the factor
            // 2.
            max_enemy += 2 * rd_enemy_left;
            max_enemy += 2 * rd_enemy_right;
            for (int j = 0; j < rd_enemy_right; j++)
            {
                DropEnemy(enemy_low, trans_enemy_low_right,true);
                yield return new WaitForSeconds(0.5f);
            }

            for (int j = 0; j < rd_enemy_left; j++)
            {
                DropEnemy(enemy_hight, trans_enemy_hight_left,false);
                yield return new WaitForSeconds(0.4f);
            }
            yield return new WaitForSeconds(2f);
            for (int j = 0; j < rd_enemy_right; j++)
            {
                DropEnemy(enemy_hight, trans_enemy_hight_right,false);
                yield return new WaitForSeconds(0.5f);
            }

            for (int j = 0; j < rd_enemy_left; j++)
            {
                DropEnemy(enemy_low, trans_enemy_low_left,true);
                yield return new WaitForSeconds(0.5f);
            }
            // The integer overload gives a pause of 12 to 17 whole seconds.
            yield return new WaitForSeconds(Random.Range(12, 18));
        }
        yield return new WaitForSeconds(1f);

        GameObject[] boss = null;
        Transform[] trans_boss = null;
        // Values 6 to 9 pass, so boss_low is picked 4 times in 10. The side is chosen the same
        // way.
        if (Random.Range(0, 10) > 5)
        {
            boss = boss_low;
            if (Random.Range(0, 10) > 5)
            {
                trans_boss = trans_enemy_low_left;
            }
            else
            {
                trans_boss = trans_enemy_low_right;
            }
            
        }
        else
        {
            boss = boss_hight;
             if (Random.Range(0, 10) > 5)
            {
                trans_boss = trans_enemy_hight_left;
            }
            else
            {
                trans_boss = trans_enemy_hight_right;
            }
        }
        // All bosses come from the chosen group and spawn-point list. They take sorting orders
        // from the high table.
        for (int i = 0; i < total_boss; i++)
        {
            DropEnemy(boss, trans_boss,false);
            yield return new WaitForSeconds(1f);
        }
    }
}
