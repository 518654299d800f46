/*
 * Moves the camera toward the player horizontally with SmoothDamp, but only while isMove is set
 * and the player is strictly between min_x and max_x; outside that range the camera holds still.
 * The player is found by the "player" tag in Start, and the camera aspect is forced to 16:9.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
	
	private GameObject player;
	public float max_x,min_x;
	private float offset_start_cam;
	private float x, y, yVelocity,xVelocity;
	public bool isMove = true;
	public float smoothTime = 30f;

	void Start () {
		if (player == null)
			player = GameObject.FindWithTag ("player");

		GetComponent<Camera> ().aspect = 1.7777778f;
		offset_start_cam = transform.position.x;

	}
	void Update () {
		if (isMove) {
			if (player.transform.position.x < max_x) {
				if (player.transform.position.x > min_x) {
					x = player.transform.position.x;
					y = player.transform.position.y;
					float newY = Mathf.SmoothDamp (transform.position.y, player.transform.position.y, ref yVelocity, smoothTime);
					float newX = Mathf.SmoothDamp (transform.position.x, player.transform.position.x, ref xVelocity, smoothTime);
					transform.position = new Vector3 (newX, transform.position.y, transform.position.z);
				}
			}
		}
	}
	private void FindPlayer(){
		
	}
}
