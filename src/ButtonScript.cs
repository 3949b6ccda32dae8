/*
 * When button() is called, fades this object's AudioSource to silence over one second, shows
 * sheesh, and loads the "Tutorial" scene after one second. Update keeps the cursor visible and
 * unlocked every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class ButtonScript : MonoBehaviour
{
    private AudioSource audioSource;
    public GameObject sheesh;
    void FadeOut()
    {
        
        audioSource = GetComponent<AudioSource>();

        
        if (audioSource != null)
        {
            
            StartCoroutine(FadeOutCoroutine());
        }
        else
            Debug.LogError("AudioSource nicht gefunden!");
    }

    IEnumerator FadeOutCoroutine()
    {
        
        float startVolume = audioSource.volume;

        
        float fadeDuration = 1.0f;

        
        float currentTime = 0f;

        
        while (currentTime < fadeDuration)
        {
            
            currentTime += Time.deltaTime;

            
            // Volume falls linearly, so it is half the start volume at 0.5 s; the fade ends about
            // when the scene load fires.
            audioSource.volume = Mathf.Lerp(startVolume, 0f, currentTime / fadeDuration);

            
            yield return null;
        }

        
        audioSource.volume = 0f;
    }

    public void button() {
        StartCoroutine(LoadTutorial());
    }
    IEnumerator LoadTutorial() {
        // FadeOut starts its own coroutine and returns, so the audio fade and the 1 s wait run
        // together.
        FadeOut();
        sheesh.SetActive(true);
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Tutorial");
        
    }
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
}
