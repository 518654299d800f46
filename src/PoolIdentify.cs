/*
 * Keeps a reference to a Pool on its game object.
 */
using UnityEngine;

public class PoolIdentify : MonoBehaviour {
	public Pool pool;
}
