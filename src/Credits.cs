/*
 * Hides and locks the cursor on wake, then loads the "Titel" scene after 28 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    public Text koText;
    void Awake() {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        StartCoroutine(ShowCredits());
    }
    IEnumerator ShowCredits() {
        yield return new WaitForSeconds(28f);
        SceneManager.LoadScene("Titel");
    }
}
