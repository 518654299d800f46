/*
 * Plays clip through GM_Sound each time the object is enabled, once or looped depending on isLoop,
 * and stops looped playback when the object is disabled.
 */
using UnityEngine;

public class Check_Sound : MonoBehaviour {

    public AudioClip clip;
    public bool isLoop;



	void Start ()
    {
	
	}

    void OnEnable()
    {
        if (GM_Sound.ins != null)
        {
            if (!isLoop)
            {
                GM_Sound.ins.PlaySound(clip);
            }
            else
            {
                GM_Sound.ins.LoopSound3(clip);
            }

        }
    }

    void OnDisable()
    {
        // Only looped playback is stopped here; a one-shot clip is left to play out.
        if (isLoop && GM_Sound.ins != null)
        {
            GM_Sound.ins.StopSound();
        }
    }


}
