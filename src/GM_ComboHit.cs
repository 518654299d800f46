/*
 * Counts hits for the combo display. Each HitComBo plays the show animation, raises the text by
 * one every 0.03 s, and plays the hide animation 0.5 s after counting ends. ins is set in Start,
 * so callers that run earlier find it null.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GM_ComboHit : MonoBehaviour {

    public Animation ComboHitObj;
    public Text txt_hit;
    public static GM_ComboHit ins;

    private int cur_hit = 0;
    private int max_hit = 0;

	// Use this for initialization
	void Start ()
    {
        ins = this;
    }

    public void HitComBo(int hit)
    {
        StartCoroutine(_hitCombo(hit));
    }

    IEnumerator _hitCombo(int hit)
    {
        ComboHitObj.Play("combo_hit");
        max_hit += hit;
        // A hit of 3 takes three steps over 0.09 s. Each call runs its own coroutine, so an
        // earlier hide can play while a later count is still running.
        for (int i = hit; i > 0; i--)
        {
            cur_hit = cur_hit + 1;            // cộng dồn thêm hit
            txt_hit.text = cur_hit.ToString();// chuyển sang format txt
            yield return new WaitForSeconds(0.03f);
        }
        yield return new WaitForSeconds(0.5f);
        ComboHitObj.Play("hide_combo_hit");
    }

}
