/*
 * Waits 4.5 seconds after the object wakes, then loads the scene named "Titel".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    void Awake() {
        StartCoroutine(LoadTitle());
    }

    IEnumerator LoadTitle() {
        yield return new WaitForSeconds(4.5f);
        SceneManager.LoadScene("Titel");
    }
}
