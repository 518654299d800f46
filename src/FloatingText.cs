using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour {

	public Animator animator;
    Text damageText;
    int rd;

    void OnEnable()
    {
         // Evaluates the animator first, so clipinfo holds the playing clip on a first spawn too.
         animator.Update(0f);
         AnimatorClipInfo[] clipinfo = animator.GetCurrentAnimatorClipInfo(0);
         damageText = animator.GetComponent<Text>();
         // Range is 0..29; 0 keeps the prefab colour, 1-10 yellow, 11-20 green, 21-29 red.
         rd = Random.Range(0, 30);
         if (rd > 20)
             damageText.color = Color.red;
         else if (rd > 10)
             damageText.color = Color.green;
         else if (rd > 0)
             damageText.color = Color.yellow;
        // Despawns once the current clip ends.
        StartCoroutine(_desTroy(clipinfo[0].clip.length));
    }

    IEnumerator _desTroy(float time)
    {
        yield return new WaitForSeconds(time);
        SmartPool.Despawn(gameObject);
    }

    public void SetText(string text)
    {
        damageText.text = text;
    }

}
