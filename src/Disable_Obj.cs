/*
 * On disable, puts sp_laze back on the cached renderer and hides each listed object, so the next
 * enable starts from that state.
 */
using UnityEngine;

public class Disable_Obj : MonoBehaviour {

    public Sprite sp_laze;
    public GameObject[] hideObj;
    SpriteRenderer ren_laze;

    void Start()
    {
        ren_laze = GetComponent<SpriteRenderer>();
    }

    void OnDisable()
    {
        ren_laze.sprite = sp_laze;
        for (int i = 0; i < hideObj.Length; i++)
        {
            hideObj[i].SetActive(false);
        }
    }
}
