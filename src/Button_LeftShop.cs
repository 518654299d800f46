/*
 * Routes a shop tab button's click to GM_Shop's shared instance: UPGRADE opens the skill panel and
 * ABILITIES opens the attribute panel.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Bt_Type{UPGRADE,ABILITIES};
public class Button_LeftShop : MonoBehaviour {

	public Bt_Type bt_type;
	public Sprite[] sprite;

	private Button bt;

	// Use this for initialization
	void Start () {
		bt = GetComponent<Button> ();
		// Needs a Button on the same object; the listener is added once, at Start.
		bt.onClick.AddListener (Click);
	}
	private void Click(){
		switch (bt_type) {
		case Bt_Type.UPGRADE:
			Upgrade ();
			break;
		case Bt_Type.ABILITIES:
			Ablities ();
			break;
		default:
			break;
		}
	}
	void Upgrade(){
		GM_Shop.ins.btSkill ();
	}
	void Ablities(){
		GM_Shop.ins.btAttribute ();
	}
}
