/*
 * Holding E fills a slider by 0.01 per physics step and loads GameScene at 1; releasing E only
 * mutes the sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour
{
    public Slider slider;
    public GameObject sliderObj;

    private void FixedUpdate()
    {
        if (Input.GetKey(KeyCode.E))
        {
            sliderObj.SetActive(true);
            slider.value += 0.01f;
            sliderObj.GetComponent<AudioSource>().enabled = true;
            // Pitch runs from 1 when empty to 1.5 when full.
            sliderObj.GetComponent<AudioSource>().pitch = slider.value / 2 + 1;
            if (slider.value == 1)
            {
                SceneManager.LoadScene("GameScene");
            }
        }
        else
        {
            sliderObj.GetComponent<AudioSource>().enabled = false;
        }
    }
}
