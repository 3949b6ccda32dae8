/*
 * Blinks the object by flipping its MeshRenderer on or off every speed seconds, for as long as the
 * coroutine started on wake keeps running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractIndicatorScript : MonoBehaviour
{
    public float speed = 1;
    private void Awake()
    {
        StartCoroutine(Blink());
    }
    private IEnumerator Blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(speed);
            
            GetComponent<MeshRenderer>().enabled = !GetComponent<MeshRenderer>().enabled;
        }
        
    }
}
