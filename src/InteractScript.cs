/*
 * Runs a chain of tagged trigger zones. Entering any Tag1–Tag15 zone types that zone's hint from
 * interactText, and holding E inside some zones fills a shared slider whose completion switches
 * entries of objects on and off to open the next step. Two completions retag objects[4], first to
 * Tag7 and then to Tag12, so the same object serves as later triggers. Tag7 starts Jumpscare1,
 * which waits for isTouching1; that flag is set when a Tag8 zone is entered, or stayed in while E
 * is held. Completing Tag15 calls BlackScreenScript.FadeIn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InteractScript : MonoBehaviour
{
    public Text textObj; // Das UI-Text-Element, in dem der Text geschrieben wird
    public float writeSpeed;
    public Slider slider;
    public Animator sliderKnop;
    /// <summary>
    /// Scene objects are addressed by fixed index, and the code reaches index 24, so the array
    /// needs at least 25 entries.
    /// </summary>
    public GameObject[] objects;
    /// <summary>
    /// Each zone's hint is indexed by its tag number minus one: "Tag7" parses "7" and reads
    /// interactText[6], so Tag15 needs at least 15 entries.
    /// </summary>
    public string[] interactText;
    /// <summary>
    /// This is Jumpscare1's gate. It is set on Tag8 contact and never cleared in this class, so a
    /// later Jumpscare1 would pass its wait at once.
    /// </summary>
    private bool isTouching1;
    /// <summary>
    /// True while a hint is being typed, and Write refuses new text until it drops. Trigger
    /// handlers, Jumpscare1 and GingerbreadmanScript clear it to cancel or unblock typing.
    /// </summary>
    public bool _isWriting;
    /// <summary>
    /// Holds the running typing coroutine so that Write can stop it before starting another.
    /// </summary>
    Coroutine writing;
    public BlackScreenScript black;

    void Update()
    {
        // This runs only while the slider is shown. Holding E animates the knob and enables the
        // slider's AudioSource, with pitch rising with progress: a value of 0.5 gives a pitch of
        // 1.5. Releasing E idles the knob and silences the sound by disabling the source.
        if (slider.isActiveAndEnabled)
        {
            if (Input.GetKey(KeyCode.E))
            {
                sliderKnop.Play("Move");
                slider.GetComponent<AudioSource>().enabled = true;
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
        // A Tag9 zone also matches the next check, so Write runs twice; the second call returns at
        // once because the first set _isWriting.
        if (other.CompareTag("Tag9"))
        {
            Write(interactText[int.Parse(other.tag.Substring(3))-1]);
        }

        // The digits after "Tag" pick the hint: "Tag12" gives 12 - 1, which reads
        // interactText[11].
        if (other.CompareTag("Tag1") || other.CompareTag("Tag2") || other.CompareTag("Tag3") || other.CompareTag("Tag4") || other.CompareTag("Tag5") || other.CompareTag("Tag6") || other.CompareTag("Tag7") || other.CompareTag("Tag8") || other.CompareTag("Tag9") || other.CompareTag("Tag10") || other.CompareTag("Tag11") || other.CompareTag("Tag12") || other.CompareTag("Tag13") || other.CompareTag("Tag14") || other.CompareTag("Tag15"))
        {
            Write(interactText[int.Parse(other.tag.Substring(3)) - 1]);
        }
        // objects[15] shows while the scare runs, so entering Tag7 again before Tag8 starts no
        // second one.
        if (other.CompareTag("Tag7") && !objects[15].activeSelf)
        {
            // Switching objects[13] on, off and on within one call leaves it active.
            objects[13].SetActive(true);
            objects[13].SetActive(false);
            objects[13].SetActive(true);
            objects[12].SetActive(true);
            objects[12].GetComponent<AudioSource>().Play();
            StartCoroutine(Jumpscare1());

        }
        // Entering Tag8 releases the WaitUntil in Jumpscare1.
        if (other.CompareTag("Tag8"))
        {
            isTouching1 = true;
        }
    }
    /// <summary>
    /// Shows objects[16], mutes objects[14]'s audio and freezes objects[15]'s animation with speed
    /// 0, then checks isTouching1 each frame. Once the gate opens it plays the scare sound, resumes
    /// the animation and hides objects[4], objects[16] and objects[19]. After 2 seconds it hides
    /// objects[15] and clears _isWriting so new hints can be typed.
    /// </summary>
    IEnumerator Jumpscare1()
    {
        objects[16].SetActive(true);
        objects[14].GetComponent<AudioSource>().enabled = false;
        objects[15].SetActive(true);
        objects[15].GetComponent<Animator>().speed = 0;
        yield return new WaitUntil(() => isTouching1);
        objects[15].GetComponent<AudioSource>().Play();
        objects[15].GetComponent<Animator>().speed = 1;
        objects[16].SetActive(true);
        objects[4].SetActive(false);
        objects[16].SetActive(false);
        objects[19].SetActive(false);
        yield return new WaitForSeconds(2);

        objects[15].SetActive(false);
        _isWriting = false;
    }
    void OnTriggerExit(Collider other)
    {
        // Leaving any numbered zone cancels typing, clears the label and hides the slider.
        // slider.value is not reset, so partial progress carries over to the next visit or the
        // next zone.
        if (other.CompareTag("Tag1") || other.CompareTag("Tag2") || other.CompareTag("Tag3") || other.CompareTag("Tag4") || other.CompareTag("Tag5") || other.CompareTag("Tag6") || other.CompareTag("Tag7") || other.CompareTag("Tag8") || other.CompareTag("Tag9") || other.CompareTag("Tag10") || other.CompareTag("Tag11") || other.CompareTag("Tag12") || other.CompareTag("Tag13") || other.CompareTag("Tag14") || other.CompareTag("Tag15"))
        {
            _isWriting = false;
            textObj.text = "";
            slider.gameObject.SetActive(false);

        }
    }

    void OnTriggerStay(Collider other)
    {

        // This is called on every physics step spent inside a zone. With E held, the branch for
        // the zone's tag clears the hint and advances the slider by a fixed step. The Slider
        // clamps its value to its maximum, so the last step lands exactly on it, and the == 1
        // checks need the slider's range to end at 1.
        if (other.CompareTag("Tag1") || other.CompareTag("Tag2") || other.CompareTag("Tag3") || other.CompareTag("Tag4") || other.CompareTag("Tag5") || other.CompareTag("Tag6") || other.CompareTag("Tag7") || other.CompareTag("Tag8") || other.CompareTag("Tag9") || other.CompareTag("Tag10") || other.CompareTag("Tag11") || other.CompareTag("Tag12") || other.CompareTag("Tag13") || other.CompareTag("Tag14") || other.CompareTag("Tag15"))
        {
            if (Input.GetKey(KeyCode.E))
            {
                if (other.CompareTag("Tag1"))
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        _isWriting = false;
                        textObj.text = "";
                        slider.gameObject.SetActive(true);
                        // A step of 0.01 needs about 100 physics steps of holding E. On completion
                        // the zone object itself is switched off, so it raises no more trigger
                        // events.
                        slider.value += 0.01f;
                        textObj.text = "";
                        if (slider.value == 1)
                        {
                            other.gameObject.SetActive(false);
                            objects[0].SetActive(true);
                            objects[2].SetActive(true);
                            objects[11].SetActive(true);
                            slider.gameObject.SetActive(false);
                            slider.value = 0;
                        }
                    }
                }
                else if (other.CompareTag("Tag2"))
                {
                }
                else if (other.CompareTag("Tag3"))
                {
                    if (Input.GetKey(KeyCode.E))
                    {
                        // The animator is switched off so it does not drive objects[1] while the
                        // rotation is set by hand.
                        objects[1].GetComponent<Animator>().enabled = false;
                        _isWriting = false;
                        textObj.text = "";
                        slider.gameObject.SetActive(true);
                        slider.value += 0.01f;
                        textObj.text = "";
                        // The x angle follows progress: a value of 0 gives 90°, 0.5 gives 135° and
                        // 1 gives 180°.
                        objects[1].transform.localRotation = Quaternion.Euler(90 + slider.value * 90, 0, -90);
                        if (slider.value == 1)
                        {
                            // "Untagged" matches no branch, so this zone cannot be used again; it
                            // stays in the scene, and leaving it no longer clears the text.
                            other.tag = "Untagged";
                            objects[1].GetComponent<Animator>().enabled = true;
                            // The animator is re-enabled and jumps to the "OfenClose" state to
                            // finish the motion.
                            objects[1].GetComponent<Animator>().Play("OfenClose");
                            objects[2].SetActive(false);
                            objects[3].SetActive(true);
                            objects[0].SetActive(false);
                            objects[4].SetActive(true);
                            objects[8].SetActive(true);
                            objects[11].SetActive(false);
                            slider.gameObject.SetActive(false);
                            slider.value = 0;
                        }
                    }
                }
                else if (other.CompareTag("Tag4"))
                {
                }
                else if (other.CompareTag("Tag5"))
                {
                    _isWriting = false;
                    textObj.text = "";
                    slider.gameObject.SetActive(true);
                    // A step of 0.03 with a >= check completes on the 34th step, since 33 steps
                    // give 0.99.
                    slider.value += 0.03f;
                    textObj.text = "";
                    if (slider.value >= 1)
                    {
                        other.tag = "Untagged";
                        objects[5].SetActive(false);
                        objects[7].SetActive(false);
                        objects[4].SetActive(false);
                        objects[6].SetActive(true);
                        objects[8].SetActive(false);
                        objects[9].SetActive(true);
                        objects[10].SetActive(true);
                        slider.gameObject.SetActive(false);
                        slider.value = 0;
                    }
                }
                else if (other.CompareTag("Tag6"))
                {
                    _isWriting = false;
                    textObj.text = "";
                    slider.gameObject.SetActive(true);
                    // A step of 0.005 needs about 200 steps, the slowest fill of these zones.
                    slider.value += 0.005f;
                    textObj.text = "";
                    if (slider.value == 1)
                    {
                        other.tag = "Untagged";
                        objects[7].SetActive(true);
                        objects[9].SetActive(false);
                        objects[10].SetActive(false);
                        objects[3].SetActive(false);
                        objects[12].SetActive(false);
                        objects[4].SetActive(true);
                        // Retagging objects[4] turns it into the Tag7 trigger that starts
                        // Jumpscare1 on the next entry. objects[12], hidden above, is shown again
                        // by that entry.
                        objects[4].tag = "Tag7";
                        slider.gameObject.SetActive(false);
                        slider.value = 0;
                    }
                } //jumpscare1
                else if (other.CompareTag("Tag8"))
                {
                    // While E is held, staying in Tag8 sets the same gate as entering it.
                    isTouching1 = true;
                } else if (other.CompareTag("Tag9")) {
                    _isWriting = false;
                    textObj.text = "";
                    slider.gameObject.SetActive(true);
                    // A step of 0.06 completes in 17 steps: 16 give 0.96, and the 17th clamps to
                    // 1.
                    slider.value += 0.06f;
                    textObj.text = "";
                    if (slider.value == 1)
                    {
                        other.gameObject.SetActive(false);
                        objects[17].SetActive(true);
                        objects[18].SetActive(true);
                        slider.gameObject.SetActive(false);
                        slider.value = 0;
                    }
                }
                else if (other.CompareTag("Tag10"))
                {
                    _isWriting = false;
                    textObj.text = "";
                    slider.gameObject.SetActive(true);
                    // A step of 0.008 needs 125 steps.
                    slider.value += 0.008f;
                    textObj.text = "";
                    if (slider.value == 1)
                    {
                        other.gameObject.SetActive(false);
                        objects[17].SetActive(false);
                        objects[18].SetActive(false);
                        objects[19].SetActive(true);
                        objects[20].SetActive(true);
                        objects[21].SetActive(true);
                        objects[4].SetActive(true);
                        // objects[4] is reused as a Tag12 trigger. No stay branch handles Tag12,
                        // so it only types interactText[11] on entry and clears it on exit.
                        objects[4].tag = "Tag12";
                        slider.gameObject.SetActive(false);
                        slider.value = 0;
                    }
                }
                else if (other.CompareTag("Tag13"))
                {
                    _isWriting = false;
                    textObj.text = "";
                    slider.gameObject.SetActive(true);
                    // A step of 0.03 needs about 34 steps before the clamp reaches 1.
                    slider.value += 0.03f;
                    textObj.text = "";
                    if (slider.value == 1)
                    {
                        other.gameObject.SetActive(false);
                        objects[20].SetActive(false);
                        objects[21].SetActive(false);
                        objects[21].SetActive(false);
                        objects[22].SetActive(true);
                        objects[23].SetActive(true);
                        objects[24].SetActive(true);
                        slider.gameObject.SetActive(false);
                        slider.value = 0;
                    }
                }
                else if (other.CompareTag("Tag15"))
                {
                    _isWriting = false;
                    textObj.text = "";
                    slider.gameObject.SetActive(true);
                    // A step of 0.15 completes in 7 steps: 6 give 0.9, and the 7th clamps to 1.
                    slider.value += 0.15f;
                    textObj.text = "";
                    if (slider.value == 1)
                    {
                        // This starts the closing fade, which locks movement itself. Switching the
                        // zone off makes this fire only once.
                        black.FadeIn();
                        other.gameObject.SetActive(false);
                        slider.gameObject.SetActive(false);
                        slider.value = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The call is ignored while another line is typing; a caller that wants to replace the text
    /// clears _isWriting first.
    /// </summary>
    public void Write(string text)
    {
        if (!_isWriting)
        {
            _isWriting = true;
            // A cancelled coroutine still waiting on its letter must not wake to the new flag.
            if (writing != null) StopCoroutine(writing);
            writing = StartCoroutine(WriteCoroutine(text));
        }
    }

    /// <summary>
    /// Reveals the text one character per pass. A non-space plays this object's clip and waits 0.06
    /// s, while a space is added with no wait, so "Go on" takes 4 × 0.06 = 0.24 s.
    /// </summary>
    private IEnumerator WriteCoroutine(string text)
    {

        // The loop also ends once the label already equals text.
        for (int i = 0; this.textObj.text != text && i < text.Length; i++)
        {
            // A handler that clears _isWriting cancels the typing, and the label is blanked. A
            // clear during the 0.06 s wait still lets one more letter appear before the next pass
            // blanks it.
            if (!_isWriting)
            {
                this.textObj.text = "";
                break;
            }
            if (text[i] != ' ')
            {
                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                yield return new WaitForSeconds(0.06f);
            }

            this.textObj.text = text.Substring(0, i + 1);
        }
        // The flag is freed after a full or cancelled run so the next Write can start.
        _isWriting = false;
    }
}
