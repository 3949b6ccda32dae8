/*
 * Shows a full-screen image and caption at the start and at the end of play, holding the player
 * still through playerScript.canMove. On wake it types textToWrite, waits 3 seconds, fades both to
 * transparent and lets the player move. FadeIn, called by InteractScript when its last zone
 * completes, fades back to opaque, swaps player1 for player2, toggles toEnable and toKill, types a
 * closing line, and fades out again after 6.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlackScreenScript : MonoBehaviour
{
    public Image image;
    public Text text;
    /// <summary>
    /// Each fade's timer gains deltaTime × fadeSpeed per frame until it reaches 1, so a fade lasts
    /// 1/fadeSpeed seconds; for example, 2 gives 0.5 s, and 0 never finishes.
    /// </summary>
    public float fadeSpeed = 1f;
    public PlayerScript playerScript;
    public string textToWrite;
    public AudioSource a;
    public GameObject player1;
    public GameObject player2;
    public GameObject toEnable;
    public GameObject toKill;

    private void Awake()
    {
        playerScript.canMove = false;
        StartCoroutine(FadeOut());
    }
    private IEnumerator WriteCoroutine(string text)
    {
        // This typewriter has no cancel flag. The 0.06 s wait comes before each non-space letter
        // appears, and spaces are added without a wait.
        for (int i = 0; this.text.text != text && i < text.Length; i++)
        {
            if (text[i] != ' ') {
                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                yield return new WaitForSeconds(0.06f);
            }

            this.text.text = text.Substring(0, i + 1);
        }
    }
    private IEnumerator FadeOut()
    {
        // The typing is started rather than awaited, so it runs during the 3 s hold.
        StartCoroutine(WriteCoroutine(textToWrite));
        yield return new WaitForSeconds(3f);
        float targetAlpha = 0f;
        // The start colours are captured once so every frame lerps from a fixed origin. Mathf.Lerp
        // clamps the timer, so the last frame lands on the target alpha even when timer passes 1.
        Color currentImageColor = image.color;
        Color currentTextColor = text.color;

        float timer = 0f;
        while (timer < 1f)
        {
            timer += Time.deltaTime * fadeSpeed;

            image.color = new Color(currentImageColor.r, currentImageColor.g, currentImageColor.b, Mathf.Lerp(currentImageColor.a, targetAlpha, timer));
            text.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, Mathf.Lerp(currentTextColor.a, targetAlpha, timer));

            yield return null;
        }

        playerScript.canMove = true;

    }

    public void FadeIn() {
        Debug.Log("End");
        StartCoroutine(FadeInCor());
    }
    private IEnumerator FadeInCor()
    {
        // The caption is blanked first so the fade to opaque shows no old text.
        text.text = "";
        a.Play();
        playerScript.canMove = false;
        float targetAlpha = 1f;
        Color currentImageColor = image.color;
        Color currentTextColor = text.color;

        float timer = 0f;
        while (timer < 1f)
        {
            timer += Time.deltaTime * fadeSpeed;

            image.color = new Color(currentImageColor.r, currentImageColor.g, currentImageColor.b, Mathf.Lerp(currentImageColor.a, targetAlpha, timer));
            text.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, Mathf.Lerp(currentTextColor.a, targetAlpha, timer));

            yield return null;
        }
        StartCoroutine(WriteCoroutine("Santa is coming home"));
        player1.SetActive(false);
        player2.SetActive(true);
        toEnable.SetActive(true);
        toKill.SetActive(false);
        yield return new WaitForSeconds(6.5f);

        targetAlpha = 0f;
        // The colours are read again because the fade-in changed their alpha; canMove is left
        // false after this fade.
        currentImageColor = image.color;
        currentTextColor = text.color;

        timer = 0f;
        while (timer < 1f)
        {
            timer += Time.deltaTime * fadeSpeed;

            image.color = new Color(currentImageColor.r, currentImageColor.g, currentImageColor.b, Mathf.Lerp(currentImageColor.a, targetAlpha, timer));
            text.color = new Color(currentTextColor.r, currentTextColor.g, currentTextColor.b, Mathf.Lerp(currentTextColor.a, targetAlpha, timer));

            yield return null;
        }

        Debug.Log("END");
    }
}
