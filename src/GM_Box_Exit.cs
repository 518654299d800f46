/*
 * Shows or hides an exit confirmation object when Escape or No is pressed. Yes plays a sound,
 * hides the object, waits 0.2 s, tries a full-screen ad, and then loads the "ExitGame" scene.
 */
using UnityEngine;
using System.Collections;

public class GM_Box_Exit : MonoBehaviour {
    public GameObject objExit;
	// Use this for initialization
	void Start () {
	
	}

    public void ShowHide()
    {
        if (!objExit.activeSelf)
        {
            objExit.SetActive(true);
        }
        else if (objExit.activeSelf)
        {
            objExit.SetActive(false);
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowHide();
        }
    }
    public void BtYes()
    {
        GM_Sound.ins.Sound_1("effect", 0);
        StartCoroutine(_Quit());
    }
    public void BtNo()
    {
        ShowHide();
    }
    IEnumerator _Quit()
    {
        ShowHide();
        yield return new WaitForSeconds(0.2f);
        // Any exception from the ad call is swallowed, so the scene load below still runs.
        try
        {
            MyAdvertisement.ShowFullWhenExit();
        }
        catch
        {

        }
        Application.LoadLevel("ExitGame");
    }
}
