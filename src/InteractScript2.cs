/*
 * Drives one level's scripted interactions from trigger volumes tagged Tag1 to Tag15. Entering a
 * volume types out its line from interactText letter by letter, and leaving it clears the text and
 * hides the progress slider. In the Tag1 and Tag3 volumes, holding E fills the slider; when it is
 * full, the script swaps entries in objects and retags volumes so the next step of the sequence
 * becomes active. Tag7 and Tag8 run a two-stage scare, and Tag15 plays the ending and loads the
 * credits scene. The trigger handlers and the typing coroutine share _isWriting, which the
 * coroutine watches so it can stop early.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InteractScript2 : MonoBehaviour
{
    public Text textObj; // UI Text to display narration
    public float writeSpeed;
    public Slider slider;
    public Animator sliderKnop;
    /// <summary>
    /// Scene objects are addressed by fixed index, so the Inspector order must match those indices
    /// and the array needs at least 20 entries.
    /// </summary>
    public GameObject[] objects;
    /// <summary>
    /// Read by trigger number minus one, so Tag1 shows entry 0 and Tag15 shows entry 14.
    /// </summary>
    public string[] interactText;
    /// <summary>
    /// Set only while inside the Tag8 volume; Jumpscare1 waits on it to start its second stage.
    /// </summary>
    bool isTouching1 = false;
    /// <summary>
    /// Clearing this while a line is typing makes WriteCoroutine blank the text and stop at its
    /// next letter.
    /// </summary>
    bool _isWriting = false; // Track typing state
    Coroutine writing;
    public AudioClip milk;
    public PlayerScript player;
    public BlackScreenScript black;

    void Update()
    {
            // Runs every frame and only animates the knob and the slider sound; the progress
            // itself is added in OnTriggerStay on physics steps.
            if (slider.isActiveAndEnabled)
            {
            if (Input.GetKey(KeyCode.E))
            {
                sliderKnop.Play("Move");
                slider.GetComponent<AudioSource>().enabled = true;
                // Pitch rises with progress, so a value of 0.5 gives pitch 1.5, and a full slider
                // gives 2.
                slider.GetComponent<AudioSource>().pitch = slider.value + 1;
            }
            else
            {
                sliderKnop.Play("Idle");
                slider.GetComponent<AudioSource>().enabled = false;
            }
            }
        
    }

    
    
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Tag1") || other.CompareTag("Tag2") || other.CompareTag("Tag3") || other.CompareTag("Tag4") || other.CompareTag("Tag5") || other.CompareTag("Tag6") || other.CompareTag("Tag7") || other.CompareTag("Tag8") || other.CompareTag("Tag9") || other.CompareTag("Tag10") || other.CompareTag("Tag11") || other.CompareTag("Tag12") || other.CompareTag("Tag13") || other.CompareTag("Tag14") || other.CompareTag("Tag15"))
        {
            // The digits after "Tag" pick the line: "Tag12" gives Substring(3) "12", so
            // interactText[11].
            Write(interactText[int.Parse(other.tag.Substring(3)) - 1]);
        }
        // objects[15] shows while the scare runs, so entering Tag7 again before Tag8 starts no
        // second one.
        if (other.CompareTag("Tag7") && !objects[15].activeSelf)
        {
            objects[12].SetActive(true);
            objects[12].GetComponent<AudioSource>().Play();
            StartCoroutine(Jumpscare1());
        }
        if (other.CompareTag("Tag8"))
        {
            isTouching1 = true;
        }
        if (other.CompareTag("Tag15"))
        {
            // Restarts the animator that the Tag3 completion froze at speed 0.
            objects[5].GetComponent<Animator>().speed = 1;
            objects[5].GetComponent<AudioSource>().Play();
            StartCoroutine(Ending());

        }
    }
  

    /// <summary>
    /// Takes 3.2 seconds from entering Tag15 to loading Credits, and this object's AudioListener is
    /// switched off partway through.
    /// </summary>
    IEnumerator Ending()
    {
        yield return new WaitForSeconds(0.2f);
        objects[6].SetActive(true);
        GetComponent<AudioListener>().enabled = false;
        yield return new WaitForSeconds(2f);
        objects[7].SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Credits");
    }

    IEnumerator Jumpscare1()
    {
        objects[13].SetActive(true);
        objects[16].SetActive(true);
        objects[14].GetComponent<AudioSource>().enabled = false;
        objects[15].SetActive(true);
        objects[15].GetComponent<Animator>().speed = 0;
        // objects[15] stays visible but frozen at animator speed 0 until the player reaches the
        // Tag8 volume.
        yield return new WaitUntil(() => isTouching1 == true);
        objects[15].GetComponent<AudioSource>().Play();
        objects[15].GetComponent<Animator>().speed = 1;
        objects[16].SetActive(true);
        objects[4].SetActive(false);
        objects[16].SetActive(false);
        objects[19].SetActive(false);
        yield return new WaitForSeconds(2f);
        // Hiding objects[15] after two seconds lets a later Tag7 entry start the scare again.
        objects[15].SetActive(false);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Tag1") || other.CompareTag("Tag2") || other.CompareTag("Tag3") || other.CompareTag("Tag4") || other.CompareTag("Tag5") || other.CompareTag("Tag6") || other.CompareTag("Tag7") || other.CompareTag("Tag8") || other.CompareTag("Tag9") || other.CompareTag("Tag10") || other.CompareTag("Tag11") || other.CompareTag("Tag12") || other.CompareTag("Tag13") || other.CompareTag("Tag14") || other.CompareTag("Tag15"))
        {
            _isWriting = false;
            textObj.text = "";
            // slider.value is not reset here, so partial progress is kept for the next visit.
            slider.gameObject.SetActive(false);
        }
        if (other.CompareTag("Tag8"))
        {
            isTouching1 = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Tag1") || other.CompareTag("Tag2") || other.CompareTag("Tag3") || other.CompareTag("Tag4") || other.CompareTag("Tag5") || other.CompareTag("Tag6") || other.CompareTag("Tag7") || other.CompareTag("Tag8") || other.CompareTag("Tag9") || other.CompareTag("Tag10") || other.CompareTag("Tag11") || other.CompareTag("Tag12") || other.CompareTag("Tag13") || other.CompareTag("Tag14") || other.CompareTag("Tag15"))
        {
            // Each physics step inside a volume with E held adds 0.01, so filling from 0 takes
            // about 100 steps.
            if (Input.GetKey(KeyCode.E))
            {
                if (other.CompareTag("Tag1"))
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        // This also lets the Write call below start when the slider completes,
                        // because Write ignores calls while the flag is set.
                        _isWriting = false;
                        textObj.text = "";
                        slider.gameObject.SetActive(true);
                        slider.value += 0.01f;
                        textObj.text = "";

                        // The Slider clamps its value to its maximum, so with a 0 to 1 range the
                        // sum settles at exactly 1 and this check can hold.
                        if (slider.value == 1)
                        {
                            other.gameObject.SetActive(false);
                            objects[0].SetActive(false);
                            objects[2].SetActive(false);
                            objects[1].SetActive(true);
                            // objects[4] becomes a Tag2 narration volume, which reads
                            // interactText[1], the same line written below.
                            objects[4].tag = "Tag2";
                            GetComponent<AudioSource>().PlayOneShot(milk);
                            slider.gameObject.SetActive(false);
                            slider.value = 0;
                            Write(interactText[1]);
                        }
                    }
                }
                else if (other.CompareTag("Tag3"))
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        _isWriting = false;
                        textObj.text = "";
                        slider.gameObject.SetActive(true);
                        slider.value += 0.01f;
                        textObj.text = "";


                        if (slider.value == 1)
                        {
                            // Retagging the Tag3 volume itself as Tag2 means this completion
                            // cannot run there again.
                            objects[4].tag = "Untagged";
                            other.gameObject.tag = "Tag2";
                            objects[1].SetActive(false);
                            objects[3].SetActive(true);
                            objects[5].SetActive(true);
                            objects[5].GetComponent<Animator>().speed = 0;
                            // Stops only walking, because PlayerScript still applies mouse look
                            // while cantMove is set.
                            player.cantMove = true;
                            Debug.Log("Sheesh");
                            slider.gameObject.SetActive(false);
                            slider.value = 0;
                        }
                    }
                }
            }
        }
    }

    void Write(string text)
    {
        // A call made while a line is still typing is ignored, not queued.
        if (!_isWriting)
        {
            _isWriting = true;
            // A cancelled coroutine still waiting on its letter must not wake to the new flag.
            if (writing != null) StopCoroutine(writing);
            writing = StartCoroutine(WriteCoroutine(text));
        }
    }

    IEnumerator WriteCoroutine(string text)
    {
        // The loop also ends early if the label already shows the whole text.
        for (int i = 0; text != textObj.text && i < text.Length; i++)
        {
            if (!_isWriting)
            {
                textObj.text = "";
                break;
            }
            else
            {
                // Spaces appear at once with no sound or wait, so "Hi you" takes five 0.06-second
                // waits, 0.3 seconds in all.
                if(text[i] != ' ')
                {
                    GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                    yield return new WaitForSeconds(0.06f);
                }
                textObj.text = text.Substring(0, i + 1);
            }
        }
        // Reached on completion or cancel, and it reopens Write for the next line.
        _isWriting = false;
    }
}
