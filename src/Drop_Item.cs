using UnityEngine;

public class Drop_Item : MonoBehaviour {

	public GameObject[] items;				// vật phẩm rơi ra
	public static Drop_Item ins;

	void Start () {
		ins = this;
	}

	/// <summary>
	/// Spawns one of the items, picked at random, where trans stands.
	/// </summary>
	public void Drop(Transform trans){
		SmartPool.Spawn (items [Random.Range (0, items.Length)], trans.position, Quaternion.identity);
	}
}
