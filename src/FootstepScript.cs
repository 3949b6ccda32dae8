/*
 * Keeps this object at the player camera's position each frame and plays its AudioSource whenever
 * it enters a collider tagged "Floor".
 */
using UnityEngine;

public class FootstepScript : MonoBehaviour
{
    public GameObject playerCamera;

    void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.name);
        if (other.CompareTag("Floor"))
        {
            
            GetComponent<AudioSource>().Play();
            
        }
    }

    public void Update()
    {
        transform.position = playerCamera.transform.position;
    }
}
