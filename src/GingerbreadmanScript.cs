/*
 * Greets the player when the collider tagged MainCamera enters this trigger, by handing the line
 * to the shared InteractScript, and clears that text again on exit. Its own Write and
 * WriteCoroutine form a separate typewriter over textObj, gated by this class's _isWriting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GingerbreadmanScript : MonoBehaviour
{
    public Text textObj;
    public bool _isWriting;
    public InteractScript interact;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            // InteractScript.Write ignores the call while that script is already typing, so the
            // greeting can be dropped.
            interact.Write("There you are! But you are not ready yet...");
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("MainCamera"))
        {
            // The greeting was written through InteractScript, so leaving clears that script's text
            // and busy flag.
            interact._isWriting = false;
            interact.textObj.text = "";
            Debug.Log("shouada");
        }
    }

    /// <summary>
    /// Typing starts only when _isWriting is false. WriteCoroutine does not reset the flag when it
    /// finishes, so the flag stays true until something sets it false from outside.
    /// </summary>
    public void Write(string text)
    {
        if (!_isWriting)
        {
            _isWriting = true;
            StartCoroutine(WriteCoroutine(text));
        }
    }

    private IEnumerator WriteCoroutine(string text)
    {

        for (int i = 0; this.textObj.text != text && i < text.Length; i++)
        {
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
    }
}
