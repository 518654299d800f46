/*
 * On each enable, waits time seconds and then despawns its game object, so every pooled reuse
 * restarts the timer.
 */
using UnityEngine;
using System.Collections;

public class Disable_Particle : MonoBehaviour {

    public float time;
    
    void OnEnable()
    {
        StartCoroutine(_Disable());
    }

	IEnumerator _Disable()
    {
        yield return new WaitForSeconds(time);
        SmartPool.Despawn(gameObject);
    }
	
}
