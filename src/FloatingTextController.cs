/*
 * Spawns pooled popup text under a canvas near a given transform; ins is only set in Start, so
 * callers must wait until that has run.
 */
using UnityEngine;

public class FloatingTextController : MonoBehaviour {

    public GameObject popupText, canvas;
    public static FloatingTextController ins;


    void Start()
    {
        ins = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
        }


    }

    public void Initialize()
    {
       
    }

    public void CreateFloatingText(string text, Transform location)
    {
		// The random offset lies within 0.2 units of the location.
		Vector2 offset = Random.insideUnitCircle * 0.2f;

        GameObject instance = SmartPool.Spawn(popupText, location.position - new Vector3(offset.x, offset.y, 0), Quaternion.identity);
        instance.transform.SetParent(canvas.transform, false);
        // SetText writes to the Text that FloatingText looks up in OnEnable, so the instance must
        // already be active here.
        instance.GetComponent<FloatingText>().SetText(text);
    }
}
