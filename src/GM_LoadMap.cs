/*
 * On Awake it reads the saved level (1 if none is saved) and instantiates the Resources prefab
 * "GM_Map_" plus that level, for example GM_Map_3.
 */
using UnityEngine;

public class GM_LoadMap : MonoBehaviour {

    private int cur_level = 1;
    
	void Awake ()
    {
        cur_level = PlayerPrefs.GetInt("cur_level", 1);

        Instantiate(Resources.Load("GM_Map_"+cur_level, typeof(GameObject)));
	}
	
}
