/*
 * Waits three seconds after the object starts, logs a message, then quits the running application.
 */
using UnityEngine;
using System.Collections;

public class GM_ExitGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(_exitGame());
    }

    IEnumerator _exitGame()
    {
        yield return new WaitForSeconds(3f);
        Debug.Log("ExitGame");
        Application.Quit();
    }
}
