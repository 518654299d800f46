/*
 * Returns its own game object to SmartPool when DisableObj is called.
 */
using UnityEngine;

public class Disable_Animation : MonoBehaviour {

    void DisableObj()
    {
        SmartPool.Despawn(gameObject);
    }

	
}
